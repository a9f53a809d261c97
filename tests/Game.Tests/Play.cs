// Plays the game as the host does: a fresh save folder, the scene built by the host's builder,
// typed commands, and what the game prints.
using System;
using System.IO;
using Host;
using UnityEngine;

namespace Game.Tests
{
	public static class Play
	{
		static StringWriter output;

		// starts the game at a scene with an empty save folder (or the given one)
		public static string Start(string scene, string saves = null)
		{
			// a new folder per run, named by a 32-digit GUID with no hyphens, under the temp
			// folder's dragon-tests
			saves = saves ?? Path.Combine(Path.GetTempPath(), "dragon-tests", Guid.NewGuid().ToString("N"));
			// a new writer each start, so Log holds only what was printed since the last Start
			output = new StringWriter();
			Console.SetOut(output);
			Host.Game.Setup(saves);
			Host.Game.Start(scene);
			return saves;
		}

		// runs typed commands, one a line
		public static void Do(params string[] lines)
		{
			foreach (string line in lines)
				Host.Game.Execute(line);
		}

		public static string Show(string path = "")
		{
			return Host.Game.Show(path);
		}

		// what the game has printed so far
		public static string Log { get { return output.ToString(); } }

		public static T Find<T>(string path) where T : Component
		{
			GameObject go = GameObject.Find(path);
			// null both when nothing is found at the path and when the object lacks T
			return go == null ? null : go.GetComponent<T>();
		}
	}
}
