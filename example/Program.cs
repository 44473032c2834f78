// The start: loads the scene, then plays it with the keys held on each input line: <seconds> [KeyCode ...]
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

Scene.Load();
foreach (var (from, to, color) in Engine.DrawGizmos())
{
    Console.WriteLine($"Gizmo line {from} to {to} {color}");
}
string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0)
    {
        continue;
    }
    KeyCode[] keys = words.Skip(1).Select(key => Enum.Parse<KeyCode>(key, true)).ToArray();
    Engine.Run(float.Parse(words[0], CultureInfo.InvariantCulture), keys);
    Console.WriteLine(Scene.State());
}
