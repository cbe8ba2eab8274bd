using System;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: plays Unity's part for one battle screen. Usage: [ENCOUNTER [SCENE]], then one line of
/// standard input a try: its keys are typed one a frame ("\b" is Backspace) and it ends with Enter,
/// or Shift+Enter where it ends with "\"; a line "/Name" clicks the button wired to Name.
/// </summary>
public static class Program
{
    private static BattleScreen screen;

    public static void Main(string[] args)
    {
        string encounter = args.Length > 0 ? args[0] : "NPC";
        screen = new BattleScreen(encounter, args.Length > 1 ? args[1] : "BattleScene", QuizzesFor(encounter));
        Show();
        bool running = true;
        string line;
        while (running && (line = Console.ReadLine()) != null)
        {
            if (line.StartsWith("/"))
            {
                running = Frame(() => screen.Click(line.Substring(1)));
            }
            else
            {
                bool shift = line.EndsWith("\\");
                foreach (char key in line.Substring(0, line.Length - (shift ? 1 : 0)).Replace("\\b", "\b"))
                {
                    running = running && Frame(() => screen.Type(key.ToString()));
                }
                running = running && Frame(() => screen.Enter(shift));
            }
            Show();
        }
    }

    /// <summary>
    /// Runs one frame; a scene load asked for in it takes effect at its end. A world map ends the
    /// run, since the maps are not part of this code.
    /// </summary>
    private static bool Frame(Action frame)
    {
        frame();
        string scene = SceneManager.requestedScene;
        if (scene == null)
        {
            return true;
        }
        Show();
        Console.WriteLine("Loaded scene: " + scene);
        if (scene.StartsWith("World"))
        {
            return false;
        }
        screen = screen.Reload();
        return true;
    }

    private static void Show()
    {
        foreach (string change in screen.Changes())
        {
            Console.WriteLine(change);
        }
    }

    // The quizzes that Skip sends each encounter's clicks to; TyperWhileLoop turns TyperLoop off.
    private static Type[] QuizzesFor(string encounter) => encounter switch
    {
        "NPC" => new[] { typeof(Typer) },
        "NPC (1)" => new[] { typeof(TyperIntegers) },
        "NPC (2)" => new[] { typeof(TyperDouble) },
        "OgreBoss" => new[] { typeof(TyperBoss) },
        "Miner1" => new[] { typeof(TyperIf) },
        "Miner2" => new[] { typeof(TyperElseIf) },
        "Miner3" => new[] { typeof(TyperIfElseIf) },
        "GoblinKingBoss" => new[] { typeof(TyperCondiBoss) },
        "Cult1" => new[] { typeof(TyperLoop) },
        "Cult2" => new[] { typeof(TyperLoop), typeof(TyperWhileLoop) },
        "Cult3" => new[] { typeof(TyperDoWhileLoop) },
        "NecroBoss" => new[] { typeof(LoopingBossTyper) },
        _ => new Type[0]
    };
}
