// The start: plays the game in a terminal, one typed command a line (see README.md).
using System;
using System.Text;
using UnityEngine;

Console.OutputEncoding = Encoding.UTF8;
var scene = new GameScene();
Console.Write(scene.Screen());
string line;
while (!Engine.quitRequested && (line = Console.ReadLine()) != null && line.Trim() != "exit")
{
    Console.Write(scene.Run(line));
}
