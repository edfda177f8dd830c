using System;
using UnityEngine;

// Plays the game from typed commands, one a line, until the input ends or the game quits.
public static class Program
{
	public static void Main()
	{
		Game game = new Game();
		bool quit = false;
		Application.quitting += () => quit = true;
		string line;
		while (!quit && (line = Console.ReadLine()) != null)
		{
			game.Run(line);
		}
		if (quit)
		{
			Console.WriteLine("The game has quit.");
		}
	}
}
