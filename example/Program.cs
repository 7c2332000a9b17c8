using System;
using System.Globalization;
using UnityEngine;

// Plays the game from typed commands, one a line: click NAME, drive X Z, wait S, show.
Host.Start();
string line;
while (!Engine.HasQuit && (line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
    string[] numbers = words.Length > 1 ? words[1].Split(' ', StringSplitOptions.RemoveEmptyEntries) : new string[0];
    float Number(int i) => float.Parse(numbers[i], CultureInfo.InvariantCulture);
    switch (words.Length == 0 ? "" : words[0])
    {
        case "click": Host.Click(words[1]); break;
        case "drive": Host.Drive(Number(0), Number(1)); break;
        case "wait": Host.Wait(Number(0)); break;
        case "show": Console.Write(Host.Show()); break;
        case "": break;
        default: Console.WriteLine("commands: click NAME, drive X Z, wait S, show"); break;
    }
}
