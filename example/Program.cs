using System;
using System.Reflection;
using UnityEngine;

// The start: builds the scene, then runs one command a line from standard input.
ExampleScene.Build();
Console.WriteLine(Commands.Help);
string line;
while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
{
    try
    {
        Console.Write(Commands.Run(line));
    }
    catch (Exception e)
    {
        Console.WriteLine("error: " + (e is TargetInvocationException ? e.InnerException : e).Message);
    }
}
Host.ApplicationQuit();
