// The engine's part for the game's scenes: no scene files exist, so each builder makes the objects
// a scene holds and sets the fields its inspector would. Art is blank; clips are silent blanks.
using System;
using System.Collections.Generic;
using System.Reflection;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {
	public static void Register() {
		Engine.RegisterScene("Loading", Loading);
		Engine.RegisterScene("Menu", Menu);
		Engine.RegisterScene("Game", Game);
	}

	static AudioClip Clip(string name, float seconds) {
		return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
	}

	static AnimationClip Anim(string name) {
		return new AnimationClip { name = name, length = 1f };
	}

	static GameObject Make(string name, Transform parent, params Type[] types) {
		GameObject g = new GameObject(name, types);
		if (parent != null) {
			g.transform.parent = parent;
			g.transform.localPosition = Vector3.zero;
		}
		return g;
	}

	// Sets a serialized field, private or not, as the scene file would.
	static void Set(object target, string field, object value) {
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
	}

	static T Panel<T>(Transform canvas, bool shown) where T : Component {
		GameObject g = Make(typeof(T).Name, canvas, typeof(RectTransform), typeof(CanvasGroup));
		g.GetComponent<CanvasGroup>().alpha = shown ? 1f : 0f;
		return g.AddComponent<T>();
	}

	static Text Label(string name, Transform parent, string text) {
		Text label = Make(name, parent, typeof(RectTransform)).AddComponent<Text>();
		label.text = text;
		return label;
	}

	static Animation Animated(GameObject g, string clip) {
		Animation anim = g.AddComponent<Animation>();
		anim.clip = Anim(clip);
		return anim;
	}

	// The canvas with its background, the UI manager and the audio manager, as the Menu and Game scenes hold.
	static Transform Canvas() {
		Transform canvas = Make("Canvas", null, typeof(RectTransform)).transform;
		Set(Make("UIManager", null).AddComponent<UIManager>(), "uiBackground", Make("Background", canvas, typeof(RectTransform)));
		Make("AudioManager", null).AddComponent<AudioManager>().buttonSound = Clip("Button", 0.2f);
		return canvas;
	}

	static void Loading() {
		Make("GlobalSaveData", null, typeof(GlobalSaveData));
		Make("AdManager", null, typeof(AdManager), typeof(AdMobAdsManager), typeof(ChartboostAdsManager), typeof(UnityAdsManager)).tag = "AdManager";
		Make("LeaderboardManager", null, typeof(LeaderboardManager));
		Make("GPGSManager", null, typeof(GPGSManager)).tag = "GPGSManager";
		Make("P_HUDLoading", null, typeof(RectTransform), typeof(CanvasGroup)).AddComponent<P_HUDLoading>().gameMusic = Clip("Music", 60f);
		Make("SkipToAppScene", null).AddComponent<SkipToAppScene>().skipToScene = "Menu";
	}

	static void Menu() {
		Transform canvas = Canvas();
		Make("MenuManager", null).AddComponent<MenuManager>().startButtonSound = Clip("StartSound", 1f);
		Label("Title", Panel<P_HUDTitle>(canvas, true).transform, "Ambulance");
		Panel<P_HUDMain>(canvas, true);
		Panel<P_HUDInfo>(canvas, false);
		Panel<P_HUDTutorial1>(canvas, false);
		Panel<P_HUDTutorial2>(canvas, false);
		Panel<P_HUDTutorial3>(canvas, false);
		Panel<P_HUDCredits>(canvas, false);
		Panel<P_HUDAchievements>(canvas, false);
		Panel<P_HUDMenuScores>(canvas, false);
		Label("Message", Panel<P_HUDMessages>(canvas, false).transform, "");
	}

	static void Game() {
		Transform canvas = Canvas();

		// The player's ambulance, built first so that its Update writes the distance before UIDigits formats it
		GameObject player = Make("Player", null, typeof(SpriteRenderer));
		player.tag = "Player";
		player.layer = 8;
		player.AddComponent<BoxCollider2D>().size = new Vector2(0.8f, 1.6f);
		Player_Car car = player.AddComponent<Player_Car>();
		Set(car, "godMode", false);
		Set(car, "redFlare", Make("RedFlare", player.transform, typeof(SpriteRenderer)));
		Set(car, "blueFlare", Make("BlueFlare", player.transform, typeof(SpriteRenderer)));
		Set(car, "sndCrash", Clip("Crash", 1f));
		Set(car, "sndEngineStart", Clip("EngineStart", 1.5f));
		Set(car, "sndEngineIdle", Clip("EngineIdle", 2f));
		Set(car, "sndSiren", Clip("Siren", 2f));
		GameObject tireTrack = Make("TireTrack", player.transform);
		tireTrack.transform.localPosition = new Vector3(0f, -0.6875f);
		TireTrack marks = tireTrack.AddComponent<TireTrack>();
		marks.car = player.transform;
		marks.anims = new[] { Animated(Make("TrackLeft", tireTrack.transform), "TireTrack"), Animated(Make("TrackRight", tireTrack.transform), "TireTrack") };

		// Panels, back to front
		Panel<P_HUDPause>(canvas, true);
		Panel<P_HUDGameStart>(canvas, true);
		P_HUDGame hud = Panel<P_HUDGame>(canvas, true);
		Transform hudRoot = hud.transform;
		Text distance = Label("Distance", hudRoot, "0");
		distance.gameObject.AddComponent<UIDigits>();
		Text bestDistance = Label("BestDistance", hudRoot, "0");
		bestDistance.gameObject.AddComponent<UIDigits>();
		Set(hud, "uiDistance", distance);
		Set(hud, "uiBestDistance", bestDistance);
		Set(hud, "noFuelText", Animated(Label("NoFuelText", hudRoot, "OUT OF FUEL").gameObject, "TextPop").gameObject);
		Set(hud, "gameOverText", Animated(Label("GameOverText", hudRoot, "GAME OVER").gameObject, "TextPop").gameObject);
		Set(hud, "pButton", Make("PauseButton", hudRoot, typeof(RectTransform)).transform);
		Set(hud, "rButton", Make("RestartButton", hudRoot, typeof(RectTransform)).transform);

		// The fuel bar, its slider wired to OnSliderValueChange as the inspector does
		GameObject bar = Make("FuelBar", hudRoot, typeof(RectTransform));
		Set(hud, "slider", bar.transform);
		Slider slider = bar.AddComponent<Slider>();
		slider.value = 1f;
		SliderColorChange fuel = bar.AddComponent<SliderColorChange>();
		Set(fuel, "healthBar", slider);
		Set(fuel, "fillImage", Make("Fill", bar.transform, typeof(RectTransform)).AddComponent<Image>());
		Set(fuel, "sliderColors", new[] { new Color(0f, 1f, 0f), new Color(1f, 1f, 0f), new Color(1f, 0f, 0f) });
		Animation heart = Make("Heart", bar.transform, typeof(RectTransform)).AddComponent<Animation>();
		heart.AddClip(Anim("UITweenImage"), "UITweenImage");
		Set(fuel, "animHeart", heart);
		Set(fuel, "lowFuelText", Label("LowFuelText", bar.transform, "LOW FUEL").gameObject);
		Set(fuel, "sndEngineStall", Clip("EngineStall", 1.5f));
		Set(fuel, "sndLowFuel", Clip("LowFuel", 0.3f));
		slider.onValueChanged.AddListener(value => fuel.OnSliderValueChange());
		Animation addHeart = Animated(Make("AddHeart", bar.transform, typeof(RectTransform)), "AddHeart");

		P_HUDCountDown countDown = Panel<P_HUDCountDown>(canvas, false);
		countDown.txt = Label("Count", countDown.transform, "");
		P_HUDBestScore best = Panel<P_HUDBestScore>(canvas, false);
		best.txt = Label("BestScoreText", best.transform, "NEW BEST SCORE");
		P_HUDPostScore post = Panel<P_HUDPostScore>(canvas, false);
		post.gameObject.AddComponent<DOTweenAnimation>();
		Label("PostText", post.transform, "Post your score?");
		GameObject field = Make("NameField", post.transform, typeof(RectTransform));
		Animated(field, "NameField");
		field.AddComponent<AnimationHelper>();
		post.gameObject.AddComponent<HighScore>().input = field.AddComponent<InputField>();
		P_HUDGameOver over = Panel<P_HUDGameOver>(canvas, false);
		over.gameObject.AddComponent<DOTweenAnimation>();
		over.scoreDigits = Label("Score", over.transform, "0");
		over.bestScoreDigits = Label("BestScore", over.transform, "0");
		Panel<P_HUDMenuScores>(canvas, false);

		// Traffic and victims, pooled off the road (built first, so ObjectManager's Start finds every car in the pool)
		ObjectManager objects = Make("ObjectManager", null).AddComponent<ObjectManager>();
		objects.enemyParent = Make("EnemyPool", null).transform;
		objects.enemyParent.position = new Vector3(20f, 0f);
		objects.victimsParent = Make("VictimPool", null).transform;
		objects.victimsParent.position = new Vector3(-20f, 0f);
		objects.enemies = new List<GameObject>();
		objects.victims = new List<GameObject>();
		for (int i = 0; i < 8; i++) {
			GameObject enemy = Make("Enemy" + i, objects.enemyParent, typeof(SpriteRenderer), typeof(Enemy));
			enemy.tag = "Enemy";
			enemy.layer = 9;
			enemy.AddComponent<BoxCollider2D>().size = new Vector2(0.8f, 1.6f);
			GameObject horn = Make("HornZone", enemy.transform);
			BoxCollider2D zone = horn.AddComponent<BoxCollider2D>();
			zone.size = new Vector2(2.6f, 3f);
			zone.isTrigger = true;
			Set(horn.AddComponent<CarHorn>(), "sndHorn", new[] { Clip("Horn1", 0.5f), Clip("Horn2", 0.5f) });
			objects.enemies.Add(enemy);
		}
		for (int i = 0; i < 3; i++) {
			GameObject victim = Make("Victim" + i, objects.victimsParent, typeof(SpriteRenderer));
			victim.AddComponent<BoxCollider2D>().isTrigger = true;
			Make("Cross", victim.transform, typeof(SpriteRenderer));
			Victim v = victim.AddComponent<Victim>();
			v.parentTransform = objects.victimsParent;
			v.heartSlider = slider;
			v.slideScript = fuel;
			Set(v, "puSndUp", Clip("PickUp", 0.5f));
			Set(v, "addHeartAnimation", addHeart);
			objects.victims.Add(victim);
		}

		// Three road pieces, each with its checkpoint, disabled until TrackManager places it
		GameObject[] tracks = new GameObject[3];
		for (int i = 0; i < tracks.Length; i++) {
			tracks[i] = Make("Track" + i, null, typeof(SpriteRenderer), typeof(CheckPoint));
			tracks[i].transform.position = new Vector3(0f, -100f);
			BoxCollider2D box = tracks[i].AddComponent<BoxCollider2D>();
			box.size = new Vector2(5f, 1f);
			box.isTrigger = true;
			box.enabled = false;
		}
		Make("TrackManager", null).AddComponent<TrackManager>().trackPrefabs = tracks;
	}
}
