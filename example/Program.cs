using System;
using UnityEngine;

// Starts the build list's first scene, then plays one command a line from standard input until
// the input ends or the game quits.
Scenes.Start();
Console.WriteLine(Host.Screen());
string line;
while (!Application.quitting && (line = Console.ReadLine()) != null)
{
    Host.Play(line);
    Console.WriteLine("> " + line);
    Console.WriteLine(Host.Screen());
}
