// Test helpers: a fresh launch of the game through the example's scene, taps on what the tests see,
// and a player who solves a board.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Ralvoro.Google.Billing;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// after each test: no script threw, which the player loop would only have logged
public class Checked : IDisposable {
	public void Dispose() {
		Assert.DoesNotContain(Player.s_log, l => l.StartsWith("exception"));
	}
}

public static class Play {
	/// <summary>
	/// A new launch on a progress file with these lines (none: the first launch). The game's statics
	/// start over, as in a new process.
	/// </summary>
	public static View Launch(params string[] _progress) {
		File.WriteAllLines(PlayerPrefs.c_file, _progress);
		typeof(View).GetField("m_numCount", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
		typeof(Billing).GetProperty("s_isInited").SetValue(null, false);
		typeof(BillingSingletone<BillingListener>).GetField("m_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		return Scene.Build();
	}

	public static int Today() {
		return new DB().f_GetDayNow();
	}

	public static void Tap(Component _target) {
		Vector3 _world = _target.transform.position;
		Scene.Tap(400 + 240 * _world.x, 240 + 240 * _world.y);
	}

	// a tap on a button, then the wait for its press animation
	public static void Press(Component _button) {
		Tap(_button);
		Scene.Wait(1);
	}

	// one finger below the pictures: down at the first x, a move to each next x, then up
	public static void Finger(params float[] _xs) {
		Player.Step(false, Scene.Finger(TouchPhase.Began, _xs[0], 440, 0));
		for (int i = 1; i < _xs.Length; i++) { Player.Step(false, Scene.Finger(TouchPhase.Moved, _xs[i], 440, _xs[i] - _xs[i - 1])); }
		Player.Step(false, Scene.Finger(TouchPhase.Ended, _xs[_xs.Length - 1], 440, 0));
	}

	public static int Logged(string _line) {
		return Player.s_log.FindAll(l => l == _line).Count;
	}

	public static List<string> Seen(string _prefix) {
		return Player.Look().FindAll(l => l.StartsWith(_prefix));
	}

	// menu Play, then a level (3: the child mode)
	public static void Carousel(View _view, int _level) {
		Press(_view.mc_main_menu.ml_main_items[0]);
		Press(_view.mc_choose_level.ml_choose_level_item[_level]);
	}

	// then the centred picture: its board dealt and ready
	public static A_Game OpenBoard(View _view, int _level) {
		Carousel(_view, _level);
		Scene.Tap(400, 240);
		Scene.Wait(5);
		return _view.ml_game_objects[_level].GetComponent<A_Game>();
	}

	// each tile takes as many quarter turns as bring it to a full turn
	public static int TurnsLeft(Game_Item _tile) {
		return (360 + _tile.m_rotationCorner) / 90 % 4;
	}

	// ends when the last turn has ended and the win begins
	public static void Solve(A_Game _game) {
		foreach (Game_Item _tile in _game.ml_game_item) {
			for (int i = TurnsLeft(_tile); i > 0; i--) {
				Tap(_tile);
				Scene.Wait(1.5f);
			}
		}
	}

	// the win's birds and sparks, until Next is ready
	public static void Win(A_Game _game) {
		Solve(_game);
		Scene.Wait(3.5f);
	}
}
