/*
 * Runs the while-loop quiz for the "Cult2" encounter. Update collects keystrokes, Enter submits,
 * and ValidateAndHighlightWhileLoopInput checks the buffer against a per-question regex and builds
 * the colored feedback shown in sample. When Cult2 starts, the TyperLoop component on typerLoopGo
 * is disabled, and it is switched back on when a prompt lookup runs past the last question. The
 * question index, isCorrect and the skip count are static and survive the load of BattleScene8.
 * resetWhileLoopCurrentQuestionIndex restores the index and the skips together.
 */
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;
using System.Text.RegularExpressions;
public class TyperWhileLoop : MonoBehaviour
{
    // Outputs
    public Text playerInputOutput; 
    public Text displayMistakesOutput;
    public Text syntaxToTypeOutput;
    public Text sample;

    // Settings
    private string typedWhileLoopCode = string.Empty;
    private bool isWhileLoopCodeComplete = false;

    // Question State
    private static int currentWhileLoopQuestionIndex = 0;

    public static int isCorrect = 0;

    /// <summary>
    /// Two skips per encounter, shared by every instance and kept across scene loads until
    /// ResetSkips.
    /// </summary>
    private static int remainingSkips = 2;

    /// <summary>
    /// Assigned only in Start for Cult2; in other cases it stays null.
    /// </summary>
    private TyperLoop typerLoop;
    public GameObject typerLoopGo;

    /// <summary>
    /// Call this at the start of an encounter to return to question 0 with two skips.
    /// </summary>
    public static void resetWhileLoopCurrentQuestionIndex()
    {
        currentWhileLoopQuestionIndex = 0;
        ResetSkips();
    }
    public void OnSkipButtonClick()
    {
        if (remainingSkips > 0)
        {
            remainingSkips--;
            // Wraps modulo 5, so a skip from index 4 goes to 0.
            currentWhileLoopQuestionIndex = (currentWhileLoopQuestionIndex + 1) % 5;

            if(DialogueTrigger.npcHIT == "Cult2")
            {
                BattleSystem.playerSkippedTurn = true;
                SceneManager.LoadScene("BattleScene8");
            }

            else
            {
                SetCurrentWhileLoopCode();
            }
            UpdateSkipDisplay();
        }
        else
        {
            displayMistakesOutput.text = "No more skips remaining!";
        }
    }
    public static void ResetSkips()
    {
        remainingSkips = 2;
    }
    private void Start()
    {
        isCorrect = 0;
        UpdateSkipDisplay();
        // Set the initial code for the first question
        if(DialogueTrigger.npcHIT == "Cult2")
        {
            // Disabling TyperLoop stops its Update calls, so keys typed for this quiz are not also
            // added to that quiz's buffer.
            typerLoop = typerLoopGo.GetComponent<TyperLoop>();
            typerLoop.enabled = false;
            SetCurrentWhileLoopCode();
        }
    }
    private void UpdateSkipDisplay()
    {
        displayMistakesOutput.text = $"Remaining skips: {remainingSkips}";
    }
    /// <summary>
    /// Clears the buffer and the completion flag so input resumes. The skip count then replaces the
    /// emptied mistakes text.
    /// </summary>
    private void SetCurrentWhileLoopCode()
    {
        syntaxToTypeOutput.text = GetPromptForCurrentWhileLoopQuestion(currentWhileLoopQuestionIndex);
        displayMistakesOutput.text = string.Empty;
        playerInputOutput.text = string.Empty;
        typedWhileLoopCode = string.Empty;
        isWhileLoopCodeComplete = false;
        UpdateSkipDisplay();
    }

    public string GetPromptForCurrentWhileLoopQuestion(int index)
    {
        if (index == 0)
        {
            return "Create a while loop statement where y = 10, and it will print \"CHARGE\" 10 times.\npublic class Main {\n    public static void main(String[] args) {\n        int y = 10;\n        ________ {\n        System.out.println(\"______\");{\n        _____{\n    }\n}";
        }
        else if (index == 1)
        {
            return "Analyze the code and input the output:\npublic class Main {\n    public static void main(String[] args) {\n        int Amountofdmg = 20;\n        int EnemyHp = 22;\n        while (Amountofdmg < EnemyHp) {\n            System.out.println(\"enemy hit\");\n            Amountofdmg++;\n        }\n        System.out.println(\"enemy dead\");\n    }\n}\n\nWhat will be printed?";
        }
        else if (index == 2)
        {
            return "Complete the code to make the while loop decrement mana and print the status until it's depleted to 0 \npublic class Main {\n    public static void main(String[] args) {\n        int manaleft = 10;\n        while (_______); {        System.out.println(\"Manaleft:\" + manaleft);\n        manaleft--;\n    }\n}";
        }
        else if (index == 3)
        {
            return "Fill the blank code:\npublic class Main {\n    public static void main(String[] args) {\n        int AmountNum = 1;\n        int Newcounter = 10; " +
                "        ______________ {\n        System.out.println(AmountNum);\n        AmountNum++;   " +
                "//the number must count 1 to 10 " +
                "        }\n    }}";
        }
        else if ( index == 4 )
        {
            return "Fill the blank code:\npublic class Main {\n    public static void main(String[] args) {\n        int LargeAmount = 10;\n" +
                "        int NewCounter = 1; " +
                "        ______________ {\n        System.out.println(LargeAmount);\n        LargeAmount--;   " +
                "//the number must count 10 to 1 " +
                "        }\n    }}";
        }
        else
        {
            Debug.Log("Typer While Unknown Q");
            // typerLoop is assigned only in Start for "Cult2"; away from it there is no quiz to hand
            // the keys back to.
            if (typerLoop != null)
            {
                typerLoop.enabled = true;
            }
            return "Unknown question.";
        }
    }
    /// <summary>
    /// Returns rich-text markup for sample. On a match, the whole answer is shown in green;
    /// otherwise it is built one character at a time.
    /// </summary>
    private string ValidateAndHighlightWhileLoopInput(string typedInput, int questionIndex)
    {
        string expectedPattern = GetRegexPatternForWhileLoopQuestion(questionIndex);
        string highlightedInput = string.Empty;

        // Use regex to validate the input and then highlight
        if (Regex.IsMatch(typedInput, expectedPattern, RegexOptions.IgnoreCase))
        {
            // On a match, the index advances and isCorrect becomes 1 before the prompt is
            // refreshed. On the Cult2 path, BattleScene8 loads after this frame.
            highlightedInput = $"<color=#00FF00>{typedInput}</color>";
            isWhileLoopCodeComplete = true; 
            currentWhileLoopQuestionIndex++;
            isCorrect = 1;

             if (DialogueTrigger.npcHIT == "Cult2")
                    {

                        SceneManager.LoadScene("BattleScene8");
                    }

            SetCurrentWhileLoopCode();
        }
        else
        {
            // Highlight each character based on correctness
            for (int i = 0; i < typedInput.Length; i++)
            {
                // Each typed character is compared with the character at the same position in the
                // pattern string itself, and every character past the pattern's length is red. For
                // example, typing "wx" on question 0 shows w plain and x red.
                if (i < expectedPattern.Length && typedInput[i] == expectedPattern[i])
                {
                    highlightedInput += typedInput[i]; // Correct character, no color
                }
                else
                {
                    highlightedInput += $"<color=#FF0000>{typedInput[i]}</color>"; // Incorrect character, red text
                }
            }
        }

        return highlightedInput;
    }

    /// <summary>
    /// Patterns are unanchored and matched with IgnoreCase, so the expected text may appear
    /// anywhere in the answer. Question 0 accepts "while (y &gt; 0) charge y--" with or without the
    /// semicolon, and question 3 accepts either counter or Newcounter.
    /// </summary>
    private string GetRegexPatternForWhileLoopQuestion(int questionIndex)
    {
        switch (questionIndex)
        {
            case 0:
                return @"while\s*\(\s*y\s*>\s*0\s*\)\s*CHARGE\s*y\s*--\s*;?";
            case 1:
                return @"enemy\s*hit\s*,?\s*enemy\s*hit\s*,?\s*enemy\s*dead\s*(\n\s*)*"; // Expected input "enemy hit, enemy hit, enemy dead"
            case 2:
                return @"manaleft\s*>=\s*0";
            case 3:
                return @"while\s*\(\s*AmountNum\s*<=\s*(New)?counter\s*\)";
            case 4:
                return @"while\s*\(\s*LargeAmount\s*>=\s*NewCounter\s*\)";
            default:
                // Never matches, so past the last question no answer counts as correct.
                return @"(?!)";
        }
    }
    /// <summary>
    /// sample receives the markup on every submit, so each attempt replaces the previous feedback.
    /// </summary>
    private void SubmitAnswer()
    {
        // Validate and highlight if correct or incorrect

        string result = ValidateAndHighlightWhileLoopInput(typedWhileLoopCode, currentWhileLoopQuestionIndex);
        sample.text = result;
    }

    /// <summary>
    /// Appends to the buffer only; no Text is updated here.
    /// </summary>
    private void EnterLetter(string typedLetter)
    {
        typedWhileLoopCode += typedLetter;
    }



    private void RemoveLetter()
    {
        if (typedWhileLoopCode.Length > 0)
        {
            typedWhileLoopCode = typedWhileLoopCode.Substring(0, typedWhileLoopCode.Length - 1);
        }
    }

    private void Update()
    {
        if (!isWhileLoopCodeComplete)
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
                continue; // It is taken care from CheckBackspace
            }
            EnterLetter(c.ToString());
        }

        // Shift with Enter inserts a line break into the buffer instead of submitting, so
        // multi-line answers can reach the regex.
        if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))
        {
            if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift))
            {
                EnterLetter("\n"); // Allow shift + enter for new line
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
}
