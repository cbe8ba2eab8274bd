/*
 * Checks the quizzes, Skip, WorldButtons and Unit by driving a BattleScreen one frame at a time
 * and reading its wired Text fields, static quiz fields and SceneManager.requestedScene. Each test
 * builds a screen from an encounter name and a starting scene, then types keys, presses Enter or
 * clicks a button by method name, and asserts on what changed. Reload rebuilds the screen with
 * static state carried over, so question indexes and skip counts persist across reloads within one
 * test. The constructor puts that state back between tests.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The quizzes keep static state between scenes, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// xUnit builds a new GameTests for each test, so this runs before every test; without it, the
    /// question index one test leaves behind would change which prompt the next test sees.
    /// </summary>
    public GameTests()
    {
        Typer.resetCurrentQuestionIndex();
        TyperLoop.resetLoopCurrentQuestionIndex();
        TyperWhileLoop.resetWhileLoopCurrentQuestionIndex();
        BattleSystem.playerSkippedTurn = false;
    }

    [Fact]
    public void StringQuiz_RightAnswerReloadsBattleOnNextQuestion()
    {
        // "BattleScene" counts as a battle, so a right answer is expected to ask for a scene load
        // rather than move on in place.
        var screen = new BattleScreen("NPC", "BattleScene", typeof(Typer));
        Assert.StartsWith("Create a Java code that will print 'FIREBALL'", screen["syntaxToTypeOutput"]);

        screen.Type("System.out.println(\"FIREBALL\");");
        screen.Enter();

        Assert.Equal("Successful!", screen["sample"]);
        Assert.Equal(1, Typer.isCorrect);
        Assert.Equal("BattleScene", SceneManager.requestedScene);
        // Reload starts a fresh screen whose Start shows the "Broccoli" question, which proves the
        // index advanced before the load.
        Assert.Contains("\"Broccoli\"", screen.Reload()["syntaxToTypeOutput"]);
    }

    [Fact]
    public void StringQuiz_WrongBackspaceAndClear()
    {
        var screen = new BattleScreen("NPC", "BattleScene", typeof(Typer));
        // "\b" arrives as its own Backspace frame, so "abc\b" leaves "ab".
        screen.Type("abc\b");
        Assert.Equal("ab", screen["playerInputOutput"]);
        screen.Enter();
        Assert.Equal("Keep trying!", screen["sample"]);
        // A null requestedScene means no script asked for a scene load in these frames.
        Assert.Null(SceneManager.requestedScene);

        screen.Click("OnClearButtonClick");
        Assert.Equal("", screen["sample"]);
        screen.Type("x");
        Assert.Equal("x", screen["playerInputOutput"]);
    }

    [Fact]
    public void StringQuiz_AwayFromBattle_NextQuestionInPlace()
    {
        // The screen starts away from a battle scene, so the right answer moves to the next
        // question on the same screen, and the quiz's own skip neither costs the turn nor loads a
        // scene.
        var screen = new BattleScreen("Cult1", "World 2.2", typeof(Typer));
        screen.Type("System.out.println(\"FIREBALL\");");
        screen.Enter();
        Assert.Contains("\"Broccoli\"", screen["syntaxToTypeOutput"]);

        screen.Get<Typer>().OnSkipButtonClick();
        Assert.Contains("\"Jhonny\"", screen["syntaxToTypeOutput"]);
        Assert.Null(SceneManager.requestedScene);
        Assert.False(BattleSystem.playerSkippedTurn);
    }

    [Fact]
    public void StringQuiz_SkipCostsTurnAndMovesOn()
    {
        var screen = new BattleScreen("NPC", "BattleScene", typeof(Typer));
        // The click goes through SendMessage to each enabled behaviour on the object; Skip is
        // expected to hand it on to the quiz for "NPC".
        screen.Click("SkipUniversalOnClick");

        Assert.True(BattleSystem.playerSkippedTurn);
        Assert.Contains("\"Broccoli\"", screen.Reload()["syntaxToTypeOutput"]);
    }

    [Fact]
    public void ForLoopQuiz_RightAnswerReloadsBattleScene7()
    {
        var screen = new BattleScreen("Cult1", "BattleScene7", typeof(TyperLoop));
        screen.Type("for (int i = 0; i < 5; i++)");
        screen.Enter();

        Assert.Equal("Correct!", screen["sample"]);
        Assert.Equal(1, TyperLoop.isCorrect);
        Assert.Equal("BattleScene7", SceneManager.requestedScene);
        Assert.Contains("for (int i = 5; i > 0; i--)", screen.Reload()["syntaxToTypeOutput"]);
    }

    [Fact]
    public void ForLoopQuiz_OutputTakesCommasAndShiftEnterLines()
    {
        var screen = new BattleScreen("NPC", "BattleScene", typeof(TyperLoop));
        // The skip moves this screen to the countdown question; the space-separated answer fails,
        // and the Backspaces clear the input before the next try.
        screen.Get<TyperLoop>().OnSkipButtonClick();
        screen.Type("5 4 3 2");
        screen.Enter();
        Assert.Equal("Keep trying!", screen["sample"]);
        screen.Type("\b\b\b\b\b\b\b\b");

        screen.Type("5,4,3");
        screen.Enter(shift: true);
        // Shift+Enter adds line breaks instead of submitting; after one Shift+Enter the input ends
        // in two newlines.
        Assert.Equal("5,4,3\n\n", screen["playerInputOutput"]);
        screen.Type("2");
        screen.Enter(shift: true);
        screen.Type("1");
        screen.Enter();
        Assert.Equal("Correct!", screen["sample"]);
    }

    [Theory]
    [InlineData("Cult1", "BattleScene7", typeof(TyperLoop))]
    [InlineData("Cult2", "BattleScene8", typeof(TyperLoop), typeof(TyperWhileLoop))]
    public void LoopQuizzes_TwoSkipsABattleThenNoMore(string encounter, string scene, params System.Type[] quizzes)
    {
        // Both rows run the same sequence; for "Cult2" two quizzes share the object and Skip must
        // still reach the right one.
        var screen = new BattleScreen(encounter, scene, quizzes);
        screen.Click("SkipUniversalOnClick");
        screen = screen.Reload();
        Assert.Equal("Remaining skips: 1", screen["displayMistakesOutput"]);
        screen.Click("SkipUniversalOnClick");
        screen = screen.Reload();
        string prompt = screen["syntaxToTypeOutput"];

        // The third skip in one battle is refused: it shows the message, keeps the prompt and asks
        // for no load.
        screen.Click("SkipUniversalOnClick");
        Assert.Equal("No more skips remaining!", screen["displayMistakesOutput"]);
        Assert.Equal(prompt, screen["syntaxToTypeOutput"]);
        Assert.Null(SceneManager.requestedScene);
    }

    [Fact]
    public void WhileLoopQuiz_TakesTheKeysAndAnswersGreen()
    {
        var screen = new BattleScreen("Cult2", "BattleScene8", typeof(TyperLoop), typeof(TyperWhileLoop));
        // Start is expected to turn TyperLoop off, so SendMessage skips its Update and only the
        // while-loop quiz reads the keys.
        Assert.False(screen.Get<TyperLoop>().enabled);
        screen.Type("while (y > 0) CHARGE y--;");
        screen.Enter();

        // The right answer comes back in green markup that keeps the newline from Enter, and the
        // input line is cleared.
        Assert.Equal("<color=#00FF00>while (y > 0) CHARGE y--;\n</color>", screen["sample"]);
        Assert.Equal("", screen["playerInputOutput"]);
        Assert.Equal(1, TyperWhileLoop.isCorrect);
        Assert.Equal("BattleScene8", SceneManager.requestedScene);
    }

    /// <summary>
    /// Answers in question order, so index i answers question i.
    /// </summary>
    private static readonly string[] whileLoopAnswers = { "while (y > 0) CHARGE y--;",
        "enemy hit, enemy hit, enemy dead", "manaleft >= 0", "while (AmountNum <= Newcounter)",
        "while (LargeAmount >= NewCounter)" };

    [Fact]
    public void WhileLoopQuiz_LastQuestionTakesItsAnswerAndHandsTheKeysBack()
    {
        var screen = new BattleScreen("Cult2", "BattleScene8", typeof(TyperLoop), typeof(TyperWhileLoop));
        // Each right answer in "BattleScene8" asks for a load, so four answers and reloads reach
        // the fifth question.
        for (int question = 0; question < 4; question++)
        {
            screen.Type(whileLoopAnswers[question]);
            screen.Enter();
            screen = screen.Reload();
        }
        Assert.Contains("System.out.println(LargeAmount);", screen["syntaxToTypeOutput"]);
        screen.Type(whileLoopAnswers[4]);
        screen.Enter();

        Assert.StartsWith("<color=#00FF00>", screen["sample"]);
        screen = screen.Reload();
        // After the last question TyperLoop is on again, and further typing neither sets
        // TyperWhileLoop.isCorrect nor asks for a load.
        Assert.True(screen.Get<TyperLoop>().enabled);

        screen.Type("anything");
        screen.Enter();
        Assert.Equal(0, TyperWhileLoop.isCorrect);
        Assert.Null(SceneManager.requestedScene);
    }

    [Fact]
    public void WhileLoopQuiz_AwayFromBattle_EndsOnUnknownQuestion()
    {
        // Away from a battle the questions advance in place, so after all five answers the quiz
        // runs past its last question.
        var screen = new BattleScreen("NPC", "BattleScene", typeof(TyperWhileLoop));
        foreach (string answer in whileLoopAnswers)
        {
            screen.Type(answer);
            screen.Enter();
        }
        Assert.Equal("Unknown question.", screen["syntaxToTypeOutput"]);
        Assert.Null(SceneManager.requestedScene);
    }

    [Fact]
    public void WhileLoopQuiz_WrongAnswerGetsRedMarks()
    {
        var screen = new BattleScreen("Cult2", "BattleScene8", typeof(TyperLoop), typeof(TyperWhileLoop));
        // "whilx\bz" leaves "whilz"; the four matching characters stay plain and the wrong "z" is
        // marked red.
        screen.Type("whilx\bz");
        screen.Enter();

        Assert.StartsWith("whil<color=#FF0000>z</color>", screen["sample"]);
        Assert.Equal(0, TyperWhileLoop.isCorrect);
        Assert.Null(SceneManager.requestedScene);
    }

    [Fact]
    public void Skip_SendsTheClickToTheEncounterQuiz()
    {
        // The constructor's LoadScene made "BattleScene4" the active scene, so TyperIf's skip
        // reloads that scene.
        new BattleScreen("Miner1", "BattleScene4", typeof(TyperIf)).Click("SkipUniversalOnClick");

        Assert.True(BattleSystem.playerSkippedTurn);
        Assert.Equal("BattleScene4", SceneManager.requestedScene);
    }

    [Fact]
    public void Skip_UnknownEncounterOnlyWarns()
    {
        // With no quiz on the object, Skip finds none for "Villager" and the click changes no
        // state.
        new BattleScreen("Villager", "BattleScene").Click("SkipUniversalOnClick");

        Assert.False(BattleSystem.playerSkippedTurn);
        Assert.Null(SceneManager.requestedScene);
    }

    [Fact]
    public void Unit_DamageSaysWhenHPRunsOutAndResetsRestore()
    {
        // A bare object without BattleScreen, so no Start runs and only the calls below set state.
        var unit = new GameObject("Player").AddComponent<Unit>();
        unit.resetPlayerValues();
        unit.resetEnemyHealths();
        unit.currentHP = 10;

        // Damage reports true once HP reaches zero or less: player 100-99=1 is false, then 1-1=0
        // is true; boar 60-59=1, then 0; goblin 100-99=1, then 1-2=-1, which is kept, not clamped.
        Assert.False(unit.PlayerTakeDamage(99));
        Assert.True(unit.PlayerTakeDamage(1));
        Assert.False(unit.BoarTakeDamage(59));
        Assert.True(unit.BoarTakeDamage(1));
        Assert.False(unit.GoblinTakeDamage(99));
        Assert.True(unit.GoblinTakeDamage(2));
        Assert.Equal(-1, Unit.goblinCurrentHP);
        // TakeDamage works on currentHP, so 10-10=0 returns true.
        Assert.True(unit.TakeDamage(10));

        unit.resetPlayerValues();
        unit.resetEnemyHealths();
        Assert.Equal((100, 100, 60, 100), (Unit.playerCurrentHP, Unit.playerCurrentMP, Unit.boarCurrentHP, Unit.goblinCurrentHP));
    }

    [Fact]
    public void Unit_HealsAndChargesCapAndMPStopsAtZero()
    {
        var unit = new GameObject("Player").AddComponent<Unit>();
        unit.maxHP = 80;
        unit.maxMP = 50;
        Unit.playerCurrentHP = 10;
        Unit.playerCurrentMP = 10;

        // Heal caps at maxHP (80) and Heal2 at 100; MPCharge caps at maxMP (50) and MPCharge2 at
        // 100.
        unit.Heal(100);
        Assert.Equal(80, Unit.playerCurrentHP);
        unit.Heal2(100);
        Assert.Equal(100, Unit.playerCurrentHP);
        unit.MPCharge(100);
        Assert.Equal(50, Unit.playerCurrentMP);
        unit.MPCharge2(100);
        Assert.Equal(100, Unit.playerCurrentMP);
        unit.UseMP(30);
        Assert.Equal(70, Unit.playerCurrentMP);
        // UseMP stops at zero: 70-100 leaves 0, not -30.
        unit.UseMP(100);
        Assert.Equal(0, Unit.playerCurrentMP);
    }

    [Theory]
    [InlineData("World2Map2OnClick", "World 2.2")]
    [InlineData("World3Map2OnClick", "World 3.2")]
    [InlineData("World3Map3OnClick", "World 3.3")]
    public void WorldButtons_LoadTheMaps(string button, string scene)
    {
        // Each map button is clicked by its method name, and WorldButtons is expected to ask for
        // the matching map scene.
        new BattleScreen("NPC", "BattleScene").Click(button);

        Assert.Equal(scene, SceneManager.requestedScene);
    }
}
