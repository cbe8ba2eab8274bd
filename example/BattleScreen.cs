using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's part for one battle screen: builds it in code as its scene would (the quizzes,
/// Skip and WorldButtons on one object, four Text objects wired to their fields by name), runs Start,
/// then runs frames of keys and button clicks.
/// </summary>
public class BattleScreen
{
    public readonly GameObject gameObject = new GameObject("Battle");
    private readonly Type[] quizzes;
    private readonly Dictionary<string, Text> texts = new Dictionary<string, Text>();
    private readonly Dictionary<string, string> shown = new Dictionary<string, string>();

    public BattleScreen(string npcHIT, string scene, params Type[] quizzes)
    {
        this.quizzes = quizzes;
        DialogueTrigger.npcHIT = npcHIT;
        SceneManager.LoadScene(scene);
        SceneManager.requestedScene = null;
        foreach (string textField in new[] { "syntaxToTypeOutput", "playerInputOutput", "displayMistakesOutput", "sample" })
        {
            texts[textField] = new GameObject(textField).AddComponent<Text>();
            shown[textField] = string.Empty;
        }
        var components = new List<Component>();
        foreach (Type quiz in quizzes)
        {
            components.Add(gameObject.AddComponent(quiz));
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
                    field.SetValue(component, texts[field.Name]);
                }
            }
        }
        gameObject.SendMessage("Start");
    }

    public string this[string textField] => texts[textField].text;

    public T Get<T>() => gameObject.GetComponent<T>();

    /// <summary>
    /// One key a frame; "\b" presses Backspace, as the engine reports it.
    /// </summary>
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

    /// <summary>
    /// The battle scene a script loaded, built anew with the static state carried over.
    /// </summary>
    public BattleScreen Reload() => new BattleScreen(DialogueTrigger.npcHIT, SceneManager.requestedScene, quizzes);

    /// <summary>
    /// The texts that changed since the last call, as "[fieldName] text".
    /// </summary>
    public List<string> Changes()
    {
        var changes = new List<string>();
        foreach (KeyValuePair<string, Text> text in texts)
        {
            if (shown[text.Key] != text.Value.text)
            {
                shown[text.Key] = text.Value.text;
                changes.Add($"[{text.Key}] {text.Value.text}");
            }
        }
        return changes;
    }
}
