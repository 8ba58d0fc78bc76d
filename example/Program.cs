// The example: does Unity's part for the game. It registers the game's three scenes, loads
// "MainMenu", then reads commands, one a line, that stand in for the player's touches and the
// physics (the README lists them). The end of input ends it.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

Scenes.Register();
Host.Load("MainMenu");
Host.Frame();
for (string line; (line = Console.ReadLine()) != null;)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0) continue;
    Console.WriteLine("> " + line.Trim());
    try { Command(words); }
    catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
    catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
    {
        Console.WriteLine("error: " + e.Message);
    }
}

static void Command(string[] words)
{
    switch (words[0])
    {
        case "click": Click(Find(words[1]), words[2], words.Length > 3 ? words[3] : null); break;
        case "enter": Host.Touch(Find(words[1]), Find(words[2])); break;
        case "exit": Host.Part(Find(words[1]), Find(words[2])); break;
        case "seen": Host.Seen(Find(words[1]), bool.Parse(words[2])); break;
        case "key": Host.Key(Enum.Parse<KeyCode>(words[1])); return;
        case "wait": Host.Run(float.Parse(words[1], CultureInfo.InvariantCulture)); return;
        case "look": Look(); return;
        default: throw new ArgumentException("unknown command " + words[0]);
    }
    // A touch or a contact happens within a frame.
    Host.Frame();
}

static GameObject Find(string path) => Scenes.Find(path) ?? throw new ArgumentException("no active object " + path);

/// <summary>A button: calls that public method of a component on the object.</summary>
static void Click(GameObject g, string method, string argument)
{
    int count = argument == null ? 0 : 1;
    var (target, m) = g.GetComponents<MonoBehaviour>()
        .Select(c => (c, c.GetType().GetMethods().FirstOrDefault(x => x.Name == method && x.GetParameters().Length == count)))
        .FirstOrDefault(p => p.Item2 != null);
    if (m == null) throw new ArgumentException("no method " + method + " on " + g.name);
    m.Invoke(target, count == 0 ? null : new[] { Convert.ChangeType(argument, m.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) });
}

static void Look()
{
    Console.WriteLine("scene " + Host.SceneName);
    foreach (var root in Host.Objects.Where(g => g.transform.parent == null)) Print(root, "");
    var playing = Host.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<AudioSource>()).Where(a => a.isPlaying);
    Console.WriteLine("playing: " + string.Join(", ", playing.Select(a => a.gameObject.name)));
}

static void Print(GameObject g, string indent)
{
    if (!g.activeInHierarchy) return;
    var text = g.GetComponent<Text>();
    var image = g.GetComponent<Image>();
    Console.WriteLine(indent + g.name + " " + g.transform.position + (text != null ? " \"" + text.text + "\"" : "")
        + (image != null ? " fill " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) : ""));
    foreach (var child in Scenes.Children(g)) Print(child, indent + "  ");
}
