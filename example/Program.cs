/*
 * Runs a console loop: starts Player, prints its help and first view, then sends each line to
 * Player.Run until "quit", end of input or Application.isQuit.
 */
using System;
using UnityEngine;

public static class Program
{
	public static void Main ()
	{
		Player.Start ();
		Console.WriteLine (Player.HELP);
		Console.Write (Player.Show ());
		string line;
		while (!Application.isQuit && (line = Console.ReadLine ()) != null && line.Trim () != "quit") {
			Console.WriteLine (Player.Run (line));
		}
	}
}
