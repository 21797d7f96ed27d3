// The player's part: loads the first page, then takes clicks and typing from standard input, a line
// at a time, and shows what the page shows after each.
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Player
{
    public static void Main()
    {
        Start();
        for (var line = Console.ReadLine(); line != null; line = Console.ReadLine())
        {
            Do(line);
        }
    }

    public static void Start()
    {
        Scenes.Register();
        SceneManager.LoadScene(0);
        Show();
    }

    /// <summary>`click NAME [N]` clicks the Button of the N-th active object named NAME; `type NAME TEXT`
    /// sets the text of the active input field named NAME to the rest of the line.</summary>
    public static void Do(string line)
    {
        var words = line.Split(' ');
        var n = 1;
        var clicks = words[0] == "click" && (words.Length == 2 || (words.Length == 3 && int.TryParse(words[2], out n)));
        var target = words.Length > 1 ? Active().Where(gameObject => gameObject.name == words[1]).Skip(n - 1).FirstOrDefault() : null;
        if (clicks && target?.GetComponent<Button>() is Button button)
        {
            button.onClick.Invoke();
        }
        else if (words[0] == "type" && target?.GetComponent<TMP_InputField>() is TMP_InputField field)
        {
            field.text = line.Length > words[1].Length + 6 ? line.Substring(words[1].Length + 6) : "";
        }
        else
        {
            Console.WriteLine("Cannot follow \"" + line + "\": say click NAME [N] or type NAME TEXT, of an active button or input field");
        }
        Show();
    }

    /// <summary>Runs frames until no active behaviour waits for its Start, then prints the page.</summary>
    public static void Show()
    {
        while (PlayerLoop.StartPending)
        {
            PlayerLoop.RunFrame();
        }
        Console.WriteLine("== " + SceneManager.GetActiveScene().name + " " + Screen.width + "x" + Screen.height + " ==");
        foreach (var root in SceneManager.GetActiveScene().GetRootGameObjects())
        {
            Print(root.transform, 0);
        }
    }

    private static void Print(Transform transform, int depth)
    {
        var gameObject = transform.gameObject;
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        var shown = new string(' ', 2 * depth) + gameObject.name;
        shown += gameObject.GetComponent<TextMeshProUGUI>() is TextMeshProUGUI text ? " " + text.text : "";
        shown += gameObject.GetComponent<TMP_InputField>() is TMP_InputField field ? " \"" + field.text + "\"" : "";
        shown += gameObject.GetComponent<Button>() != null ? " [button]" : "";
        shown += gameObject.GetComponent<Image>()?.sprite is Sprite sprite ? " " + sprite.name : "";
        Console.WriteLine(shown);
        for (var i = 0; i < transform.childCount; i++)
        {
            Print(transform.GetChild(i), depth + 1);
        }
    }

    private static IEnumerable<GameObject> Active() =>
        SceneManager.GetActiveScene().GetRootGameObjects().SelectMany(root => Tree(root.transform)).Where(gameObject => gameObject.activeInHierarchy);

    private static IEnumerable<GameObject> Tree(Transform transform) =>
        Enumerable.Range(0, transform.childCount).SelectMany(i => Tree(transform.GetChild(i))).Prepend(transform.gameObject);
}
