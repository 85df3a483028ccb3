/*
 * Rule tests drive the game through the stub engine, one xUnit class per area: saved values, ad
 * rotation, the online leaderboard, track recycling, object placement, the fuel bar, score digits,
 * panel buttons and the restart and pause flags. Every class derives from GameTest, advances time
 * with Wait or Engine.Step, then reads state through the game's singletons, FindObjectsOfType or
 * private fields fetched by reflection with Field. Tests that reach the leaderboard open a local
 * Board whose recorded URLs and reply stand for the server; creating a Board also points the proxy
 * at it, so its using block must wrap every request the test checks. The captured log is read back
 * to see which ad or error lines a call wrote.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SaveDataRules : GameTest {
	[Fact]
	public void Saves_ClampNegativesToZeroAndNegativeLevelsToOne() {
		// Each case pairs a save with its load and the value a negative save must read back as: 1
		// for the two level entries, 0 for the rest; loads are widened to float so the int and
		// float getters fit one table.
		var cases = new (Action<int> save, Func<float> load, float low)[] {
			(v => GlobalSaveData.SaveGameLevel(v), () => GlobalSaveData.LoadGameLevel(), 1f),
			(v => GlobalSaveData.SaveGameBestLevel(v), () => GlobalSaveData.LoadGameBestLevel(), 1f),
			(v => GlobalSaveData.SaveGameScore(v), () => GlobalSaveData.LoadGameScore(), 0f),
			(v => GlobalSaveData.SaveGameBestScore(v), () => GlobalSaveData.LoadGameBestScore(), 0f),
			(v => GlobalSaveData.SaveGameCurrency(v), () => GlobalSaveData.LoadGameCurrency(), 0f),
			(v => GlobalSaveData.SaveGameBestCurrency(v), () => GlobalSaveData.LoadGameBestCurrency(), 0f),
			(v => GlobalSaveData.SavePlayerHealth(v), () => GlobalSaveData.LoadPlayerHealth(), 0f),
			(v => GlobalSaveData.SavePlayerXP(v), () => GlobalSaveData.LoadPlayerXP(), 0f),
			(v => GlobalSaveData.SavePlayerBestXP(v), () => GlobalSaveData.LoadPlayerBestXP(), 0f),
			(v => GlobalSaveData.SaveAdSkipCounter(v), () => GlobalSaveData.LoadAdSkipCounter(), 0f),
			(v => GlobalSaveData.SaveSoundVolume(v), () => GlobalSaveData.LoadSoundVolume(), 0f),
			(v => GlobalSaveData.SaveMusicVolume(v), () => GlobalSaveData.LoadMusicVolume(), 0f),
		};
		// Every entry goes through -3, 0 and 7: -3 must read back as its low, 0 must stay 0 even
		// for levels, so the floor of 1 applies only to negatives, and 7 shows positive values
		// pass unchanged.
		foreach (var (save, load, low) in cases) {
			save(-3);
			Assert.Equal(low, load());
			save(0);
			Assert.Equal(0f, load());
			save(7);
			Assert.Equal(7f, load());
		}
	}

	[Fact]
	public void FirstOpen_SetsDefaultsOnceAndLaterStartsKeepChanges() {
		// Before any frame runs the new prefs file is empty, so the level reads 0; the defaults
		// appear only after the Loading scene has had 0.2 s of frames.
		Assert.Equal(0, GlobalSaveData.LoadGameLevel());
		Wait(0.2f);
		Assert.True(PlayerPrefsX.GetBool("setInitialState"));
		Assert.Equal(1, GlobalSaveData.LoadGameLevel());
		Assert.Equal(100, GlobalSaveData.LoadPlayerHealth());
		Assert.Equal(3, GlobalSaveData.LoadAdSkipCounter());
		Assert.Equal(0.9f, GlobalSaveData.LoadSoundVolume());
		Assert.True(GlobalSaveData.LoadAdToggle());
		Assert.True(GlobalSaveData.LoadTouchControls());
		GlobalSaveData.SaveGameLevel(5);
		GlobalSaveData.SavePlayerHealth(40);
		GlobalSaveData.SaveAdSkipCounter(1);
		GlobalSaveData.SaveSoundVolume(0.2f);
		GlobalSaveData.SaveAdToggle(false);

		// Restart keeps the same prefs file, so the values saved above must survive this second
		// start's 0.2 s, showing the defaults are not written again.
		Restart();
		Wait(0.2f);
		Assert.Equal(5, GlobalSaveData.LoadGameLevel());
		Assert.Equal(40, GlobalSaveData.LoadPlayerHealth());
		Assert.Equal(1, GlobalSaveData.LoadAdSkipCounter());
		Assert.Equal(0.2f, GlobalSaveData.LoadSoundVolume());
		Assert.False(GlobalSaveData.LoadAdToggle());
	}
}

public class AdManagerRules : GameTest {
	// The ad lines logged by that many interstitial calls.
	string Shown(AdManager ads, int calls) {
		// Only the log written after this point is returned, so earlier lines don't count; an
		// empty string means no ad line was written.
		int from = log.ToString().Length;
		for (int i = 0; i < calls; i++) ads.DisplayInterstitial();
		return log.ToString().Substring(from).Trim();
	}

	[Fact]
	public void SkipCount_ShowsEveryNthCallByShowAdSkipValue() {
		// Each pair gives the skip setting and how many calls it takes to show one ad: SkipOne
		// shows on its first call like NoSkip, SkipTwo on the second, SkipThree on the third.
		var cases = new[] { (AdManager.ShowAdSkip.NoSkip, 1), (AdManager.ShowAdSkip.SkipOne, 1), (AdManager.ShowAdSkip.SkipTwo, 2), (AdManager.ShowAdSkip.SkipThree, 3) };
		foreach (var (skip, every) in cases) {
			Assert.Empty(Engine.errors);
			Restart();
			// One step is enough for Find to see the AdManager, so the skip value is set before
			// the remaining 0.2 s run.
			Engine.Step(Frame);
			AdManager ads = Find<AdManager>();
			ads.adSkip = skip;
			Wait(0.2f);
			// Both networks are checked with one RequestInterstitial each, so the count must start
			// over after a shown ad: every - 1 calls are silent again before the second network
			// shows.
			foreach (string network in new[] { "AdMob", "Chartboost" }) {
				ads.RequestInterstitial();
				Assert.Equal("", Shown(ads, every - 1));
				Assert.Equal(network + ": interstitial shown", Shown(ads, 1));
			}
		}
	}

	[Fact]
	public void Interstitials_RotateNetworksSkipUnreadyTurnAndWrap() {
		Wait(0.2f);
		AdManager ads = Find<AdManager>();
		ads.RequestInterstitial();
		// Each group of three calls writes exactly one line, and the turn moves AdMob, Chartboost,
		// Unity Ads; Unity Ads still shows a video after the single request made above.
		Assert.Equal("AdMob: interstitial shown", Shown(ads, 3));
		Assert.Equal("Chartboost: interstitial shown", Shown(ads, 3));
		Assert.Equal("Unity Ads: video shown", Shown(ads, 3));
		// AdMob's ad is used up, Chartboost's is ready: AdMob's turn passes with nothing shown.
		Find<ChartboostAdsManager>().RequestInterstitialAd();
		Assert.Equal("", Shown(ads, 3));
		// Only the following group reaches Chartboost, whose ad was requested again after the
		// first round used it.
		Assert.Equal("Chartboost: interstitial shown", Shown(ads, 3));
	}

	[Fact]
	public void NoAdsFlag_StopsBannerAndInterstitials() {
		Wait(0.2f);
		// The no-ads flag is saved before StartRun so the Game scene begins with it set; later
		// requests, even one made straight to AdMob, leave nothing to show in nine calls.
		GlobalSaveData.SaveIAPNoAds(true);
		StartRun();
		AdManager ads = Find<AdManager>();
		ads.DisplayBanner();
		ads.RequestInterstitial();
		// The whole log is searched, so no banner line may appear at any point of the run, not
		// only after DisplayBanner.
		Assert.DoesNotContain("banner", log.ToString());
		Assert.False(Find<AdMobAdsManager>().IsInterstitialReady());
		Assert.False(Find<ChartboostAdsManager>().IsInterstitialReady());
		Find<AdMobAdsManager>().RequestInterstitialAd();
		Assert.Equal("", Shown(ads, 9));
	}
}

public class LeaderboardRules : GameTest {
	[Fact]
	public void Upload_CleansNameAddsNumericPrefixAndEscapes() {
		// The Board answers every request; a proxied request names the full URL, so the recorded
		// RawUrl includes the host the game asked for.
		using (Board board = new Board("")) {
			Wait(0.2f);
			LeaderboardManager.I.AddNewHighscore(" A n_n&a\t", 42);
			// Trace: " A n_n&a\t" loses its spaces, underscore and tab to give "Ann&a", the "&"
			// escapes to %26, a run of digits and an underscore go in front, and the score 42 ends
			// the path.
			Assert.Matches(@"^http://dreamlo\.com/lb/YOUR_DREAMLO_PRIVATE_CODE/add/\d+_Ann%26a/42$", board.urls.Last());
		}
	}

	[Fact]
	public void Download_ParsesBoardAndBestScoreRules() {
		Wait(0.2f);
		LeaderboardManager board = LeaderboardManager.I;
		// Before any board is downloaded the best score is 0 and no score, even 1000, counts as a
		// best score.
		Assert.Equal(0, board.GetBestScore());
		Assert.False(board.IsBestScore(1000));
		// A board whose only entry scores 0 still leaves the best score at 0, and 5 is not a best
		// score.
		using (Board server = new Board("12_Zed|0\n")) {
			board.DownloadHighscores();
			Wait(0.1f);
			Assert.Equal(0, board.GetBestScore());
			Assert.False(board.IsBestScore(5));

			// Trace: each line splits on "|" and the digits and underscore before the name are
			// dropped, so 123_Ann gives Ann, and the extra fields on Bob's line are ignored. Six
			// entries come back, yet 51 counts as a best score while 50 and 11 don't, so the
			// comparison uses the fifth score, 50, not the last, 10.
			server.reply = "123_Ann|90\n7_Bob|80|0|x|1/1/2020 1:00:00 PM|1\n3_C|70\n4_D|60\n5_E|50\n6_F|10\n";
			board.DownloadHighscores();
			Wait(0.1f);
			// Downloads use the public code's pipe URL, while uploads use the private code.
			Assert.Equal("http://dreamlo.com/lb/YOUR_DREAMLO_PUBLIC_CODE/pipe/", server.urls.Last());
			Assert.Equal("Ann", board.GetLeaderboardNames(0));
			Assert.Equal("Bob", board.GetLeaderboardNames(1));
			Assert.Equal("80", board.GetLeaderboardScores(1));
			Assert.Equal(90, board.GetBestScore());
			Assert.True(board.IsBestScore(51));
			Assert.False(board.IsBestScore(50));
			Assert.False(board.IsBestScore(11));
		}
	}

	[Fact]
	public void Download_UnreachableRetriesThreeTimesThenLogsOnce() {
		// No Board is open, so the proxy set by GameTest refuses every request; one second of
		// frames covers all the tries, after which refreshIntervals has reached 3.
		Wait(1f);
		Assert.Equal(3, Field<int>(LeaderboardManager.I, "refreshIntervals"));
		// Exactly one line must start with the error prefix and carry text after it: "Error
		// Downloading: " is 19 characters, so the length check needs the exception message to be
		// there.
		Assert.Single(log.ToString().Split('\n'), line => line.StartsWith("Error Downloading: ") && line.Trim().Length > 19);
	}

	[Fact]
	public void Submit_OnlyAnExactlyEmptyNameBecomesDefault() {
		using (Board board = new Board("")) {
			StartRun();
			// The score is read before submitting so both upload URLs can be matched against it.
			int score = P_HUDGame.I.GetGameScore();
			HighScore.I.input.text = "";
			HighScore.I.OnSubmit();
			Assert.Matches(@"/add/\d+_Default/" + score + "$", board.urls.Last());
			// Three spaces are not treated as empty: they are stripped from the name, but the name
			// stays blank instead of becoming Default, so nothing stands between the underscore
			// and the slash.
			HighScore.I.input.text = "   ";
			HighScore.I.OnSubmit();
			Assert.Matches(@"/add/\d+_/" + score + "$", board.urls.Last());
			Wait(0.3f);
		}
	}
}

public class TrackRules : GameTest {
	/// <summary>
	/// Only active objects are counted, as GetComponentsInChildren skips inactive ones.
	/// </summary>
	static int Held(GameObject piece) {
		return piece.GetComponentsInChildren<Enemy>().Length + piece.GetComponentsInChildren<Victim>().Length;
	}

	[Fact]
	public void Checkpoints_ChainNextPieceRecycleBehindAndSpeedUpEachPass() {
		StartRun();
		P_HUDGame.I.gameStart = false; // the car and the fuel stand still: the test moves the car
		Physics2D.IgnoreLayerCollision(8, 9); // as godMode does: traffic on the pieces cannot end the run
		GameObject[] pieces = TrackManager.I.trackPrefabs;
		Transform car = GameObject.FindGameObjectWithTag("Player").transform;
		AudioSource engine = GameObject.Find("Audio_CarEngineIdle").GetComponent<AudioSource>();
		Assert.Equal(20.4375f, pieces[0].transform.position.y);
		for (int i = 1; i <= 6; i++) {
			// Worked pass: i = 1 puts the car at piece 0's y, 20.4375, so piece 1 must move up to
			// 40.875; at i = 3 the loop wraps and piece 0 must move to piece 2's y plus 20.4375.
			float y = pieces[(i - 1) % 3].transform.position.y;
			car.position = new Vector3(0.64f, y);
			Engine.Step(Frame);
			Assert.Equal(y + 20.4375f, pieces[i % 3].transform.position.y);
			// The piece the car is on and the one ahead each hold four objects while the one
			// behind is emptied, eight in use in all.
			Assert.Equal(4, Held(pieces[(i - 1) % 3]));
			Assert.Equal(4, Held(pieces[i % 3]));
			Assert.Equal(0, Held(pieces[(i + 1) % 3]));
			Assert.Equal(8, ObjectManager.I.enemies.Count(e => e.GetComponent<Enemy>().isUsed) + ObjectManager.I.victims.Count(v => v.GetComponent<Victim>().isUsed));
			// Integer division raises the speed every third pass: i = 1 and 2 give 6, i = 3 to 5
			// give 6.5, i = 6 gives 7; the engine pitch goes 1, 1.1, 1.2, compared to four places.
			Assert.Equal(6f + 0.5f * (i / 3), car.GetComponent<Player_Car>().maxSpeed);
			Assert.Equal(1f + 0.1f * (i / 3), engine.pitch, 4);
		}
	}
}

public class PlacementRules : GameTest {
	[Fact]
	public void Pieces_GetFourRowsInLanesAndAVictimOnlyAfterAGapAndOnARollOver50() {
		StartRun();
		P_HUDGame.I.gameStart = false;
		ObjectManager objects = ObjectManager.I;
		Transform piece = TrackManager.I.trackPrefabs[TrackManager.I.trackIndex].transform;
		// The current piece is emptied first, so each PlaceObjects call below starts from eight
		// free enemies.
		objects.RecycleObjects(TrackManager.I.trackIndex);
		var rolls = new HashSet<int>();
		// Seeds are tried until rolls of exactly 50 and 51 and one below 50 have been seen, or
		// 3000 seeds are spent; the last assert requires 50 to have turned up.
		for (int seed = 0; seed < 3000 && !(rolls.Contains(50) && rolls.Contains(51) && rolls.Min() < 50); seed++) {
			// Replays the seed's draws to learn the piece's roll: four enemy picks from 8 free, then the roll.
			UnityEngine.Random.InitState(seed);
			// The replay holds only while placement draws in this same order; Range(0, 101)
			// excludes 101, so the roll runs from 0 to 100.
			for (int free = 8; free > 4; free--) UnityEngine.Random.Range(0, free);
			int roll = UnityEngine.Random.Range(0, 101);
			rolls.Add(roll);
			// Each seed is placed twice with the same draws: counter 0 never gives a victim and
			// rises to 1; counter 1 gives a victim only for a roll above 50, which resets it to 0,
			// else it rises to 2.
			foreach (int counter in new[] { 0, 1 }) {
				objects.victimCounter = counter;
				UnityEngine.Random.InitState(seed);
				objects.PlaceObjects(TrackManager.I.trackIndex);
				bool victim = roll > 50 && counter == 1;
				Assert.Equal(victim ? 1 : 0, piece.GetComponentsInChildren<Victim>().Length);
				Assert.Equal(victim ? 0 : counter + 1, objects.victimCounter);
				Vector3[] spots = piece.GetComponentsInChildren<Enemy>().Select(e => e.transform.localPosition)
					.Concat(piece.GetComponentsInChildren<Victim>().Select(v => v.transform.localPosition)).ToArray();
				// The sorted y values must equal objectVPositions exactly, one object per row, and
				// every x must be one of the lane positions.
				Assert.Equal(objects.objectVPositions, spots.Select(p => p.y).OrderBy(y => y));
				Assert.All(spots, p => Assert.Contains(p.x, objects.objectHPositions));
				// Recycling between runs empties the piece so the next placement again starts from
				// eight free enemies.
				objects.RecycleObjects(TrackManager.I.trackIndex);
			}
		}
		Assert.Contains(50, rolls);
	}
}

public class FuelRules : GameTest {
	static Slider Bar() {
		// The fuel bar is the Slider held in SliderColorChange's private healthBar field.
		return Field<Slider>(Find<SliderColorChange>(), "healthBar");
	}

	static int Count(string name) {
		return Engine.Live().Count(g => g.name == name);
	}

	[Fact]
	public void Bar_RecoloursByThresholdsKeepsColourAtThemAndWarnsOnceWhenLow() {
		StartRun();
		P_HUDGame.I.gameStart = false;
		SliderColorChange fuel = Find<SliderColorChange>();
		Color[] colours = Field<Color[]>(fuel, "sliderColors");
		AnimationState heart = Field<Animation>(fuel, "animHeart")["UITweenImage"];
		GameObject warning = Field<GameObject>(fuel, "lowFuelText");
		// value set, colour index, heart speed: exactly 0.6 or 0.3 keeps what came before
		var steps = new[] { (0.7f, 0, 1f), (0.6f, 0, 1f), (0.5f, 1, 1.5f), (0.6f, 1, 1.5f), (0.3f, 1, 1.5f), (0.2f, 2, 2f), (0.3f, 2, 2f), (0.1f, 2, 2f) };
		// Trace: 0.7 and 0.6 keep colour 0 at speed 1; 0.5 gives colour 1 at 1.5; going back to
		// 0.6 keeps colour 1, as does 0.3; 0.2 gives colour 2 at speed 2, which 0.3 and 0.1 keep.
		foreach (var (value, colour, speed) in steps) {
			Bar().value = value;
			Assert.Equal(colours[colour], Field<Image>(fuel, "fillImage").color);
			Assert.Equal(speed, heart.speed);
		}
		// The warning is on and the first low-fuel sound has played once; 0.6 s later the third
		// sound has played and the text is off, and after 0.5 s more it is back on.
		Assert.True(warning.activeSelf);
		Assert.Equal(1, Count("Audio_LowFuel_1"));
		Wait(0.6f);
		Assert.Equal(1, Count("Audio_LowFuel_3"));
		Assert.False(warning.activeSelf);
		Wait(0.5f);
		Assert.True(warning.activeSelf);
		// Raising the fuel to 0.5 stops the blinking: once the current cycle ends the text stays
		// off.
		Bar().value = 0.5f;
		Wait(0.6f);
		Assert.False(warning.activeSelf);
		Wait(0.5f);
		Assert.False(warning.activeSelf);
	}

	[Fact]
	public void EmptyTank_EndsRunShowsNoFuelAndSavesScore() {
		StartRun();
		Wait(1f);
		// 999 is saved first so the later asserts show the end of the run overwrote it with the
		// run's own score, which lies between 1 and 998 after one second.
		GlobalSaveData.SaveGameScore(999);
		// A small positive value is set rather than 0; the bar must reach 0 within the next 0.2 s,
		// ending the run.
		Bar().value = 0.001f;
		Wait(0.2f);
		Assert.True(P_HUDGame.I.gameOver);
		Assert.True(Field<GameObject>(P_HUDGame.I, "noFuelText").activeSelf);
		Assert.InRange(P_HUDGame.I.GetGameScore(), 1, 998);
		Assert.Equal(P_HUDGame.I.GetGameScore(), GlobalSaveData.LoadGameScore());
		Assert.Equal(GlobalSaveData.LoadGameScore().ToString(), P_HUDGameOver.I.scoreDigits.text);
		Assert.Equal(0f, Bar().value);
		Assert.Equal(1, Count("Audio_EngineStall"));
	}

	[Fact]
	public void Victim_RefillsUpToFullAndIsPickedUpOnce() {
		StartRun();
		P_HUDGame.I.gameStart = false;
		Vector3 car = GameObject.FindGameObjectWithTag("Player").transform.position;
		Transform victim = ObjectManager.I.victims[0].transform;
		// Starting at 0.8 shows the refill stops at a full bar.
		Bar().value = 0.8f;
		victim.position = car;
		Wait(2f);
		Assert.Equal(1f, Bar().value);
		// An uncapped target (1.1) is never reached, leaving the drain paused for good.
		Assert.False(Find<SliderColorChange>().pauseGasDecrease);

		Bar().value = 0.5f;
		// Moving the victim away for one frame and back shows a used victim gives no second
		// refill: the bar stays at 0.5.
		victim.position = new Vector3(-20f, 0f);
		Engine.Step(Frame);
		victim.position = car;
		Wait(2f);
		Assert.Equal(0.5f, Bar().value);
	}
}

public class DigitsRules : GameTest {
	[Fact]
	public void Digits_GetCommasForFourToSevenDigitsOnly() {
		StartRun();
		Text best = Field<Text>(P_HUDGame.I, "uiBestDistance");
		// Three digits stay as they are, four to seven get a comma every three from the right,
		// text already holding a comma is left alone, and eight digits are shown with none.
		var cases = new[] { ("999", "999"), ("1234", "1,234"), ("12345", "12,345"), ("123456", "123,456"), ("1234567", "1,234,567"), ("1,234", "1,234"), ("12345678", "12345678") };
		foreach (var (text, shown) in cases) {
			best.text = text;
			// One frame lets the HUD reformat whatever text it finds in the field.
			Engine.Step(Frame);
			Assert.Equal(shown, best.text);
		}
	}
}

public class PanelRules : GameTest {
	/// <summary>
	/// Presses each button and checks it had no effect: no button sound object at once, and after
	/// 0.5 s the same UIManager, no quit and no line mentioning Play Games.
	/// </summary>
	void Ignored(params Action[] buttons) {
		UIManager ui = UIManager.I;
		foreach (Action button in buttons) {
			button();
			Assert.Null(GameObject.Find("Audio_Button"));
		}
		Wait(0.5f);
		Assert.Same(ui, UIManager.I);
		Assert.False(Engine.quitting);
		Assert.DoesNotContain("Play Games", log.ToString());
	}

	[Fact]
	public void HiddenPanels_IgnoreTheirButtons() {
		Wait(0.2f);
		P_HUDMain main = P_HUDMain.I;
		// Alpha 0 hides the main panel; the info and scores buttons in the list are pressed while
		// those panels are hidden too.
		main.CG.alpha = 0f;
		Ignored(main.OnPressPlay, main.OnPressInfo, main.OnPressTutorial1, main.OnPressShop, main.OnPressScores,
			main.OnPressAchievements, main.OnPressCredits, main.OnApplicationExit, P_HUDInfo.I.OnCloseInfo,
			P_HUDMenuScores.I.OnCloseScores, () => P_HUDMenuScores.I.OnPressScores(0), P_HUDMenuScores.I.OnApplicationExit);
		Assert.Equal(0f, P_HUDInfo.I.CG.alpha);

		StartRun();
		// The three in-run panels are hidden and the game-over panel has not been shown, so none
		// of these buttons may change timeScale or show the scores panel.
		P_HUDGame.I.CG.alpha = P_HUDGameStart.I.CG.alpha = P_HUDPause.I.CG.alpha = 0f;
		P_HUDGameOver over = P_HUDGameOver.I;
		Ignored(P_HUDGame.I.OnClickLevelRestart, P_HUDGameStart.I.OnPressPause, P_HUDPause.I.OnClickMainMenu,
			() => P_HUDPause.I.OnClickScores(0), over.OnClickMainMenu, over.OnClickLevelRestart, over.OnClickLeaderboard, over.OnClickExit);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(0f, P_HUDMenuScores.I.CG.alpha);
	}

	[Fact]
	public void FadeOutAllContainers_HidesEveryPanel() {
		Wait(0.2f);
		CanvasGroup[] panels = UnityEngine.Object.FindObjectsOfType<CanvasGroup>();
		// At least one panel is visible after loading, so the call has something to hide; every
		// panel found beforehand must be at alpha 0 right after it, with no frame stepped.
		Assert.Contains(panels, panel => panel.alpha > 0f);
		UIManager.I.FadeOutAllContainers();
		Assert.All(panels, panel => Assert.Equal(0f, panel.alpha));
	}

	[Fact]
	public void ScoresPanel_ExitQuitsAfterTheButtonSound() {
		Wait(0.2f);
		// The scores panel is faded in so its exit button is not ignored; the quit waits for the
		// button sound, so it has not happened at once but has within 0.3 s.
		UIManager.I.FadeInContainer(P_HUDMenuScores.I.CG);
		P_HUDMenuScores.I.OnApplicationExit();
		Assert.False(Engine.quitting);
		Wait(0.3f);
		Assert.True(Engine.quitting);
	}
}

public class FlagRules : GameTest {
	[Fact]
	public void DidRestart_SetByGameOverRestartAndClearedByMenuPaths() {
		StartRun();
		// The restart must set didrestart and reload the scene, so the HUD found after 0.3 s is a
		// new object.
		P_HUDGame first = P_HUDGame.I;
		P_HUDGameOver.I.CG.alpha = 1f;
		P_HUDGameOver.I.OnClickLevelRestart();
		Wait(0.3f);
		Assert.True(PlayerPrefsX.GetBool("didrestart"));
		Assert.NotSame(first, P_HUDGame.I);

		var paths = new (string scene, Action click)[] {
			("Game", () => { P_HUDGameOver.I.CG.alpha = 1f; P_HUDGameOver.I.OnClickMainMenu(); }),
			("Menu", () => MenuManager.I.PlayGame(0f)),
			("Game", () => UIManager.I.OnClickMainMenu()),
			("Menu", () => UIManager.I.OnPressPlay()),
			// any quit: P_HUDGameOver.OnApplicationQuit clears it
			("Game", () => { UIManager.I.FadeInContainer(P_HUDMenuScores.I.CG); P_HUDMenuScores.I.OnApplicationExit(); }),
		};
		// The paths run in order, each leaving the scene the next expects: the game-over main menu
		// leads to Menu, PlayGame back to Game, and so on; the last one quits, which the final
		// assert checks.
		foreach (var (scene, click) in paths) {
			Assert.Equal(scene, Engine.sceneName);
			// The flag is set before each click, so every path must clear it on its own within 0.4
			// s.
			PlayerPrefsX.SetBool("didrestart", true);
			click();
			Wait(0.4f);
			Assert.False(PlayerPrefsX.GetBool("didrestart"));
		}
		Assert.True(Engine.quitting);
	}

	[Fact]
	public void GameStartPause_TogglesTimeScaleAndPausePanel() {
		StartRun();
		Transform pause = P_HUDPause.I.transform;
		// The first press pauses with timeScale 0, shows the pause panel and makes it the last
		// sibling; the second resumes and hides it.
		P_HUDGameStart.I.OnPressPause();
		Wait(0.3f);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(1f, P_HUDPause.I.CG.alpha);
		Assert.Same(pause, pause.parent.GetChild(pause.parent.childCount - 1));
		P_HUDGameStart.I.OnPressPause();
		Wait(0.3f);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(0f, P_HUDPause.I.CG.alpha);
		// A press from 0.5 pauses as well, so the toggle does not test for exactly 1.
		Time.timeScale = 0.5f;
		P_HUDGameStart.I.OnPressPause();
		Wait(0.3f);
		Assert.Equal(0f, Time.timeScale);
	}
}
