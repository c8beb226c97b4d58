using System;
using UnityEngine;

// Does Unity's part: builds the scene, runs its frames and reads the player's commands from standard input.
public static class Program {
	static void Main () {
		Host.Start (Scene.build);
		Host.Frame ();
		Console.WriteLine (Scene.status ());
		string line;
		while (!Host.quit && (line = Console.ReadLine ()) != null) {
			Console.WriteLine (Scene.command (line));
		}
	}
}
