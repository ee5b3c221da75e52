using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

// The engine's part: loads the scene named on the command line, then runs each command read from
// standard input and prints the scene after it.
Scenes.Register();
SceneManager.LoadScene(args.Length > 0 ? args[0] : "GamePlay");
Show();
string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    MonoBehaviour[] behaviours = PlayerLoop.objects.SelectMany(o => o.GetComponentsInChildren<MonoBehaviour>()).ToArray();
    MonoBehaviour handler = words.Length == 1 ? behaviours.FirstOrDefault(b => Handler(b, words[0]) != null) : null;
    UISlider slider = words.Length == 2 ? behaviours.OfType<UISlider>().FirstOrDefault(s => s.gameObject.name == words[0]) : null;
    if (words.Length == 1 && float.TryParse(words[0], out float seconds))
    {
        for (int i = 0; i < Math.Round(seconds / 0.02f); i++)
            PlayerLoop.Frame(0.02f);
    }
    else if (handler != null)
        Handler(handler, words[0]).Invoke(handler, null);
    else if (slider != null && float.TryParse(words[1], out float value))
        slider.value = value;
    else
    {
        Console.WriteLine("Not a command: " + line);
        continue;
    }
    Show();
}

static MethodInfo Handler(MonoBehaviour behaviour, string name)
{
    return behaviour.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, Type.EmptyTypes);
}

// One line an object: its name, "off" where hidden, its place off the origin and what its widget shows.
static void Show()
{
    Console.WriteLine("--");
    foreach (GameObject o in PlayerLoop.objects)
    {
        Vector3 p = o.transform.position;
        string shows = o.GetComponent<UILabel>()?.text ?? o.GetComponent<UISprite>()?.spriteName
            ?? o.GetComponent<UIProgressBar>()?.value.ToString("0.00") ?? (o.GetComponent<UIButton>()?.isEnabled == false ? "disabled" : null);
        Console.WriteLine(o.name + (o.activeSelf ? "" : " off") + (p.x == 0 && p.y == 0 && p.z == 0 ? "" : " " + p) + (shows == null ? "" : ": " + shows));
    }
}
