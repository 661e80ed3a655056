using System;
using UnityEngine;

/// <summary>
/// The console host: loads the scene "title" and plays the engine's part for the commands typed or piped in,
/// one a line (see README.md).
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		Host.Start();
		string line;
		while(!Engine.QuitRequested && (line = Console.ReadLine()) != null)
		{
			Host.Do(line);
		}
	}
}
