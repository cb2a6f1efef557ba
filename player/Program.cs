// Runs the game from scene 0 on typed commands, one a line; the end of input ends it.
using System;

public static class Program {
	public static void Main () {
		Player player = new Player ();
		Console.Write (player.Start ());
		string line;
		while ((line = Console.ReadLine ()) != null) {
			Console.Write (player.Run (line));
		}
	}
}
