/*
 * Runs a typed-answer quiz. Update collects keystrokes into typedCode, Enter submits, and
 * ValidateCode tests the text against a per-question regex. The question index and isCorrect are
 * static, so they survive the switch to BattleScene, and the next visit starts on the following
 * question. A correct answer raises the index and sets isCorrect to 1; on the "NPC" path it then
 * loads BattleScene, and elsewhere it loads the next prompt in place. A skip advances the index
 * modulo 5 and, for "NPC", sets BattleSystem.playerSkippedTurn before loading the battle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;
using System.Text.RegularExpressions;

public class Typer : MonoBehaviour
{
    // Outputs
    public Text playerInputOutput;
    public Text displayMistakesOutput;
    public Text syntaxToTypeOutput;
    public Text sample; // Notif

    // Settings
    private string typedCode = string.Empty;
    private bool isCodeComplete = false;
    /// <summary>
    /// Turned off for 0.1 seconds after the clear button. Update and both input checks read it, so
    /// no keys are taken during that pause.
    /// </summary>
    private bool inputEnabled = true;

    // Question State
    private static int currentQuestionIndex = 0;

    /// <summary>
    /// Set to 1 on a correct answer and back to 0 whenever a Typer starts. Being public static, it
    /// stays readable after the scene changes.
    /// </summary>
    public static int isCorrect=0;

    public static void resetIsCorrect()
    {
        isCorrect = 0;
    }
    public static void resetCurrentQuestionIndex()
    {
        currentQuestionIndex = 0;
    }

    private void Start()
    {
        isCorrect = 0;
        UpdateSkipDisplay();
        // Only the "NPC" encounter fills in the prompt at start; other encounters leave the
        // question text untouched here.
        if (DialogueTrigger.npcHIT == "NPC")
        {
            // Set the initial code for the first question
            SetCurrentCode();
        }
    }

    /// <summary>
    /// Shows the prompt and clears both outputs and the typed buffer, so each question starts from
    /// an empty answer.
    /// </summary>
    private void SetCurrentCode()
    {
        syntaxToTypeOutput.text = GetPromptForCurrentQuestion(currentQuestionIndex);
        displayMistakesOutput.text = string.Empty;
        playerInputOutput.text = string.Empty;
        typedCode = string.Empty;
    }

    public string GetPromptForCurrentQuestion(int index)
    {
        switch (index)
        {

            case 0:
                return "Create a Java code that will print 'FIREBALL' one time.\nExample:\npublic class Main {\n    public static void main(String[] args) {\n        // your code here\n    }\n}";
            case 1:
                return "Analyze the code and input the outcome:\nclass Food {\n    public static void main(String[] args) {\n        String veggie = \"Broccoli\";\n        String junkfood = \"Chips\";\n        System.out.println(veggie);\n    }\n}\nWhat is the output of the code?";
            case 2:
                return "Complete the code:\nclass Meet {\n    public static void main(String[] args) {\n        String name = \"Jhonny\";\n        String greetings = \"Hello\";\n\n        System.out.println(________ + \" my name is \" + _______);\n    }\n}\nType the whole System.out.println(...) statement.";
            case 3:
                return "Analyze the code and input the outcome:\nClass printed {\n    public static void main(String[] args) {\n        String Printer = \"Black Printer\";\n        String Printer2 = \"Big Printer\";\n        System.out.println(\" The \" + printer2 + \" does not have any ink left \");\n    }\n}\nWhat is the output of the code?";
            case 4:
                return "Fill in the missing code:\nClass printed {\n    public static void main(String[] args) {\n        String person1 = \"Juan\";\n        String person2 = \"Mateo\";\n        System.out.println(\"Hello I am \" + _______ + \" and this is \" + _______);\n    }\n}\nWhat is the output?";
            default:
                Debug.Log("Unknown question index.");
                return "Unknown question.";
        }
    }
    private void UpdateCodeOutput()
    {
        // Update player input display
        playerInputOutput.text = typedCode;

        // Check if the typed code matches the current question and handle the correct prompt.
        if (ValidateCode(typedCode, currentQuestionIndex))
        {
            // This flag stops Update from reading more keys until ResetAndLoadNextQuestion clears
            // it. On the "NPC" path it stays set until the scene reloads and a fresh Typer starts.
            isCodeComplete = true;
            sample.text = "Successful!";
            currentQuestionIndex++;
            isCorrect = 1;  // Set to 1 when the answer is correct

            if (DialogueTrigger.npcHIT == "NPC")
            {
                SceneManager.LoadScene("BattleScene");
            }
            else
            {
                ResetAndLoadNextQuestion();
            }
            
        }
        else
        {
            // An empty submission leaves the notice unchanged rather than showing "Keep trying!".
            if (typedCode.Length > 0)
            {
                sample.text = "Keep trying!";
            }
        }

    }
    private void ResetAndLoadNextQuestion()
    {
        // Reset state
        typedCode = string.Empty;
        isCodeComplete = false;

        // Load next question text and reset input field
        SetCurrentCode();

        inputEnabled = true; // Re-enable input after loading the next question
    }



    



    /// <summary>
    /// Multiline makes ^ and $ match at each line break, so the answer may sit on any single line
    /// of a longer input. For question 0, a line such as System.out.print( "FIREBALL" ); matches,
    /// with spaces inside the parentheses allowed.
    /// </summary>
    public bool ValidateCode(string typedCode, int questionIndex)
    {
        string pattern = GetRegexPatternForQuestion(questionIndex);
        return Regex.IsMatch(typedCode, pattern, RegexOptions.Multiline);
        
    }
    /// <summary>
    /// Each pattern spans a whole line from ^ to $. Question 1 expects Broccoli alone. Question 3
    /// accepts Big Printer in any case through (?i). Question 2 accepts greetings or Greetings, but
    /// name must be lowercase.
    /// </summary>
    private string GetRegexPatternForQuestion(int questionIndex)
    {
        switch (questionIndex)
        {
            case 0:
                return @"^\s*System\.out\.\s*(println|print)\s*\(\s*""FIREBALL""\s*\)\s*;\s*$";
            case 1:
                return @"^\s*Broccoli\s*$";
            case 2:
                return @"^\s*System\.out\.\s*(println|print)\s*\(\s*[Gg]reetings\s*\+\s*""\s*my\s*name\s*is\s*""\s*\+\s*name\s*\)\s*;\s*$";
            case 3:
                return @"(?i)^\s*Big\s+Printer\s*$";
            case 4:
                return @"^\s*person1\s+person2\s*$";
            default:
                // Never matches, so an index past 4 accepts no submission.
                return @"(?!)";
        }
    }
    /// <summary>
    /// Input is read only while the question is open and the post-clear pause is over.
    /// </summary>
    private void Update()
    {
        if (!isCodeComplete && inputEnabled)
        {
            CheckInput();
            CheckBackspace();
        }
    }

    private void CheckInput()
    {
        if (!inputEnabled) return;

        string input = Input.inputString;
        // Backspace arrives in inputString as '\b'. It is dropped here and handled by
        // CheckBackspace through GetKeyDown, so one press removes one character instead of also
        // being appended.
        foreach (char c in input)
        {
            if (c != '\b') // If it's not backspace
            {
                EnterLetter(c.ToString());
            }
        }

        // Enter is checked after the characters of this frame are appended, so everything typed up
        // to the key press is submitted.
        if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))
        {
            SubmitAnswer();
        }
    }

    private void CheckBackspace()
    {
        if (!inputEnabled) return;

        if (Input.GetKeyDown(KeyCode.Backspace))
        {
            RemoveLetter();
        }
    }

    private void EnterLetter(string letter)
    {
        typedCode += letter;
        playerInputOutput.text = typedCode;
    }



    private void RemoveLetter()
    {
        if (typedCode.Length > 0)
        {
            typedCode = typedCode.Substring(0, typedCode.Length - 1);
            playerInputOutput.text = typedCode;
        }
    }
    /// <summary>
    /// Empties the buffer and every text output, and forces the text to redraw at once. It then
    /// starts DisableInputBriefly, so keys are ignored for 0.1 seconds.
    /// </summary>
    public void OnClearButtonClick()
    {
        Debug.Log("Clear button clicked");

        // Clear code
        typedCode = string.Empty;

        // Double check code is empty
        if (typedCode.Length > 0)
        {
            typedCode = typedCode.Remove(0);
        }

        // Clear all text fields
        playerInputOutput.text = typedCode;
        displayMistakesOutput.text = string.Empty;
        sample.text = string.Empty;

        // Force immediate update
        playerInputOutput.SetAllDirty();
        LayoutRebuilder.ForceRebuildLayoutImmediate(playerInputOutput.rectTransform);

        // Clear input state
        Input.ResetInputAxes();

        // Small delay before re-enabling input
        StartCoroutine(DisableInputBriefly());

        Debug.Log("Input cleared. Current typedCode: " + typedCode);
    }

    /// <summary>
    /// Runs across frames: input stays off for 0.1 seconds, then the input axes are reset again
    /// before typing resumes.
    /// </summary>
    private IEnumerator DisableInputBriefly()
    {
        inputEnabled = false;
        yield return new WaitForSeconds(0.1f); // Short pause
        Input.ResetInputAxes();
        inputEnabled = true;
        Debug.Log("Input re-enabled");
    }

    public void OnSkipButtonClick()
    {
        // Wraps after the last question, so a skip from index 4 returns to 0. No skip limit is
        // kept in this class.
        currentQuestionIndex = (currentQuestionIndex + 1) % 5; // Skip to next question
        SetCurrentCode();
        if (DialogueTrigger.npcHIT == "NPC")
        {
            // Tells the battle scene that the turn was skipped before leaving for it.
            BattleSystem.playerSkippedTurn = true;
            UnityEngine.SceneManagement.SceneManager.LoadScene("BattleScene");
        }
        else
        {
            SetCurrentCode();
        }
        UpdateSkipDisplay();
    }

    private void UpdateSkipDisplay()
    {
    }


    private void SubmitAnswer()
    {
        UpdateCodeOutput();
    }
    public static void ResetSkips()
    {
    }
}
