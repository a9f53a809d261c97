// The start of the game here: does Unity's part (builds the scene the game asks for, runs the frames)
// and hands the player's typed commands to the scripts. See README.md.
using System;
using System.IO;
using UnityEngine;

namespace Host
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			string scene = "MainMenu";
			string saves = null;
			for (int i = 0; i < args.Length; i++) {
				if (args[i] == "--saves" && i + 1 < args.Length)
					saves = args[++i];
				else
					scene = args[i];
			}
			Game.Setup(saves);
			Game.Start(scene);
			string line;
			while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
				Game.Execute(line);
			return 0;
		}
	}
}
