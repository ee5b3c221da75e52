/*
 * Loads the scene named by the first argument, or GamePlay, prints it, then runs one command per
 * input line until input ends. A lone number runs that many seconds in 0.02 s frames. A lone word
 * calls the first behaviour that declares a public parameterless method of that name. A name and a
 * number set that slider's value. Each handled command reprints the scene, while an unknown line
 * only prints an error.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

// The engine's part: loads a scene, then runs each command of standard input and prints the scene.
Scenes.Register();
SceneManager.LoadScene(args.Length > 0 ? args[0] : "GamePlay");
Show();
string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    // Gathered anew for every line, because a command can load another scene and replace all
    // objects.
    MonoBehaviour[] behaviours = PlayerLoop.objects.SelectMany(o => o.GetComponentsInChildren<MonoBehaviour>()).ToArray();
    MethodInfo Handler(MonoBehaviour b) => b.GetType().GetMethod(words[0], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, Type.EmptyTypes);
    MonoBehaviour clicked = behaviours.FirstOrDefault(b => words.Length == 1 && Handler(b) != null);
    UISlider slider = behaviours.OfType<UISlider>().FirstOrDefault(s => words.Length == 2 && s.gameObject.name == words[0]);
    if (words.Length == 1 && float.TryParse(words[0], out float seconds))
    {
        // Input "1" gives 1 / 0.02 = 50 frames, each one advancing the loop by 0.02 s.
        for (int i = 0; i < Math.Round(seconds / 0.02f); i++)
            PlayerLoop.Frame(0.02f);
    }
    else if (clicked != null)
        Handler(clicked).Invoke(clicked, null);
    else if (slider != null && float.TryParse(words[1], out float value))
        slider.value = value;
    else
    {
        Console.WriteLine("Not a command: " + line);
        continue;
    }
    Show();
}

// A line an object: its name, "off" where hidden, its place off the origin and what its widget shows.
static void Show()
{
    Console.WriteLine("--");
    foreach (GameObject o in PlayerLoop.objects)
    {
        Vector3 p = o.transform.position;
        // The first widget present wins, in the order label, sprite, bar, disabled button; a label
        // whose text is null falls through to the next.
        string shows = o.GetComponent<UILabel>()?.text ?? o.GetComponent<UISprite>()?.spriteName
            ?? o.GetComponent<UIProgressBar>()?.value.ToString("0.00") ?? (o.GetComponent<UIButton>()?.isEnabled == false ? "disabled" : null);
        Console.WriteLine(o.name + (o.activeSelf ? "" : " off") + (p.Equals(new Vector3()) ? "" : " " + p) + (shows == null ? "" : ": " + shows));
    }
}
