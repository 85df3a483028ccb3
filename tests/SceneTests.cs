using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static GlobalSaveData;

/// <summary>One test for each thing the game does past its start, through the host's scenes.</summary>
public class SceneTests : GameTest {
	[Fact]
	public void MenuPanels_OpenAndCloseAndExitQuits() {
		Wait(0.2f);
		// Alphas of the main, info, tutorial, credits and achievements panels in that order, so
		// each assertion below names the single panel that is visible.
		float[] Shown() => new[] { P_HUDMain.I.CG.alpha, P_HUDInfo.I.CG.alpha, P_HUDTutorial1.I.CG.alpha, P_HUDCredits.I.CG.alpha, P_HUDAchievements.I.CG.alpha };
		P_HUDMain.I.OnPressInfo();
		Wait(0.3f);
		Assert.Equal(new[] { 0f, 1f, 0f, 0f, 0f }, Shown());
		// Opening info turns the shared background on, and closing it turns the background off
		// again.
		Assert.True(UIManager.I.GetBackgroundActive());
		P_HUDInfo.I.OnCloseInfo();
		Wait(0.3f);
		Assert.Equal(new[] { 1f, 0f, 0f, 0f, 0f }, Shown());
		Assert.False(UIManager.I.GetBackgroundActive());
		P_HUDMain.I.OnPressTutorial1();
		Wait(0.3f);
		Assert.Equal(new[] { 0f, 0f, 1f, 0f, 0f }, Shown());
		P_HUDTutorial1.I.OnClose();
		// No wait here: the test expects closing the tutorial to show the main panel at once,
		// while the other panels are checked after 0.3 seconds.
		Assert.Equal(new[] { 1f, 0f, 0f, 0f, 0f }, Shown());
		P_HUDMain.I.OnPressCredits();
		Wait(0.3f);
		Assert.Equal(new[] { 0f, 0f, 0f, 1f, 0f }, Shown());
		// Credits and Achievements return through the main-menu button, which reloads the menu.
		UIManager.I.OnClickMainMenu();
		Wait(0.3f);
		Assert.Equal(new[] { 1f, 0f, 0f, 0f, 0f }, Shown());
		P_HUDMain.I.OnPressAchievements();
		Wait(0.3f);
		Assert.Equal(new[] { 0f, 0f, 0f, 0f, 1f }, Shown());
		UIManager.I.OnClickMainMenu();
		Wait(0.3f);
		Assert.Equal(new[] { 1f, 0f, 0f, 0f, 0f }, Shown());
		P_HUDMain.I.OnApplicationExit();
		Wait(0.3f);
		// Exiting is seen only through the engine's quitting flag.
		Assert.True(Engine.quitting);
	}

	[Fact]
	public void Play_FromTheMenuToTheGame() {
		Wait(0.2f);
		P_HUDMain.I.OnPressPlay();
		Wait(0.3f);
		Assert.Equal("Game", Engine.sceneName);
		SceneManager.LoadScene("Menu");
		Wait(1f);
		Assert.False(GameObject.Find("Audio_StartSound"), "the start sound of the last game still plays in the menu");
		// PlayGame(1f) delays the switch, so the menu is still loaded after one second and the
		// Game scene is loaded 0.3 seconds later.
		MenuManager.I.PlayGame(1f);
		Wait(1f);
		Assert.Equal("Menu", Engine.sceneName);
		Wait(0.3f);
		Assert.Equal("Game", Engine.sceneName);
		SceneManager.LoadScene("Menu");
		Wait(0.1f);
		// Starting through UIManager is expected to leave the didrestart preference false.
		UIManager.I.OnPressPlay();
		Wait(0.3f);
		Assert.Equal("Game", Engine.sceneName);
		Assert.False(PlayerPrefsX.GetBool("didrestart"));
	}

	[Fact]
	public void CountDown_ThenTheCarDrivesAndTheScoreRisesWithCommas() {
		Wait(0.2f);
		SceneManager.LoadScene("Game");
		Wait(0.1f);
		Player_Car car = Find<Player_Car>();
		Text distance = Field<Text>(P_HUDGame.I, "uiDistance");
		// Right after Game loads, the countdown panel shows and counts 3, 2, 1 one second apart
		// while the car waits at y = -3.
		Assert.Equal(1f, P_HUDCountDown.I.CG.alpha);
		Assert.Equal("3", P_HUDCountDown.I.txt.text);
		Wait(1f);
		Assert.Equal("2", P_HUDCountDown.I.txt.text);
		Wait(1f);
		Assert.Equal("1", P_HUDCountDown.I.txt.text);
		Assert.Equal(-3f, car.transform.position.y);
		// Just over a second later the countdown hides. One more second of driving is expected to
		// score 6 to 8, and the distance text matches the score.
		Wait(1.1f);
		Assert.Equal(0f, P_HUDCountDown.I.CG.alpha);
		Wait(1f);
		Assert.InRange(P_HUDGame.I.GetGameScore(), 6, 8);
		Assert.Equal(P_HUDGame.I.GetGameScore().ToString(), distance.text);
		// Moving the car forward checks the thousands separator: the test expects y = 1497 to read
		// 1,500, three more than the position.
		car.transform.position = new Vector3(0.64f, 1497f);
		Wait(Frame * 2);
		Assert.Equal("1,500", distance.text);
	}

	[Fact]
	public void Lanes_KeysAndButtonsMoveTheCarWithinFourLanes() {
		StartRun();
		Player_Car car = Find<Player_Car>();
		Assert.Equal(0.64f, car.transform.position.x);
		// Starting from the lane at 0.64: D moves to 1.9, RightArrow stays there as the rightmost
		// lane, A returns to 0.64, and LeftArrow goes on to -0.64.
		foreach (var (key, x) in new[] { (KeyCode.D, 1.9f), (KeyCode.RightArrow, 1.9f), (KeyCode.A, 0.64f), (KeyCode.LeftArrow, -0.64f) }) {
			Engine.Press(key);
			Wait(Frame);
			Assert.Equal(x, car.transform.position.x);
		}
		car.MoveLeft();
		Wait(Frame);
		Assert.Equal(-1.9f, car.transform.position.x);
		// A second MoveLeft at -1.9 leaves the car in place, so the four lanes run from -1.9 to
		// 1.9.
		car.MoveLeft();
		Wait(Frame);
		Assert.Equal(-1.9f, car.transform.position.x);
		car.MoveRight();
		Wait(Frame);
		Assert.Equal(-0.64f, car.transform.position.x);
	}

	[Fact]
	public void EndlessRoad_CheckpointsChainPlaceRecycleAndSpeedUp() {
		StartRun();
		// With traffic colliders off, the car drives on without crashing while the road pieces are
		// watched.
		ObjectManager.I.ToggleEnemyColliders(false);
		GameObject[] road = TrackManager.I.trackPrefabs;
		Player_Car car = Find<Player_Car>();
		AudioSource engine = GameObject.Find("Audio_CarEngineIdle").GetComponent<AudioSource>();
		// Counts the enemies and victims placed as children of one road piece.
		int Placed(GameObject piece) => piece.GetComponentsInChildren<Enemy>().Length + piece.GetComponentsInChildren<Victim>().Length;
		// Pieces sit 20.4375 apart: 20.4375, 40.875 and 61.3125. When the index wraps to 0, piece
		// 0 moves ahead of piece 2 to 81.75, which is four lengths.
		Assert.Equal(20.4375f, road[0].transform.position.y);
		Assert.Equal(4, Placed(road[0]));
		WaitUntil(() => TrackManager.I.trackIndex == 1);
		Assert.Equal(40.875f, road[1].transform.position.y);
		Assert.Equal(4, Placed(road[1]));
		WaitUntil(() => TrackManager.I.trackIndex == 2);
		Assert.Equal(61.3125f, road[2].transform.position.y);
		// Reaching piece 2 empties piece 0 behind the car while pieces 1 and 2 keep four each.
		// After the wrap, piece 0 is filled again and piece 1 is emptied.
		Assert.Equal(new[] { 0, 4, 4 }, road.Select(Placed));
		Assert.Equal(6f, car.maxSpeed);
		WaitUntil(() => TrackManager.I.trackIndex == 0);
		Assert.Equal(81.75f, road[0].transform.position.y);
		Assert.Equal(new[] { 4, 0, 4 }, road.Select(Placed));
		// The wrap also raises maxSpeed from 6 to 6.5 and the idle engine pitch to 1.1, which is
		// compared to four decimals.
		Assert.Equal(6.5f, car.maxSpeed);
		Assert.Equal(1.1f, engine.pitch, 4);
		// With seed 7 the fourth piece placed holds the first victim.
		WaitUntil(() => TrackManager.I.trackIndex == 1);
		Assert.Single(road[1].GetComponentsInChildren<Victim>());
	}

	[Fact]
	public void Fuel_DrainsRecoloursWarnsAndEmptyEndsTheRun() {
		Wait(0.2f);
		// A best of 1000 keeps this run's score below the best, unlike
		// NewBest_FlashesThenPostsOrSkips, where a crash with no saved best shows the best-score
		// panel first.
		SaveGameBestScore(1000);
		StartRun();
		ObjectManager.I.ToggleEnemyColliders(false);
		Slider fuel = Find<Slider>();
		SliderColorChange bar = Find<SliderColorChange>();
		Image fill = Field<Image>(bar, "fillImage");
		Color[] colors = Field<Color[]>(bar, "sliderColors");
		Wait(1f);
		// After one second the tank is expected between 0.9 and 0.96 with the first colour. Below
		// 0.5 the fill takes the second colour, and below 0.3 the third, along with the low-fuel
		// text and sound.
		Assert.InRange(fuel.value, 0.9f, 0.96f);
		Assert.Equal(colors[0], fill.color);
		WaitUntil(() => fuel.value < 0.5f);
		Assert.Equal(colors[1], fill.color);
		WaitUntil(() => fuel.value < 0.3f);
		Assert.Equal(colors[2], fill.color);
		Assert.True(Field<GameObject>(bar, "lowFuelText").activeSelf);
		Assert.NotNull(GameObject.Find("Audio_LowFuel_1"));
		// An empty tank ends the run with the slider at 0 and saves the score. 3.6 seconds later
		// the game-over panel shows that saved score.
		WaitUntil(() => P_HUDGame.I.gameOver);
		Assert.Equal(0f, fuel.value);
		Assert.True(Field<GameObject>(P_HUDGame.I, "noFuelText").activeSelf);
		Assert.NotNull(GameObject.Find("Audio_EngineStall"));
		Assert.Equal(P_HUDGame.I.GetGameScore(), LoadGameScore());
		Wait(3.6f);
		Assert.Equal(1f, P_HUDGameOver.I.CG.alpha);
		Assert.Equal(LoadGameScore().ToString(), P_HUDGameOver.I.scoreDigits.text);
	}

	[Fact]
	public void VictimsRefillFuelUpToFull_HornsPlayNearTraffic() {
		StartRun();
		// Seed 7 leaves this lane free, beside the first car ahead.
		Steer(-0.64f);
		// Horns sound as the car passes traffic, and the run must still be going afterwards.
		WaitUntil(() => GameObject.Find("Audio_Horn1") || GameObject.Find("Audio_Horn2"));
		Assert.False(P_HUDGame.I.gameOver);
		ObjectManager.I.ToggleEnemyColliders(false);
		Victim victim = null;
		// The assignment inside the condition keeps the first victim marked used for the steps
		// below.
		WaitUntil(() => (victim = ObjectManager.I.victims.Select(v => v.GetComponent<Victim>()).FirstOrDefault(v => v.isUsed)) != null);
		Steer(victim.transform.position.x);
		// A fuller tank, so that the refill reaches the cap.
		Slider fuel = Find<Slider>();
		fuel.value = 0.9f;
		// A disabled collider marks the pickup. At that moment fuel has fallen below the 0.9 it
		// was set to, and the refill ends when pauseGasDecrease clears, with the tank capped at 1.
		WaitUntil(() => !victim.col.enabled);
		Assert.NotNull(GameObject.Find("Audio_PickUp"));
		Assert.False(victim.sRenderer.enabled || victim.scRenderer.enabled);
		Assert.True(fuel.value < 0.9f);
		WaitUntil(() => !victim.slideScript.pauseGasDecrease);
		Assert.Equal(1f, fuel.value);
		// Once the refill is over, fuel drains again.
		Wait(1f);
		Assert.True(fuel.value < 1f);
	}

	[Fact]
	public void Crash_SavesScoreShowsGameOverAndAnInterstitial() {
		Wait(0.2f);
		SaveGameBestScore(1000);
		StartRun();
		// The crash's call to the ad manager is the third, which shows an interstitial.
		AdManager ads = Find<AdManager>();
		ads.DisplayInterstitial();
		ads.DisplayInterstitial();
		Crash();
		int score = P_HUDGame.I.GetGameScore();
		Assert.True(score > 0);
		Assert.Equal(score, LoadGameScore());
		// Right after the crash: the score is saved, the game-over text and background show, the
		// crash sound plays, the car sprite is hidden, and no interstitial has been logged yet.
		Assert.True(Field<GameObject>(P_HUDGame.I, "gameOverText").activeSelf);
		Assert.True(UIManager.I.GetBackgroundActive());
		Assert.NotNull(GameObject.Find("Audio_Crash"));
		Assert.False(Find<Player_Car>().GetComponent<SpriteRenderer>().enabled);
		Assert.DoesNotContain("interstitial shown", log.ToString());
		// Two seconds on, the sprite is back and the idle engine sound is gone. The game-over
		// panel shows the score and the best of 1000, and the interstitial has been logged.
		Wait(2f);
		Assert.True(Find<Player_Car>().GetComponent<SpriteRenderer>().enabled);
		Assert.Null(GameObject.Find("Audio_CarEngineIdle"));
		Assert.Equal(1f, P_HUDGameOver.I.CG.alpha);
		Assert.Equal(new[] { score.ToString(), "1000" }, new[] { P_HUDGameOver.I.scoreDigits.text, P_HUDGameOver.I.bestScoreDigits.text });
		Assert.Contains("AdMob: interstitial shown", log.ToString());
	}

	[Fact]
	public void NewBest_FlashesThenPostsOrSkips() {
		// No best score is saved first, so this crash is expected to count as a new best.
		StartRun();
		Crash();
		// The best-score panel shows with its text hidden. After 1.5 seconds the text appears and
		// the panel gives way to the post-score panel.
		Assert.Equal(1f, P_HUDBestScore.I.CG.alpha);
		Assert.False(P_HUDBestScore.I.txt.enabled);
		Wait(1.5f);
		Assert.True(P_HUDBestScore.I.txt.enabled);
		Assert.Equal(new[] { 0f, 1f }, new[] { P_HUDBestScore.I.CG.alpha, P_HUDPostScore.I.CG.alpha });
		// Declining to post leaves the saved best at 0 and writes no leaderboard lines to the log.
		P_HUDPostScore.I.OnPostScore(false);
		Wait(1f);
		Assert.Equal(1f, P_HUDGameOver.I.CG.alpha);
		Assert.Equal(0, LoadGameBestScore());
		Assert.DoesNotContain("Play Games", log.ToString());

		// Restart, wait out 3.5 seconds, then crash again. Posting this time reports the score,
		// saves it as the best and shows it on the game-over panel.
		P_HUDGameOver.I.OnClickLevelRestart();
		Wait(3.5f);
		Crash();
		int score = P_HUDGame.I.GetGameScore();
		Wait(1.5f);
		P_HUDPostScore.I.OnPostScore(true);
		Wait(1f);
		Assert.Contains("Play Games: score " + score + " reported to LEADERBOARD_ID_MAIN", log.ToString());
		Assert.Contains("Play Games: leaderboard LEADERBOARD_ID_MAIN, best " + score, log.ToString());
		Assert.Equal(score, LoadGameBestScore());
		Assert.Equal(score.ToString(), P_HUDGameOver.I.bestScoreDigits.text);
		Assert.Equal(1f, P_HUDGameOver.I.CG.alpha);
	}

	[Fact]
	public void OnlineBoard_SubmitsDownloadsAndRetries() {
		// The board serves two entries in the form id_name|score and records each requested URL.
		// Leaving the using block disposes it.
		using (Board board = new Board("123_Ann|50\n456_Bob|20\n")) {
			StartRun();
			Assert.Equal(50, LeaderboardManager.I.GetBestScore());
			Assert.Equal(new[] { "Ann", "Bob" }, new[] { LeaderboardManager.I.GetLeaderboardNames(0), LeaderboardManager.I.GetLeaderboardNames(1) });
			// With entries 50 and 20, the test expects 30 to count as a best score and 20, a tie
			// with the lowest, not to.
			Assert.True(LeaderboardManager.I.IsBestScore(30));
			Assert.False(LeaderboardManager.I.IsBestScore(20));
			Crash();
			Wait(1.5f);
			int score = P_HUDGame.I.GetGameScore();
			InputField name = Find<InputField>();
			// The add URL is expected to carry Dr _Who as DrWho and an empty name as Default, each
			// with the run's score.
			name.text = "Dr _Who";
			HighScore.I.OnSubmit();
			Wait(0.3f);
			name.text = "";
			HighScore.I.OnSubmit();
			Wait(0.3f);
			Assert.Contains(board.urls, u => Regex.IsMatch(u, "/lb/YOUR_DREAMLO_PRIVATE_CODE/add/[0-9]+_DrWho/" + score + "$"));
			Assert.Contains(board.urls, u => Regex.IsMatch(u, "/lb/YOUR_DREAMLO_PRIVATE_CODE/add/[0-9]+_Default/" + score + "$"));
			// Exactly three downloads of the public list are expected inside this block.
			Assert.Equal(3, board.urls.Count(u => u.EndsWith("/lb/YOUR_DREAMLO_PUBLIC_CODE/pipe/")));
		}
		Assert.DoesNotContain("Error Downloading", log.ToString());
		// With the board disposed, a new download logs its error only after a delay: not within
		// one frame, but within 0.3 seconds.
		LeaderboardManager.I.DownloadHighscores();
		Wait(Frame);
		Assert.DoesNotContain("Error Downloading", log.ToString());
		Wait(0.3f);
		Assert.Contains("Error Downloading", log.ToString());
	}

	[Fact]
	public void Pause_ContinueWithCountDown_TimeScalePause_ScoresFromPause() {
		StartRun();
		Player_Car car = Find<Player_Car>();
		// Whether the pause panel is drawn over the game panel (later siblings draw on top).
		bool PauseInFront() {
			var panels = P_HUDGame.I.transform.parent.Cast<Transform>().ToList();
			return panels.IndexOf(P_HUDPause.I.transform) > panels.IndexOf(P_HUDGame.I.transform);
		}
		P_HUDGame.I.OnPressPause();
		Wait(0.3f);
		// Once the pause settles, the car's y is sampled, and it must not change over the next
		// half second.
		float y = car.transform.position.y;
		Wait(0.5f);
		Assert.Equal(y, car.transform.position.y);
		Assert.True(PauseInFront() && UIManager.I.GetBackgroundActive());
		P_HUDPause.I.OnClickScores(0);
		Wait(0.3f);
		Assert.Equal(1f, P_HUDMenuScores.I.CG.alpha);
		Assert.Contains("Play Games: leaderboard LEADERBOARD_ID_MAIN", log.ToString());
		P_HUDMenuScores.I.OnCloseScores();
		Wait(0.3f);
		// Continue restarts the countdown from 3. When it ends the car moves again, the background
		// is off, and the pause panel no longer sits in front.
		P_HUDPause.I.OnClickContinue();
		Wait(0.3f);
		Assert.Equal(new[] { 0f, 1f }, new[] { P_HUDMenuScores.I.CG.alpha, P_HUDCountDown.I.CG.alpha });
		Assert.Equal("3", P_HUDCountDown.I.txt.text);
		Wait(3f);
		Assert.Equal(0f, P_HUDCountDown.I.CG.alpha);
		Assert.True(car.transform.position.y > y);
		Assert.False(UIManager.I.GetBackgroundActive());
		Assert.False(PauseInFront(), "the pause panel is still drawn over the running game");

		// This pause button sets timeScale to 0, and a second press restores it to 1 and hides the
		// pause panel.
		P_HUDGameStart.I.OnPressPause();
		Wait(0.3f);
		y = car.transform.position.y;
		Wait(0.5f);
		Assert.Equal(new[] { 0f, 1f, y }, new[] { Time.timeScale, P_HUDPause.I.CG.alpha, car.transform.position.y });
		P_HUDGameStart.I.OnPressPause();
		Wait(0.3f);
		Assert.Equal(new[] { 1f, 0f }, new[] { Time.timeScale, P_HUDPause.I.CG.alpha });
		Assert.True(car.transform.position.y > y);
	}

	[Fact]
	public void RestartAndMenu_FromGameOverAndGame_PlayGamesBoardFromMenu() {
		Wait(0.2f);
		SaveGameBestScore(1000);
		StartRun();
		Crash();
		Wait(2f);
		int score = P_HUDGame.I.GetGameScore();
		// The leaderboard button reports this score before any restart.
		P_HUDGameOver.I.OnClickLeaderboard();
		Wait(1.3f);
		Assert.Contains("Play Games: score " + score + " reported to LEADERBOARD_ID_MAIN", log.ToString());
		P_HUDGameOver.I.OnClickLevelRestart();
		Wait(0.3f);
		// Restarting from game over sets didrestart and goes straight to the countdown.
		Assert.True(PlayerPrefsX.GetBool("didrestart"));
		Assert.Equal(new[] { 0f, 1f }, new[] { P_HUDGameOver.I.CG.alpha, P_HUDCountDown.I.CG.alpha });
		P_HUDGame.I.OnClickLevelRestart();
		Wait(0.3f);
		// The test expects three Game loads logged by this point.
		Assert.Equal(3, Regex.Matches(log.ToString(), "Scene loaded: Game").Count);
		P_HUDGame.I.OnPressPause();
		Wait(0.3f);
		P_HUDPause.I.OnClickMainMenu();
		Wait(0.3f);
		Assert.Equal("Menu", Engine.sceneName);
		// Leaving for the menu must remove the siren sound object.
		Assert.Null(GameObject.Find("Audio_AmbulanceSiren"));
		P_HUDMain.I.OnPressScores();
		Wait(0.3f);
		// The menu's scores button shows the board with the reported score as best.
		Assert.Contains("Play Games: leaderboard LEADERBOARD_ID_MAIN, best " + score, log.ToString());
		UIManager.I.OnPressPlay();
		Wait(3.5f);
		Crash();
		Wait(2f);
		P_HUDGameOver.I.OnClickMainMenu();
		Wait(0.3f);
		Assert.Equal("Menu", Engine.sceneName);
		// Returning to the menu from game over clears didrestart again.
		Assert.False(PlayerPrefsX.GetBool("didrestart"));
	}

	[Fact]
	public void Ads_BannerAndEveryThirdInterstitialInTurn_NoneWithNoAds() {
		StartRun();
		Assert.Contains("AdMob: banner shown", log.ToString());
		AdManager ads = Find<AdManager>();
		// Two calls show nothing, the third shows one ad; returns what it logged.
		string Shown() {
			int from = log.ToString().Length;
			ads.DisplayInterstitial();
			ads.DisplayInterstitial();
			// The log length is unchanged after the first two calls, which shows they displayed
			// nothing.
			Assert.Equal(from, log.ToString().Length);
			ads.DisplayInterstitial();
			return log.ToString().Substring(from).Trim();
		}
		// Each third call shows an ad from the next of three providers in order. After Game
		// reloads, the banner is refreshed and the next one shown is the first provider's.
		Assert.Equal("AdMob: interstitial shown", Shown());
		Assert.Equal("Chartboost: interstitial shown", Shown());
		Assert.Equal("Unity Ads: video shown", Shown());
		SceneManager.LoadScene("Game");
		Wait(0.1f);
		Assert.Contains("AdMob: banner refreshed", log.ToString());
		Assert.Equal("AdMob: interstitial shown", Shown());

		// With the no-ads purchase saved, nine calls log nothing and the reload logs no banner.
		// The three HUD controls then sit at the positions asserted below.
		SaveIAPNoAds(true);
		SceneManager.LoadScene("Game");
		Wait(0.1f);
		int mark = log.ToString().Length;
		Assert.Equal("", Shown() + Shown() + Shown());
		Assert.DoesNotContain("banner", log.ToString().Substring(mark));
		Assert.Equal(new Vector2(-90f, -100f), Field<RectTransform>(P_HUDGame.I, "pButton").anchoredPosition);
		Assert.Equal(new Vector2(-90f, -300f), Field<RectTransform>(P_HUDGame.I, "rButton").anchoredPosition);
		Assert.Equal(new Vector2(76f, -200f), Field<RectTransform>(P_HUDGame.I, "slider").anchoredPosition);
	}

	[Fact]
	public void SaveData_EveryPairKeptEncryptedOverRestarts() {
		Wait(0.2f);
		// Each entry pairs a save, its load and the value expected back. Boxing to object lets
		// Assert.Equal compare ints, floats and bools by value.
		var pairs = new (Action save, Func<object> load, object saved)[] {
			(() => SaveGameLevel(2), () => LoadGameLevel(), 2),
			(() => SaveGameBestLevel(3), () => LoadGameBestLevel(), 3),
			(() => SaveGameScore(4), () => LoadGameScore(), 4),
			(() => SaveGameBestScore(5), () => LoadGameBestScore(), 5),
			(() => SaveGameCurrency(6), () => LoadGameCurrency(), 6),
			(() => SaveGameBestCurrency(7), () => LoadGameBestCurrency(), 7),
			(() => SaveGameLevelUnLocked(true, 1), () => LoadGameLevelUnLocked(1), true),
			(() => SavePowerupGeneric(8), () => LoadPowerupGeneric(), 8),
			(() => SavePowerupGenericLevel(1.5f), () => LoadPowerupGenericLevel(), 1.5f),
			(() => SavePowerupBomb(9), () => LoadPowerupBomb(), 9),
			(() => SavePowerupBombLevel(2.5f), () => LoadPowerupBombLevel(), 2.5f),
			(() => SavePowerupShield(10), () => LoadPowerupShield(), 10),
			(() => SavePowerupShieldLevel(3.5f), () => LoadPowerupShieldLevel(), 3.5f),
			(() => SavePowerupSlowMo(11), () => LoadPowerupSlowMo(), 11),
			(() => SavePowerupSlowMoLevel(4.5f), () => LoadPowerupSlowMoLevel(), 4.5f),
			(() => SavePowerupMirror(12), () => LoadPowerupMirror(), 12),
			(() => SavePowerupMirrorLevel(5.5f), () => LoadPowerupMirrorLevel(), 5.5f),
			(() => SavePlayerHealth(13), () => LoadPlayerHealth(), 13),
			(() => SavePlayerXP(6.5f), () => LoadPlayerXP(), 6.5f),
			(() => SavePlayerBestXP(7.5f), () => LoadPlayerBestXP(), 7.5f),
			(() => SavePlayerCharacterUnLocked(true, 1), () => LoadPlayerCharacterUnLocked(1), true),
			(() => SaveIAPNoAds(true), () => LoadIAPNoAds(), true),
			(() => SaveAdToggle(false), () => LoadAdToggle(), false),
			(() => SaveAdSkipCounter(14), () => LoadAdSkipCounter(), 14),
			(() => SaveSoundVolume(0.25f), () => LoadSoundVolume(), 0.25f),
			(() => SaveSoundToggle(true), () => LoadSoundToggle(), true),
			(() => SaveMusicVolume(0.75f), () => LoadMusicVolume(), 0.75f),
			(() => SaveMusicToggle(true), () => LoadMusicToggle(), true),
			(() => SaveTouchControls(false), () => LoadTouchControls(), false),
			(() => SaveVibrateControls(true), () => LoadVibrateControls(), true) };
		// Every value is written before the restart, so the loads after it read only what
		// survived.
		foreach (var pair in pairs) pair.save();

		Restart();
		Wait(0.2f);
		Assert.Equal(pairs.Select(p => p.saved), pairs.Select(p => p.load()));
		Assert.True(PlayerPrefs.HasKey("GAME_SCORE"));
		// The raw GAME_SCORE string differs from "4", so the score is not stored as plain text.
		Assert.NotEqual("4", PlayerPrefs.GetString("GAME_SCORE"));
	}

	/// <summary>Runs frames until the condition holds, at most the given seconds.</summary>
	static void WaitUntil(Func<bool> done, float seconds = 30f) {
		// Runs at most seconds / Frame steps and stops early once done holds. The final assert
		// fails the test on a timeout, which defaults to 30 seconds.
		for (int i = 0; i < seconds / Frame && !done(); i++) Engine.Step(Frame);
		Assert.True(done());
	}

	/// <summary>Changes lanes, as the buttons do, to the lane at x.</summary>
	static void Steer(float x) {
		Player_Car car = Find<Player_Car>();
		// Lanes are about 1.27 apart (1.26 from 0.64 to 1.9, 1.28 from -0.64 to 0.64), so rounding
		// gives the move count. For example, from 0.64 to -1.9 is -2.54 / 1.27 = -2, which makes
		// two MoveLeft calls.
		for (int moves = Mathf.RoundToInt((x - car.transform.position.x) / 1.27f); moves != 0; moves -= Math.Sign(moves)) {
			if (moves > 0) car.MoveRight(); else car.MoveLeft();
		}
		// One frame lets the moves take effect before the caller checks positions.
		Wait(Frame);
	}

	/// <summary>Steers into the lane of the nearest traffic car ahead and drives until the run ends.</summary>
	static void Crash() {
		float y = Find<Player_Car>().transform.position.y;
		// Only enemies ahead of the car and within 5 of the centre count, and the nearest by y
		// picks the lane. First throws if none is ahead.
		Steer(ObjectManager.I.enemies.Select(e => e.transform.position).Where(p => p.y > y && Math.Abs(p.x) < 5f).OrderBy(p => p.y).First().x);
		// Allows up to 10 seconds for the crash to end the run.
		WaitUntil(() => P_HUDGame.I.gameOver, 10f);
	}

}
