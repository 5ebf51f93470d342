// The player's jobs, through the example's scene and typed gestures, and the rules they rest on.
using System;
using System.IO;
using System.Linq;
using Ralvoro.Google.Billing;
using UnityEngine;
using Xunit;

public class GameTests : Checked {
	/// <summary>
	/// Prefix of the banner calls that the launch writes to the log.
	/// </summary>
	private const string c_banner = "java com.ralvoro.admob.AdmobBanner.";

	[Fact]
	public void LaunchSetsUpServicesAdsBillingAndShowsTheMenu() {
		View _view = Play.Launch();
		string[] _launch = {
			"java com.ralvoro.unipuzzle.StartService.startServ(UnityPlayerActivity)",
			"java com.ralvoro.analytics.Analytics.trackSession(True)",
			"java com.ralvoro.analytics.Analytics.trackScreen(Main)",
			c_banner + "init(UnityPlayerActivity, ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX, 1, 0, 0)",
			"java com.ralvoro.admob.AdmobInter.init(UnityPlayerActivity, ca-app-pub-XXXXXXXXXXXXXXXX/YYYYYYYYYY)",
			"java com.ralvoro.service.StartService.registrationServ(UnityPlayerActivity, 23)",
			"java com.ralvoro.service.StartService.startServ(UnityPlayerActivity)",
			"java com.unity3d.player.UnityPlayerActivity.connectToBilling(admob, XXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXX)",
		};
		// Where keeps the log's order and Equal compares whole sequences, so each launch call must
		// appear exactly once and in this order.
		Assert.Equal(_launch, Player.s_log.Where(l => _launch.Contains(l)));
		Assert.Equal(1, Play.Logged("music background"));
		// With no saved values passed to Launch, ten pictures start open.
		Assert.Equal(10, _view.mc_db.m_open_maps);
		Assert.Equal(4, Play.Seen("menu_").Count);
		// The interstitial is loaded between 0.3 and 0.4 seconds after launch, not at once.
		Scene.Wait(0.3f);
		Assert.Equal(0, Play.Logged("java com.ralvoro.admob.AdmobInter.load()"));
		Scene.Wait(0.1f);
		Assert.Equal(1, Play.Logged("java com.ralvoro.admob.AdmobInter.load()"));
		Assert.True(Billing.s_isInited);
		// The billing inventory holds a single product.
		Assert.Equal("admob", BillingSingletone<BillingListener>.instance.s_inventory.ml_products.Single().m_SKU);
	}

	[Fact]
	public void OffAndroidTheLaunchSkipsOnlyTheNotificationService() {
		// Application.platform is static and shared by every test, so finally puts Android back
		// even when an assert fails.
		Application.platform = RuntimePlatform.LinuxEditor;
		try {
			View _view = Play.Launch();
			Assert.Equal(0, Play.Logged("java com.ralvoro.unipuzzle.StartService.startServ(UnityPlayerActivity)"));
			Assert.Equal(1, Play.Logged("java com.ralvoro.analytics.Analytics.trackSession(True)"));
			Assert.Equal(4, Play.Seen("menu_").Count);
		} finally {
			Application.platform = RuntimePlatform.Android;
		}
	}

	[Fact]
	public void PlayOpensTheLevelChoice() {
		View _view = Play.Launch();
		Play.Tap(_view.mc_main_menu.ml_main_items[0]);
		Assert.Equal(1, Play.Logged("sound click_button"));
		// The tap plays its sound at once, but the scene only changes after the transition, within
		// a second.
		Assert.Equal(0, _view.m_scene);
		Scene.Wait(1);
		Assert.Equal(1, _view.m_scene);
		// The level choice has four items: three board sizes and the child mode item.
		Assert.Equal(4, Play.Seen("level_").Count + Play.Seen("child_mode").Count);
		Assert.Empty(Play.Seen("menu_"));
	}

	[Fact]
	public void SoundTurnsTheMusicOffAndOnAgain() {
		View _view = Play.Launch();
		MainMenu_Item _sound = _view.mc_main_menu.ml_main_items[1];
		Play.Press(_sound);
		Assert.Equal(1, Play.Logged("music stop background"));
		Assert.Equal("sound_off", _sound.GetComponent<SpriteRenderer>().sprite.name);
		Play.Press(_sound);
		Assert.Equal(2, Play.Logged("music background"));
		Assert.Equal("sound_on", _sound.GetComponent<SpriteRenderer>().sprite.name);
	}

	[Theory]
	[InlineData(2, "AssessGoogle, RATED", "market://details?id=com.example.UPuzzleRect")]
	[InlineData(3, "AssessSite, OK", "http://studio.example/")]
	public void RateAndWebsiteTrackAnEventAndOpenTheirPage(int _item, string _event, string _url) {
		View _view = Play.Launch();
		Play.Press(_view.mc_main_menu.ml_main_items[_item]);
		// The event is tracked first and the page is opened on the very next log line, while the
		// scene stays on the menu.
		int _tracked = Player.s_log.IndexOf("java com.ralvoro.analytics.Analytics.trackEvent(GoTo, " + _event + ", 0)");
		Assert.True(_tracked >= 0);
		Assert.Equal(_tracked + 1, Player.s_log.IndexOf("url " + _url));
		Assert.Equal(0, _view.m_scene);
	}

	[Theory]
	[InlineData(0)]
	[InlineData(1)]
	[InlineData(2)]
	public void ALevelIsStoredAndTheCarouselShown(int _level) {
		View _view = Play.Launch();
		Play.Carousel(_view, _level);
		Assert.Equal(_level, _view.mc_db.m_level);
		Assert.Equal(2, _view.m_scene);
		// One carousel picture for each of the ten open pictures.
		Assert.Equal(10, Play.Seen("map(Clone)").Count);
	}

	[Fact]
	public void ChildModeShowsTheBabySignAndItOnTheTwoByTwoPictures() {
		View _view = Play.Launch();
		Play.Press(_view.mc_main_menu.ml_main_items[0]);
		ChooseLevel_Item _child = _view.mc_choose_level.ml_choose_level_item[3];
		Play.Press(_child);
		Assert.True(_view.mc_db.m_isChildMode);
		// Child mode puts one sign on the level choice, and ten more appear when level 0, the 2×2
		// boards, is opened: one for each open picture.
		Assert.Single(Play.Seen("baby"));
		Play.Press(_view.mc_choose_level.ml_choose_level_item[0]);
		Assert.Equal(10, Play.Seen("baby").Count);
		Scene.Back();
		Play.Press(_child);
		Assert.False(_view.mc_db.m_isChildMode);
		Assert.Empty(Play.Seen("baby"));
		Play.Press(_view.mc_choose_level.ml_choose_level_item[0]);
		Assert.Empty(Play.Seen("baby"));
	}

	[Fact]
	public void ChildModeKeepsAnUprightTileOnlyOnTheTwoByTwoBoard() {
		View _view = Play.Launch();
		// Carousel with item 3 turns child mode on; Back then returns to the level choice.
		Play.Carousel(_view, 3);
		Scene.Back();
		foreach (int _level in new[] { 0, 1 }) {
			A_Game _game = Play.OpenBoard(_view, _level);
			Game_Item _tile = _game.ml_game_item[0];
			while (!_tile.m_isPuzzleOnPlace) {
				Play.Tap(_tile);
				Scene.Wait(1.5f);
			}
			Play.Tap(_tile);
			Scene.Wait(1.5f);
			// One tap past upright leaves the tile in place on the 2×2 board (level 0), but turns
			// it out of place on the 3×3 board (level 1).
			Assert.Equal(_level != 0, !_tile.m_isPuzzleOnPlace);
			Scene.Back();
			Scene.Back();
			Scene.Back();
		}
	}

	[Fact]
	public void CarouselSnapsToAPictureAndOnlyTheCentredOneTakesATap() {
		View _view = Play.Launch();
		Play.Carousel(_view, 1);
		Map_ch_m[] _maps = _view.mc_choose_map.ml_Map_ch_m_maps.ToArray();
		// Pictures sit 1.7 world units apart (408 pixels at 240 a unit), and the centred one is
		// scaled to 1.2.
		Assert.Equal(1.7f, _maps[1].transform.position.x - _maps[0].transform.position.x, 3);
		Assert.Equal(1.2f, _maps[0].transform.localScale.x, 3);

		// a tap beside the centred picture opens nothing
		Scene.Tap(700, 240);
		// x 700 is 300 pixels, 1.25 units, right of centre: beside the centred picture, so the
		// scene stays 2 and the row does not move.
		Scene.Wait(1);
		Assert.Equal(2, _view.m_scene);
		Assert.Equal(0, _maps[0].transform.position.x, 3);

		// flick left: the next picture, grown
		Scene.Drag(600, 240, 300, 240);
		// A 300-pixel flick to the left moves the row one slot, so picture 1 is centred and grown
		// while picture 0 shrinks back to 1.
		Scene.Wait(1);
		Assert.Equal(0, _maps[1].transform.position.x, 3);
		Assert.Equal(1.2f, _maps[1].transform.localScale.x, 3);
		Assert.Equal(1, _maps[0].transform.localScale.x, 3);

		// a tap off the pictures leaves the row where the flick left it
		Scene.Tap(400, 440);
		Scene.Wait(1);
		Assert.Equal(0, _maps[1].transform.position.x, 3);

		// past the first picture the row follows at less than finger speed, then springs back
		Scene.Drag(200, 240, 760, 240);
		// The row starts at -1.7 and the finger moves 560 pixels, 2.33 units. Keeping pace would
		// end at 0.63, so the upper bound shows that it lags, and the lower bound of 0.01 shows
		// that it went past the first picture.
		Assert.InRange(_view.mc_choose_map.obj_scroll.position.x, 0.01f, 560 / 240f - 1.7f - 0.01f);
		Scene.Wait(1);
		Assert.Equal(0, _view.mc_choose_map.obj_scroll.position.x, 3);

		// A tap on the centred picture opens its board: scene 3 with map 0.
		Scene.Tap(400, 240);
		Scene.Wait(1);
		Assert.Equal(3, _view.m_scene);
		Assert.Equal(0, _view.mc_db.m_map);
	}

	[Fact]
	public void CarouselSnapsToTheNearestOnASlowReleaseAndStaysOnTheLastOnAFlick() {
		View _view = Play.Launch("NumSeconds=" + Play.Today(), "NumOpenMaps=2");
		Play.Carousel(_view, 0);
		Transform _scroll = _view.mc_choose_map.obj_scroll;
		// A 5-pixel drag is a slow release, and the row snaps back to the nearest slot at 0.
		Scene.Drag(400, 440, 395, 440);
		Scene.Wait(1);
		Assert.Equal(0, _scroll.position.x, 3);
		Scene.Drag(600, 240, 300, 240);
		Scene.Wait(1);
		Assert.Equal(-1.7f, _scroll.position.x, 3);
		// Only two pictures are open, so another flick left stays on the last one at -1.7.
		Scene.Drag(500, 240, 300, 240);
		Scene.Wait(1);
		Assert.Equal(-1.7f, _scroll.position.x, 3);
		Scene.Drag(300, 240, 600, 240);
		Scene.Wait(1);
		Assert.Equal(0, _scroll.position.x, 3);
	}

	[Fact]
	public void CarouselStaysUnderTheFingerBackFromAnEndAndOnAPressThatHitsNothing() {
		View _view = Play.Launch();
		Play.Carousel(_view, 0);
		Transform _scroll = _view.mc_choose_map.obj_scroll;
		// past the first picture, then back: within bounds the row keeps pace with the finger again
		Play.Finger(400, 520, 160, 150);
		// -250/240 is the whole move from x 400 to x 150, so the overshoot to 520 leaves no lag
		// once the finger is back within bounds.
		Assert.Equal(-250 / 240f, _scroll.position.x, 3);
		Scene.Wait(1);
		Assert.Equal(-1.7f, _scroll.position.x, 3);

		// with no collider under the press, the row still moves from where it is
		Physics.Raycast(Camera.main.ScreenPointToRay(new Vector3(700, 440, 0)), out RaycastHit _background, 10);
		// The background collider under the press is disabled, so the next press hits nothing.
		_background.collider.enabled = false;
		Play.Finger(700, 460);
		// The press from x 700 to 460 moves 240 pixels, one unit, taking the row from -1.7 to
		// -2.7.
		Assert.Equal(-2.7f, _scroll.position.x, 3);
	}

	[Fact]
	public void LockCardShowsTomorrowInTheNextSlotWhilePicturesRemainLocked() {
		View _view = Play.Launch();
		Play.Carousel(_view, 0);
		ChooseMap _choose = _view.mc_choose_map;
		// Ten open pictures fill slots 0 to 15.3, so the lock card takes the next slot, at 10 ×
		// 1.7 = 17.
		Assert.Equal(17, _choose.m_lock_item.position.x, 3);
		// The digits are read from each sprite name after its sixth character, days then month
		// then years, and must spell tomorrow as ddMMyy.
		string _digits = string.Concat(_choose.ml_days.Concat(_choose.ml_month).Concat(_choose.ml_years).Select(r => r.sprite.name.Substring(6)));
		Assert.Equal(DateTime.Now.AddDays(1).ToString("ddMMyy"), _digits);
	}

	[Fact]
	public void TheCentredPictureOpensItsBoardAtTheChosenSize() {
		View _view = Play.Launch();
		A_Game _game = Play.OpenBoard(_view, 2);
		Assert.Equal(3, _view.m_scene);
		// Level 2 gives a 4×4 board of sixteen tiles, each showing its slice of the picture, with
		// the whole picture as the help image.
		Assert.Equal(16, Play.Seen("tile_4_4(Clone)").Count);
		Assert.Equal("map_0_4x4_5", _game.ml_game_item[5].m_sprren.sprite.name);
		Assert.Equal("map_0", _game.sprren_help.sprite.name);
		Assert.Equal(1, Play.Logged("sound paper_deal"));
	}

	[Fact]
	public void TilesAreDealtTurnedAndTheSolvedBoardWins() {
		View _view = Play.Launch();
		Play.Carousel(_view, 0);
		Scene.Tap(400, 240);
		Scene.Wait(0.9f);
		A_Game _game = _view.ml_game_objects[0].GetComponent<A_Game>();
		// 0.9 seconds after the tap, tile 0 is already turning while tile 3 has not started and is
		// still at 0 degrees.
		Assert.True(_game.ml_game_item[0].m_isCouratineGo);
		Assert.False(_game.ml_game_item[3].m_isCouratineGo);
		Assert.Equal(0, _game.ml_game_item[3].m_currentRotation);
		Scene.Wait(4);
		Assert.All(_game.ml_game_item, t => Assert.Contains(Play.TurnsLeft(t), new[] { 1, 2 }));

		Game_Item _tile = _game.ml_game_item[0];
		int _corner = _tile.m_rotationCorner;
		Play.Tap(_tile);
		Scene.Wait(1.5f);
		Assert.Equal(1, Play.Logged("sound choose_map"));
		// One tap turns the tile by -90 degrees. C# % keeps the sign, so a corner of 0 is expected
		// to become -90, not 270.
		Assert.Equal((_corner - 90) % 360, _tile.m_rotationCorner);

		Scene.Wait(0.5f);
		Play.Solve(_game);
		// Solving brings a win sound, nine birds and a spark on every tile. After 3 seconds the
		// next button stands at y -0.55 and the sparks are gone.
		Scene.Wait(0.6f);
		Assert.Equal(1, Play.Logged("sound paper_win"));
		Assert.Equal(9, Play.Seen("bird(Clone)").Count);
		Assert.All(_game.ml_game_item, t => Assert.StartsWith("spark_", t.m_spark.sprite.name));
		Scene.Wait(3);
		Assert.Equal(-0.55f, _game.obj_next.transform.localPosition.y, 3);
		Assert.All(_game.ml_game_item, t => Assert.Null(t.m_spark.sprite));
	}

	[Fact]
	public void ATappedBirdGivesApplauseAndClimbsFaster() {
		View _view = Play.Launch();
		A_Game _game = Play.OpenBoard(_view, 0);
		Play.Win(_game);
		Bird _bird = UnityEngine.Object.FindObjectOfType(typeof(Bird)) as Bird;
		float _y = _bird.transform.position.y;
		Scene.Wait(0.5f);
		float _slow = _bird.transform.position.y - _y;
		Play.Tap(_bird);
		Assert.Equal(1, Play.Logged("sound applause"));
		_y = _bird.transform.position.y;
		Scene.Wait(0.5f);
		// Over the same half second, the tapped bird must climb more than ten times as far as
		// before the tap.
		Assert.True(_bird.transform.position.y - _y > 10 * _slow);
	}

	[Fact]
	public void NextOpensTheNextPictureAndAfterTheLastTheFirst() {
		View _view = Play.Launch("NumSeconds=" + Play.Today(), "NumOpenMaps=2");
		A_Game _game = Play.OpenBoard(_view, 1);
		foreach (int _map in new[] { 1, 0 }) {
			Play.Win(_game);
			// From map 1 of the two open pictures, next goes to map 0, the first.
			Play.Tap(_game.trans_next);
			Scene.Wait(1);
			Assert.Equal(2, _view.m_scene);
			Assert.Empty(Play.Seen("bird(Clone)"));
			// Next first shows the carousel (scene 2) with the birds gone, then opens the board
			// about 2.5 seconds later.
			Scene.Wait(2.5f);
			Assert.Equal(3, _view.m_scene);
			Assert.Equal(_map, _view.mc_db.m_map);
			// The row is moved so that the new picture is centred: -1.7 times its index.
			Assert.Equal(-1.7f * _map, _view.mc_choose_map.obj_scroll.position.x, 3);
			Scene.Wait(4);
			Assert.Equal("map_" + _map, _game.sprren_help.sprite.name);
			Assert.Equal("map_" + _map + "_3x3_0", _game.ml_game_item[0].m_sprren.sprite.name);
		}
	}

	[Fact]
	public void BackStepsOutScreenByScreenAndQuitsFromTheMenu() {
		View _view = Play.Launch();
		A_Game _game = Play.OpenBoard(_view, 0);
		Play.Win(_game);
		// Each Back leaves the board, the carousel and the level choice in turn, back to the menu,
		// and removes the birds each time.
		int[] _scenes = { 2, 1, 0 };
		foreach (int _scene in _scenes) {
			Scene.Back();
			Assert.Equal(_scene, _view.m_scene);
			Assert.Empty(Play.Seen("bird(Clone)"));
		}
		Assert.False(Player.s_quit);
		// Back from the menu ends the session, stops the music and quits, with quit as the last
		// log line.
		Scene.Back();
		Assert.Equal(1, Play.Logged("java com.ralvoro.analytics.Analytics.trackSession(False)"));
		Assert.Equal(1, Play.Logged("music stop background"));
		Assert.Equal("quit", Player.s_log.Last());
		Assert.True(Player.s_quit);
	}

	[Fact]
	public void EveryEighthScreenChangeShowsTheInterstitialAndHoldsBack() {
		View _view = Play.Launch();
		MainMenu_Item _play = _view.mc_main_menu.ml_main_items[0];
		// Three trips to the level choice and back bring no overlay; the next tap does.
		for (int i = 0; i < 3; i++) {
			Play.Press(_play);
			Scene.Back();
		}
		Assert.Empty(Play.Seen("ad_overlay"));
		Play.Tap(_play);
		Scene.Wait(0.6f);
		Assert.Single(Play.Seen("ad_overlay"));
		// While the overlay is up, Back is held and the scene stays 1. The ad shows after another
		// second, and the overlay is gone 2 seconds later, when Back works again.
		Scene.Back();
		Assert.Equal(1, _view.m_scene);
		Assert.Equal(0, Play.Logged("java com.ralvoro.admob.AdmobInter.show()"));
		Scene.Wait(1);
		Assert.Equal(1, Play.Logged("java com.ralvoro.admob.AdmobInter.show()"));
		Scene.Wait(2);
		Assert.Empty(Play.Seen("ad_overlay"));
		Scene.Back();
		Assert.Equal(0, _view.m_scene);
	}

	[Fact]
	public void ProgressIsSavedAtEveryScreenChange() {
		View _view = Play.Launch("NumSeconds=" + (Play.Today() - 1), "NumOpenMaps=10");
		// The last save was a day ago, so launch opens an eleventh picture and saves at once.
		Assert.Contains("NumOpenMaps=11", File.ReadAllLines(PlayerPrefs.c_file));
		Play.Carousel(_view, 0);
		Assert.Equal(11, Play.Seen("map(Clone)").Count);
		// Relaunching from the saved file on the same day keeps 11 and stores today.
		Play.Launch(File.ReadAllLines(PlayerPrefs.c_file));
		Assert.Equal(new[] { "NumSeconds=" + Play.Today(), "NumOpenMaps=11" }, File.ReadAllLines(PlayerPrefs.c_file).Where(l => l.StartsWith("Num")));
	}

	[Theory]
	[InlineData(0, 12, 12)]
	[InlineData(3, 12, 13)]
	[InlineData(1, 19, 19)]
	public void ALaterDayOpensOneMorePictureUpToAll(int _daysAgo, int _open, int _expected) {
		// Same day: 12 stays 12. Three days later: 12 becomes 13, only one more. A day later at
		// 19: nothing more opens.
		View _view = Play.Launch("NumSeconds=" + (Play.Today() - _daysAgo), "NumOpenMaps=" + _open);
		Assert.Equal(_expected, _view.mc_db.m_open_maps);
		// The service is started, and the lock card shown, only while fewer than Scene.c_pictures
		// pictures are open.
		Assert.Equal(_expected < Scene.c_pictures ? 1 : 0, Play.Logged("java com.ralvoro.unipuzzle.StartService.startServ(UnityPlayerActivity)"));
		Play.Carousel(_view, 0);
		Assert.Equal(_expected < Scene.c_pictures ? 1 : 0, Play.Seen("lock").Count);
	}

	[Fact]
	public void AutobordersArePinnedToTheScreenEdges() {
		Play.Launch();
		// Half the screen width is 400 pixels, 1.67 units at 240 a unit, so the borders sit on the
		// screen edges.
		Assert.StartsWith("border_Left (-1.67, 0.85)", Play.Seen("border_Left").Single());
		Assert.StartsWith("border_Right (1.67, 0.85)", Play.Seen("border_Right").Single());
	}
}
