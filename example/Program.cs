using System;
using UnityEngine;

// Starts the game at the splash, carries out one command a line until the input ends, then
// closes the game.
Host.Start();
string line;
while ((line = Console.ReadLine()) != null)
{
    Console.Write(Host.Do(line));
}
Engine.Quit();
