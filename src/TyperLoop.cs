/*
 * Runs the for-loop quiz for the "Cult1" encounter. Update gathers keystrokes; Shift+Enter adds a
 * line break, and plain Enter submits to ValidateCode, which sends each question index to its own
 * checker. The question index, isCorrect and the skip count are static, so they outlive the trip
 * to BattleScene7 and back. Two skips are allowed until resetLoopCurrentQuestionIndex restores
 * both the index and the skips, while Start only clears isCorrect. A correct answer or a skip
 * advances the index, and either one loads BattleScene7 on the Cult1 path.
 */
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;
using System.Text.RegularExpressions;


public class TyperLoop : MonoBehaviour
{
    // Outputs
    public Text playerInputOutput;
    public Text displayMistakesOutput;
    public Text syntaxToTypeOutput;
    public Text sample; // Notif

    // Settings
    private string typedLoopCode = string.Empty;
    private bool isLoopCodeComplete = false;

    // Question State
    private static int currentLoopQuestionIndex = 0;

    public static int isCorrect = 0;

    /// <summary>
    /// Shared across scene loads. Each skip spends one, and ResetSkips brings the count back to 2.
    /// </summary>
    private static int remainingSkips = 2;

    /// <summary>
    /// Call this when a new encounter begins: it returns to question 0 and refills the skips.
    /// </summary>
    public static void resetLoopCurrentQuestionIndex()
    {
        currentLoopQuestionIndex = 0;
        ResetSkips();
    }

    public void OnSkipButtonClick()
    {
        // With no skips left, the index stays where it is and only the message is shown.
        if (remainingSkips > 0)
        {
            remainingSkips--;
            // Wraps after the fifth question; for example, index 4 becomes 0.
            currentLoopQuestionIndex = (currentLoopQuestionIndex + 1) % 5;

            if (DialogueTrigger.npcHIT == "Cult1")
            {
                // Marks the turn as skipped before BattleScene7 loads.
                BattleSystem.playerSkippedTurn = true;
                SceneManager.LoadScene("BattleScene7");
            }
            else
            {
                // Away from Cult1, the next question is shown in place without leaving the scene.
                SetCurrentLoopCode();
            }
            UpdateSkipDisplay();
        }
        else
        {
            displayMistakesOutput.text = "No more skips remaining!";
        }
    }
    /// <summary>
    /// Re-runs on every scene load; the skips left carry over, since only a new encounter refills
    /// them.
    /// </summary>
    private void Start()
    {
        isCorrect = 0;

        UpdateSkipDisplay();
        Debug.Log("npcHIT: " + DialogueTrigger.npcHIT);
        if (DialogueTrigger.npcHIT == "Cult1")
        {
            // Set the initial code for the first question
            SetCurrentLoopCode();

        }
    }
    public static void ResetSkips()
    {
        remainingSkips = 2;
    }
    private void UpdateSkipDisplay()
    {
        displayMistakesOutput.text = $"Remaining skips: {remainingSkips}";
    }
    /// <summary>
    /// Clears the buffer and the completion flag so Update reads keys again. The mistakes text is
    /// emptied and then overwritten by the skip count.
    /// </summary>
    private void SetCurrentLoopCode()
    {
        syntaxToTypeOutput.text = GetPromptForCurrentLoopQuestion(currentLoopQuestionIndex);
        displayMistakesOutput.text = string.Empty;
        playerInputOutput.text = string.Empty;
        typedLoopCode = string.Empty;
        isLoopCodeComplete = false;
        UpdateSkipDisplay();
    }

    public string GetPromptForCurrentLoopQuestion(int index)
    {
        switch (index)
        {
            case 0:
                return "Create a for loop statement where int i = 0 and it will print \"FIREBALL\" 5 times.\npublic class Main {\n    public static void main(String[] args) {\n         ___________________ {\n         System.out.println(\"FIREBALL\");{\n    }\n}";
            case 1:
                return "Analyze the code and input the output:\npublic class Main {\n    public static void main(String[] args) {\n        for (int i = 5; i > 0; i--) {\n            System.out.println(i);\n        }\n    }\n}\n\nWhat will be printed?";
            case 2:
                return "Fill in the missing code to make the loop print \"It will be printed 10 times\":\npublic class Main {\n    public static void main(String[] args) {\n         // your code here\n    }\n}";
            case 3:
                return "fill the blank code\npublic class Main {\n    public static void main(String[] args) {\n       int counter = 10; \n        for (int i = 1; _________ ________) {\n            System.out.println(counter); //it will count from 1 to 10\n        }\n    }\n";
            case 4:
                return "Analyze the code and input the output:\npublic class Main {\n    public static void main(String[] args) {\n       int manaleft = 20; \n        for (int manacost = 20; manacost >= manaleft; manaleft++) {\n            System.out.println(\"HEAL 50\");\n        }\n    }\n";
            default:
                Debug.Log("Typer Loop Unknown Q");
                return "Unknown question.";
        }

    }
    private void Update()
    {
        // After an accepted answer, keys are ignored until SetCurrentLoopCode opens the next
        // question.
        if (!isLoopCodeComplete)
        {
            CheckInput();
            CheckBackspace();
        }
    }
    private void CheckInput()
    {
        string input = Input.inputString;

        foreach (char c in input)
        {
            if (c == '\b') // Handle backspace
            {
                continue; // backspace is handled separately
            }

            EnterLetter(c.ToString());
        }

        // Enter is read after the characters of this frame are appended, so text typed in the same
        // frame is part of the submission.
        if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))
        {
            if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift))
            {
                EnterLetter("\n"); // Shift + Enter for new line
            }
            else
            {
                SubmitAnswer();
            }
        }
    }

    private void CheckBackspace()
    {
        if (Input.GetKeyDown(KeyCode.Backspace))
        {
            RemoveLetter();
        }
    }

    private void EnterLetter(string typedLetter)
    {
        typedLoopCode += typedLetter;
        playerInputOutput.text = typedLoopCode;
    }

    private void RemoveLetter()
    {
        if (typedLoopCode.Length > 0)
        {
            typedLoopCode = typedLoopCode.Substring(0, typedLoopCode.Length - 1);
            playerInputOutput.text = typedLoopCode;
        }
    }

    private void SubmitAnswer()
    {
        UpdateCodeOutput();
    }
    private void UpdateCodeOutput()
    {
        playerInputOutput.text = typedLoopCode;

        if (ValidateCode(typedLoopCode, currentLoopQuestionIndex))
        {
            isLoopCodeComplete = true;
            sample.text = "Correct!";
            currentLoopQuestionIndex++;
            isCorrect = 1;

            // SceneManager.LoadScene takes effect after this frame, so SetCurrentLoopCode below
            // still runs and prepares the next prompt on the current UI.
            if (DialogueTrigger.npcHIT == "Cult1")
            {

                SceneManager.LoadScene("BattleScene7");
            }
            SetCurrentLoopCode();
        }
        else
        {
            // An empty buffer leaves the notice unchanged.
            if (typedLoopCode.Length >= 1)
            {
                sample.text = "Keep trying!";
            }
        }
    }

    /// <summary>
    /// Returns false for any index outside 0 to 4. Once the index passes the last question, no
    /// answer is accepted.
    /// </summary>
    public bool ValidateCode(string typedCode, int questionIndex)
    {

        switch (questionIndex)
        {
            case 0:
                return CheckLoopStatement1(typedCode);
            case 1:
                return CheckLoopOutput(typedCode);
            case 2:
                return CheckLoopStatement2(typedCode);
            case 3:
                return CheckLoopStatement3(typedCode);
            case 4:
                return CheckLoopStatement4(typedCode);
            default:
                return false;
        }
    }
    private bool CheckLoopStatement1(string typedCode)
    {
        // Not anchored and case-insensitive, so the header may appear anywhere in the typed text.
        // For example, "FOR (int i = 0; i < 5; i++) {" matches, while i <= 4 does not.
        string pattern = @"for\s*\(\s*int\s+i\s*=\s*0\s*;\s*i\s*<\s*5\s*;\s*i\+\+\s*\)";
        return Regex.IsMatch(typedCode, pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline);
    }

    /// <summary>
    /// After normalizing, the answer must equal the expected text exactly, case aside. For example,
    /// "5,4, 3\n2 1" becomes "5 4 3 2 1" and passes, but "54321" fails.
    /// </summary>
    private bool CheckLoopOutput(string typedCode)
    {
        // Normalize the input by removing extra spaces and optional commas
        string normalizedInput = NormalizeInput(typedCode);

        // Define the expected output

        string expectedOutput = "5 4 3 2 1";

        // Compare the normalized input with the expected output, ignoring case
        return normalizedInput.Equals(expectedOutput, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// The first pass turns each run of commas or line breaks into one space. The second collapses
    /// all whitespace, so mixed separators end up as single spaces.
    /// </summary>
    private string NormalizeInput(string input)
    {
        // Remove commas, extra spaces, and line breaks
        string withoutCommas = Regex.Replace(input, @"[\n,]+", " "); // Replace commas and new lines
        string singleSpaced = Regex.Replace(withoutCommas, @"\s+", " "); // Replace multiple spaces with one
        return singleSpaced.Trim(); // Trim leading and trailing spaces
    }

    private bool CheckLoopStatement2(string typedCode)
    {
        // Unlike question 0, the whole loop with its println body and braces must be present, and
        // the message must match word for word, ignoring case. The pattern allows no whitespace
        // before either semicolon in the header.
        string pattern = @"for\s*\(\s*int\s*i\s*=\s*1;\s*i\s*<=\s*10;\s*i\+\+\s*\)\s*\{\s*System\.out\.println\s*\(\s*""It will be printed 10 times""\s*\)\s*;\s*\}";
        return Regex.IsMatch(typedCode, pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline);
    }

    private bool CheckLoopStatement3(string typedCode)
    {
        // Only the condition and update are checked, so typing "i <= counter; i++" on its own is
        // enough.
        string pattern = @"i\s*<=\s*counter\s*;\s*i\+\+";
        return Regex.IsMatch(typedCode, pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline);
    }
    private bool CheckLoopStatement4(string typedCode)
    {
        // Any text holding HEAL followed by 50, with optional whitespace and in any case, is
        // accepted; for example, "heal50".
        string pattern = @"HEAL\s*50";
        return Regex.IsMatch(typedCode, pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline);
    }
}
