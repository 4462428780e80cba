// The host's part: starts the game at scene 0 and plays one command a line from standard input
// (see README), until the input ends or the game quits.
using System;
using UnityEngine;

Scenes.Register();
Engine.Loaded += name => Engine.Log("scene " + name);
Engine.Load(0);
string line;
while (!Engine.Quitting && (line = Console.ReadLine()) != null) Commands.Do(line);
