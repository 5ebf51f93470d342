// The scene as the game's Unity scene would hold it, built on the stand-ins: blank placeholder sprites
// and clips that are names only. Also the player's gestures that drive it.
using System;
using System.Collections.Generic;
using System.Globalization;
using com.unity3d.player;
using UnityEngine;

/// <summary>
/// Builds the game objects, wires the components to each other, then loads them and runs one frame.
/// Tap, Drag, Back and Wait turn screen pixels into Touch values, one Player.Step per frame.
/// </summary>
public static class Scene {
	/// <summary>
	/// Each picture gets one map sprite and tiles for three boards: 4 + 9 + 16 = 29 tiles, so 19
	/// pictures make 551 tile sprites.
	/// </summary>
	public const int c_pictures = 19;
	/// <summary>
	/// Drag spends this many Moved frames between the Began and Ended frames.
	/// </summary>
	public const int c_dragFrames = 10;

	/// <summary>
	/// Builds and loads the scene, then runs its first frame: the launch.
	/// </summary>
	public static View Build() {
		Player.Reset();
		// Inter.f_Init reads this field through GetStatic, so it is set before any component
		// exists.
		UnityPlayer.currentActivity = new UnityPlayerActivity();

		GameObject _camera = new GameObject("Main Camera") { tag = "MainCamera" };
		// At z -10 the camera lies in front of every object built here, whose z runs from 0 down
		// to -5.
		_camera.transform.position = new Vector3(0, 0, -10);
		_camera.AddComponent<Camera>();

		// the main object's View is added last, so that the screens have started when View.Start picks one
		GameObject _main = new GameObject("Main");
		DB _db = _main.AddComponent<DB>();
		Audio _audio = _main.AddComponent<Audio>();
		_audio.au_back = Source(_main, "background");
		_audio.au_paper = Source(_main, null);
		_audio.au_player = Source(_main, null);
		foreach (string _clip in new[] { "click_button", "choose_map", "go_game", "applause" }) { _audio.ml_clips.Add(new AudioClip { name = _clip }); }
		foreach (string _clip in new[] { "paper_deal", "paper_win", "paper_deal_2_2" }) { _audio.ml_clips_paper.Add(new AudioClip { name = _clip }); }
		for (int i = 0; i < c_pictures; i++) {
			_db.ml_spr_maps.Add(Sprite("map_" + i));
			for (int n = 2; n <= 4; n++) {
				// Reflection finds the list by name, e.g. "ml_spr_3_3_7" for n 3 and picture 7. DB
				// needs a public list field for every n from 2 to 4 and every picture, or GetField
				// returns null and GetValue throws.
				List<Sprite> _tiles = (List<Sprite>)typeof(DB).GetField("ml_spr_" + n + "_" + n + "_" + i).GetValue(_db);
				// For n 4 and picture 5 this adds sixteen sprites, map_5_4x4_0 to map_5_4x4_15.
				for (int t = 0; t < n * n; t++) { _tiles.Add(Sprite("map_" + i + "_" + n + "x" + n + "_" + t)); }
			}
		}

		// main menu
		GameObject _menuScreen = new GameObject("MainMenu");
		MainMenu _menu = _menuScreen.AddComponent<MainMenu>();
		_menu.mc_audio = _audio;
		_menu.ml_spr_sounds.Add(Sprite("sound_on"));
		_menu.ml_spr_sounds.Add(Sprite("sound_off"));
		string[] _menuItems = { "menu_play", "menu_sound", "menu_rate", "menu_site" };
		for (int i = 0; i < _menuItems.Length; i++) {
			// Play sits at (0, 0.3). Sound, rate and site sit at x -1, 0 and 1 on y -0.6. The
			// sound item starts on sound_on, the first of ml_spr_sounds.
			GameObject _item = Item(_menuItems[i], _menuScreen, i == 0 ? 0 : i - 2, i == 0 ? 0.3f : -0.6f, i == 1 ? "sound_on" : _menuItems[i], "obj_main_menu");
			MainMenu_Item _menuItem = _item.AddComponent<MainMenu_Item>();
			_menuItem.m_index = i;
			_menuItem.m_mainObject = _item.transform;
			_menu.ml_main_items.Add(_menuItem);
		}

		// level choice; index 3 is the child mode
		GameObject _levelScreen = new GameObject("ChooseLevel");
		ChooseLevel _level = _levelScreen.AddComponent<ChooseLevel>();
		_level.mc_audio = _audio;
		_level.mc_db = _db;
		string[] _levelItems = { "level_2_2", "level_3_3", "level_4_4", "child_mode" };
		for (int i = 0; i < _levelItems.Length; i++) {
			// The three sizes get x -1, 0 and 1 on y 0.2; child mode sits below at (0, -0.6).
			GameObject _item = Item(_levelItems[i], _levelScreen, i < 3 ? i - 1 : 0, i < 3 ? 0.2f : -0.6f, _levelItems[i], "obj_choose_level");
			ChooseLevel_Item _levelItem = _item.AddComponent<ChooseLevel_Item>();
			_levelItem.m_index = i;
			_levelItem.m_mainObject = _item.transform;
			_level.ml_choose_level_item.Add(_levelItem);
		}
		_level.obj_baby = Child("baby", _levelScreen.transform, 0.45f, -0.6f, -0.1f, "baby");
		_level.obj_baby.SetActive(false);

		// carousel: the pictures scroll, the background catches a drag that starts beside them
		GameObject _mapScreen = new GameObject("ChooseMap");
		ChooseMap _choose = _mapScreen.AddComponent<ChooseMap>();
		_choose.mc_audio = _audio;
		_choose.mc_db = _db;
		_choose.obj_scroll = Child("scroll", _mapScreen.transform, 0, 0, 0, null).transform;
		// Untagged, so it never matches the obj_map tag. At z -0.05 it lies behind items at -0.1,
		// as seen from the camera.
		Box(Child("background", _mapScreen.transform, 0, 0, -0.05f, null), 3.4f, 2f, "Untagged");
		GameObject _picture = Item("map", null, 0, 0, "map", "obj_map");
		// Replaces the 0.6 by 0.4 collider that Item gives.
		_picture.GetComponent<BoxCollider>().size = new Vector3(1.2f, 0.9f, 0);
		Map_ch_m _map = _picture.AddComponent<Map_ch_m>();
		_map.m_transform = _picture.transform;
		_map.m_sprite_render = _picture.GetComponent<SpriteRenderer>();
		_map.obj_baby = Child("baby", _picture.transform, 0.5f, 0.35f, -0.01f, "baby");
		_map.obj_baby.SetActive(false);
		Player.Prefab(_picture);
		_choose.obj_map = _picture;
		// Parented to the scroll, so it moves with the pictures.
		GameObject _lock = Child("lock", _choose.obj_scroll, 0, 0, 0, "lock");
		_choose.m_lock_item = _lock.transform;
		// Added in order, so ml_numbers[d] is the sprite for digit d.
		for (int d = 0; d < 10; d++) { _choose.ml_numbers.Add(Sprite("digit_" + d)); }
		List<SpriteRenderer>[] _date = { _choose.ml_days, _choose.ml_month, _choose.ml_years };
		for (int i = 0; i < 3; i++) {
			// i is day, month and year, k the two digits. The x values come to -0.41 and -0.29,
			// then -0.06 and 0.06, then 0.29 and 0.41.
			for (int k = 0; k < 2; k++) { _date[i].Add(Renderer(Child("date_" + i + "_" + k, _lock.transform, i * 0.35f + k * 0.12f - 0.41f, -0.2f, -0.01f, null))); }
		}

		// boards
		GameObject _gameScreen = new GameObject("Game");
		GameObject _bird = Item("bird", null, 0, 0, "bird", "obj_bird");
		_bird.GetComponent<BoxCollider>().size = new Vector3(0.25f, 0.25f, 0);
		_bird.AddComponent<Bird>();
		Player.Prefab(_bird);
		// The tile size times the board size is 1.44 for all three boards (2 × 0.72, 3 × 0.48, 4 ×
		// 0.36), so every board spans the same width.
		A_Game[] _games = { Board<Game_2_2>(_gameScreen, 2, 0.72f), Board<Game_3_3>(_gameScreen, 3, 0.48f), Board<Game_4_4>(_gameScreen, 4, 0.36f) };

		GameObject _ad = Child("ad_overlay", null, 0, 0, -5, "ad_overlay");
		_ad.SetActive(false);
		foreach (Autoborder.Side _side in new[] { Autoborder.Side.Left, Autoborder.Side.Right }) {
			// The enum's ToString gives the names border_Left and border_Right.
			Child("border_" + _side, null, 0, 0.85f, -0.5f, "border").AddComponent<Autoborder>().me_autoborder = _side;
		}

		View _view = _main.AddComponent<View>();
		_view.mc_db = _db;
		_view.mc_audio = _audio;
		_view.mc_main_menu = _menu;
		_view.mc_choose_level = _level;
		_view.mc_choose_map = _choose;
		_view.obj_showAdmob = _ad;
		// Indexes 0 to 3 follow this order: menu, level, map, game.
		_view.ml_obj_scenes.AddRange(new[] { _menuScreen, _levelScreen, _mapScreen, _gameScreen });
		_menu.mc_view = _level.mc_view = _choose.mc_view = _view;
		foreach (A_Game _game in _games) {
			_game.mc_view = _view;
			_game.mc_db = _db;
			_game.mc_audio = _audio;
			_game.obj_bird = _bird;
			// Added in the order 2×2, 3×3, 4×4.
			_view.ml_game_objects.Add(_game.gameObject);
		}

		Player.Load();
		Player.Step();
		return _view;
	}

	// a board with its tile prefab: image and sparks
	private static A_Game Board<T>(GameObject _screen, int _size, float _tileSize) where T : A_Game {
		string _name = _size + "_" + _size;
		GameObject _board = Child("Game_" + _name, _screen.transform, 0, 0, 0, null);
		T _game = _board.AddComponent<T>();
		_game.obj_parent = Child("board", _board.transform, 0, 0, 0, null).transform;
		_game.obj_next = Item("next", _board, 1.3f, -0.15f, "next", "obj_game_next");
		_game.obj_next.GetComponent<BoxCollider>().size = new Vector3(0.5f, 0.25f, 0);
		_game.trans_next = _game.obj_next.transform;
		_game.sprren_help = Renderer(Child("help", _board.transform, -1.3f, 0.6f, -0.1f, null));
		_game.sprren_help.transform.localScale = new Vector3(0.4f, 0.4f, 1);

		// A null sprite still gets a SpriteRenderer from Item, which Game_Item's m_sprren needs.
		GameObject _tile = Item("tile_" + _name, null, 0, 0, null, "obj_game_" + _name);
		_tile.GetComponent<BoxCollider>().size = new Vector3(_tileSize, _tileSize, 0);
		Game_Item _item = _tile.AddComponent<Game_Item>();
		_item.m_sprren = _tile.GetComponent<SpriteRenderer>();
		_item.m_spark = Renderer(Child("spark", _tile.transform, 0, 0, -0.01f, null));
		for (int i = 0; i < 5; i++) { _item.ml_spr_sparks.Add(Sprite("spark_" + i)); }
		Player.Prefab(_tile);
		_game.obj_puzzle = _tile;
		return _game;
	}

	private static GameObject Child(string _name, Transform _parent, float _x, float _y, float _z, string _sprite) {
		GameObject _object = new GameObject(_name);
		_object.transform.parent = _parent;
		_object.transform.localPosition = new Vector3(_x, _y, _z);
		// With no sprite name, no SpriteRenderer is added at all.
		if (_sprite != null) { Renderer(_object).sprite = Sprite(_sprite); }
		return _object;
	}

	// something to tap: a sprite renderer and a box collider with the tag the scripts compare
	private static GameObject Item(string _name, GameObject _parent, float _x, float _y, string _sprite, string _tag) {
		// Child gets null for the sprite so that Item adds the only SpriteRenderer itself. Items
		// sit at z -0.1.
		GameObject _item = Child(_name, _parent == null ? null : _parent.transform, _x, _y, -0.1f, null);
		Renderer(_item).sprite = _sprite == null ? null : Sprite(_sprite);
		Box(_item, 0.6f, 0.4f, _tag);
		return _item;
	}

	private static BoxCollider Box(GameObject _object, float _width, float _height, string _tag) {
		_object.tag = _tag;
		BoxCollider _box = _object.AddComponent<BoxCollider>();
		_box.size = new Vector3(_width, _height, 0);
		return _box;
	}

	private static SpriteRenderer Renderer(GameObject _object) {
		return _object.AddComponent<SpriteRenderer>();
	}

	private static Sprite Sprite(string _name) {
		return new Sprite { name = _name };
	}

	private static AudioSource Source(GameObject _main, string _clip) {
		AudioSource _source = _main.AddComponent<AudioSource>();
		if (_clip != null) { _source.clip = new AudioClip { name = _clip }; }
		return _source;
	}

	public static void Tap(float _x, float _y) {
		// Two frames: GetMouseButtonDown holds on the first, GetMouseButtonUp on the second, both
		// at the same point.
		Player.Step(false, Finger(TouchPhase.Began, _x, _y, 0));
		Player.Step(false, Finger(TouchPhase.Ended, _x, _y, 0));
	}

	// the finger moves evenly over c_dragFrames frames and lifts at the end
	public static void Drag(float _x1, float _y1, float _x2, float _y2) {
		Player.Step(false, Finger(TouchPhase.Began, _x1, _y1, 0));
		// A drag from (100, 200) to (300, 200) gives dx 20, so the Moved frames run from x 120 to
		// 300. The last Moved frame already reaches the end point.
		float _dx = (_x2 - _x1) / c_dragFrames, _dy = (_y2 - _y1) / c_dragFrames;
		for (int i = 1; i <= c_dragFrames; i++) {
			Touch _touch = Finger(TouchPhase.Moved, _x1 + _dx * i, _y1 + _dy * i, _dx);
			// Finger fills only the x delta; Touch is a struct, so the local copy is changed
			// before it is sent.
			_touch.deltaPosition.y = _dy;
			Player.Step(false, _touch);
		}
		Player.Step(false, Finger(TouchPhase.Ended, _x2, _y2, 0));
	}

	public static void Back() {
		Player.Step(true);
	}

	public static void Wait(float _seconds) {
		// Math.Round rounds halves to even. Zero, negative and NaN seconds run no frame.
		for (int i = 0; i < Math.Round(_seconds / Player.c_frameTime); i++) { Player.Step(); }
	}

	public static Touch Finger(TouchPhase _phase, float _x, float _y, float _dx) {
		return new Touch { phase = _phase, position = new Vector2(_x, _y), deltaPosition = new Vector2(_dx, 0) };
	}

	/// <summary>
	/// Runs one typed command; false when it is not one.
	/// </summary>
	public static bool Run(string _line) {
		// A null separator array splits on any whitespace.
		string[] _words = _line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (_words.Length == 0) { return true; }
		// Every word is parsed, the command included. A word that is not a number becomes NaN, so
		// "tap a 5" still taps, with x NaN.
		float[] _a = Array.ConvertAll(_words, w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float _v) ? _v : float.NaN);
		if (_words[0] == "tap" && _words.Length == 3) { Tap(_a[1], _a[2]); }
		else if (_words[0] == "drag" && _words.Length == 5) { Drag(_a[1], _a[2], _a[3], _a[4]); }
		else if (_words[0] == "back" && _words.Length == 1) { Back(); }
		else if (_words[0] == "wait" && _words.Length == 2) { Wait(_a[1]); }
		else if (_words[0] == "look" && _words.Length == 1) { foreach (string _seen in Player.Look()) { Console.WriteLine("  " + _seen); } }
		else { return false; }
		return true;
	}
}
