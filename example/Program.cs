// The start: builds the game's scene on the stand-ins and plays it on commands typed on standard input,
// one a line: tap X Y, drag X1 Y1 X2 Y2, back, wait S, look. Screen pixels, (0,0) at the bottom left
// of the 800×480 screen. It prints the log as it comes and ends at the end of input or on quit.
using System;
using UnityEngine;

public static class Program {
	public static void Main() {
		Player.s_onLog = Console.WriteLine;
		Scene.Build();
		string _line;
		while (!Player.s_quit && (_line = Console.ReadLine()) != null) {
			if (!Scene.Run(_line)) { Console.WriteLine("commands: tap X Y, drag X1 Y1 X2 Y2, back, wait S, look"); }
		}
	}
}
