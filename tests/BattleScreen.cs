using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Plays the engine's part for the tests: builds a battle screen as its scene would, then runs its frames.
class BattleScreen
{
    public readonly GameObject gameObject = new GameObject("Battle");
    private readonly Dictionary<string, Text> texts = new Dictionary<string, Text>();

    public BattleScreen(string npcHIT, string scene, params Type[] quizzes)
    {
        DialogueTrigger.npcHIT = npcHIT;
        SceneManager.LoadScene(scene);
        SceneManager.requestedScene = null;
        var components = new List<Component>();
        foreach (Type type in quizzes)
        {
            components.Add(gameObject.AddComponent(type));
        }
        components.Add(gameObject.AddComponent<Skip>());
        components.Add(gameObject.AddComponent<WorldButtons>());
        foreach (Component component in components)
        {
            foreach (FieldInfo field in component.GetType().GetFields())
            {
                if (field.FieldType == typeof(GameObject))
                {
                    field.SetValue(component, gameObject);
                }
                else if (field.FieldType == typeof(Text))
                {
                    if (!texts.ContainsKey(field.Name))
                    {
                        texts[field.Name] = new GameObject(field.Name).AddComponent<Text>();
                    }
                    field.SetValue(component, texts[field.Name]);
                }
            }
        }
        gameObject.SendMessage("Start");
    }

    public string this[string textField] => texts[textField].text;

    public T Get<T>() => gameObject.GetComponent<T>();

    // One key a frame; "\b" presses Backspace.
    public void Type(string keys)
    {
        foreach (char key in keys)
        {
            Frame(key.ToString(), key == '\b' ? new[] { KeyCode.Backspace } : new KeyCode[0]);
        }
    }

    public void Enter(bool shift = false)
    {
        Frame("\n", shift ? new[] { KeyCode.Return, KeyCode.LeftShift } : new[] { KeyCode.Return });
    }

    private void Frame(string typed, KeyCode[] keys)
    {
        Input.SetFrame(typed, keys);
        gameObject.SendMessage("Update");
        Input.SetFrame(string.Empty);
    }

    public void Click(string method) => gameObject.SendMessage(method);

    // The scene a script loaded, built anew with the static state carried over.
    public BattleScreen Reload(params Type[] quizzes) => new BattleScreen(DialogueTrigger.npcHIT, SceneManager.requestedScene, quizzes);
}
