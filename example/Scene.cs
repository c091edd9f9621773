// The engine's part: lays out the scene that the scripts expect, one object for each object that
// their fields and tags name, with blank placeholder textures and clips named after their fields.
using UnityEngine;

public static class Scene
{
	/// <summary>
	/// The GameObject constructor registers each object in Engine.objects, so the creation order
	/// below is the order in which Step starts and updates behaviours and in which Find and
	/// FindGameObjectWithTag search; the tag matters only to the tagged lookups.
	/// </summary>
	static GameObject Add (string name, bool collider = false, bool renderer = false, string tag = "Untagged")
	{
		var gameObject = new GameObject(name) { tag = tag };
		if (collider)
			gameObject.AddComponent<Collider>();
		if (renderer)
			gameObject.AddComponent<Renderer>();
		return gameObject;
	}

	/// <summary>
	/// The renderer lets Show print renderer, texture and alpha next to the text.
	/// </summary>
	static SpriteText Text (string name)
	{
		return Add(name, false, true).AddComponent<SpriteText>();
	}

	/// <summary>
	/// An inactive object stays in Engine.objects, so the host's show command still finds it, but
	/// Find, FindGameObjectWithTag, Engine.Click and Step all skip it.
	/// </summary>
	static GameObject Hidden (GameObject gameObject)
	{
		gameObject.SetActive(false);
		return gameObject;
	}

	/// <summary>
	/// Clips("soundsPlay", 2) gives soundsPlay0 and soundsPlay1; when played, they print as "sound
	/// soundsPlay0", which the tests match by prefix.
	/// </summary>
	static AudioClip[] Clips (string field, int count)
	{
		var clips = new AudioClip[count];
		for (int i = 0; i < count; i++)
			clips[i] = new AudioClip(field + i);
		return clips;
	}

	static GameObject Checkbox (string name, string id)
	{
		// AddComponent runs Awake at once, so id, sound and textures, set after it, are in place
		// only from Start on; the same holds for every field set on a behaviour below.
		var checkbox = Add(name, true, true).AddComponent<OptionsCheckbox>();
		checkbox.id = id;
		checkbox.sound = new AudioClip("sound");
		checkbox.textures = new[] { new Texture("off"), new Texture("on") };
		return checkbox.gameObject;
	}

	static ExplodePieces Piece (string name, Vector3 localPosition, Transform parent)
	{
		var piece = Add(name);
		piece.transform.parent = parent;
		// With the parent at (0, 5, 0), Piece0 sits at (2, 5, 0) in world terms; the unparented
		// Piece stays at (0, 0, 3).
		piece.transform.localPosition = localPosition;
		// A Rigidbody gives the force calls a body whose velocity Show prints.
		piece.AddComponent<Rigidbody>();
		return piece.AddComponent<ExplodePieces>();
	}

	public static void Build ()
	{
		Add("Manager", false, false, "Manager").AddComponent<Manager>();
		Add("GoogleAnalytics").AddComponent<GoogleAnalytics>();
		// The MainCamera tag is what Camera.main looks up.
		Add("Camera", false, false, "MainCamera").AddComponent<Camera>().transform.localPosition = new Vector3(0, 1, -10);
		var fps = Add("FPS");
		fps.AddComponent<GUIText>();
		fps.AddComponent<FPS>();
		Add("Website", true).AddComponent<OpenURL>();
		// The same three checkboxes go to the game over screen's optionsObjs below.
		var optionsObjs = new[] { Checkbox("NoBlood", "noblood"), Checkbox("Sounds", "sounds"), Checkbox("Secrets", "secrets") };
		var sprite = Add("Sprite", false, true);
		sprite.transform.localPosition = new Vector3(5, 0, 0);
		sprite.AddComponent<LookAtCamera>();

		var pig = Add("Pig", false, true, "Player").AddComponent<Pig>();
		var gameLogo = Add("GameLogo", false, true);
		var playBtn = Add("PlayBtn", true, true);
		// PlayBtn starts on the "locked" texture; the tests expect it kept after an unpaid
		// purchase and replaced by btnPlayTexture after a paid one.
		playBtn.renderer.material.mainTexture = new Texture("locked");
		var rateBtn = Add("RateBtn", true, true);
		var leftBtn = Add("LeftBtn", true, true);
		var rightBtn = Add("RightBtn", true, true);
		var optionsBtn = Add("OptionsBtn", true, true);
		var achievementsBtn = Add("AchievementsBtn", true, true);
		// Pig.StartGame deactivates each of these seven objects.
		pig.menuObjs = new[] { gameLogo, playBtn, rateBtn, leftBtn, rightBtn, optionsBtn, achievementsBtn };
		var statsCollider = Add("StatsCollider", true);
		var locker = Add("Locker", false, true);
		var charityObj = Add("CharityObj", false, true);

		var btnPlay = playBtn.AddComponent<BtnPlay>();
		btnPlay.sound = new AudioClip("sound");
		btnPlay.soundsPlay = Clips("soundsPlay", 2);
		btnPlay.pig = pig;
		btnPlay.statsCollider = statsCollider;
		btnPlay.lockObj = locker;
		btnPlay.priceObj = Add("Price", false, true);
		btnPlay.btnPlayTexture = new Texture("btnPlayTexture");
		btnPlay.charityObjs = new[] { charityObj };
		btnPlay.cashSound = new AudioClip("cashSound");
		btnPlay.fireworksSound = Clips("fireworksSound", 2);
		btnPlay.applausesSound = new AudioClip("applausesSound");
		// Instantiate copies activeSelf, so clones of this hidden Firework start inactive too;
		// they are named Firework(Clone), the name the tests count.
		btnPlay.fireworks = new[] { Hidden(Add("Firework", false, true)) };
		// PurchaseListener sits on PlayBtn because it answers the store with SendMessage on its
		// own object, which reaches BtnPlay here.
		playBtn.AddComponent<PurchaseListener>();

		// PurchaseListener finds this object by the GameOverScreen tag, which works only while it
		// is active.
		var screen = Add("GameOverScreen", false, false, "GameOverScreen").AddComponent<GameOverScreen>();
		screen.creditsText = Hidden(Add("CreditsText", true, true));
		// With its collider off, Engine.Click ignores the credits text even once it is shown.
		screen.creditsText.collider.enabled = false;
		screen.pigScript = pig;
		screen.locker = locker;
		screen.medal = Add("Medal", false, true);
		screen.medalTexture = new Texture("medalTexture");
		screen.score = Text("Score");
		screen.bestScore = Text("BestScore");
		screen.cafe = Add("Cafe", false, true);
		screen.gameOverTitle = Add("GameOverTitle", false, true);
		screen.replayBtn = Add("ReplayBtn", true, true);
		screen.starBtn = Add("StarBtn", true, true);
		screen.creditsBtn = Add("CreditsBtn", true, true);
		screen.backBtn = Add("BackBtn", true, true);
		screen.punchSound = new AudioClip("punchSound");
		screen.scoreSound = new AudioClip("scoreSound");
		screen.newAbility = Add("NewAbility", false, true);
		screen.playBtn = playBtn;
		screen.rateBtn = rateBtn;
		screen.restoreBtn = Add("RestoreBtn", true, true);
		screen.leftBtn = leftBtn;
		screen.rightBtn = rightBtn;
		screen.gameLogo = gameLogo;
		screen.charityObj = charityObj;
		screen.optionsBtn = optionsBtn;
		screen.achievementsBtn = achievementsBtn;
		// After a failed purchase, the tests expect ConnectingObj0 shown and ConnectingObj2
		// hidden.
		screen.connectingObjs = new[] { Add("ConnectingObj0", false, true), Add("ConnectingObj1", false, true), Add("ConnectingObj2", false, true) };
		screen.connectingTexts = new[] { Text("ConnectingText0"), Text("ConnectingText1") };
		screen.optionsObjs = optionsObjs;
		screen.gameOverTexts = new[] { Add("GameOverText0", false, true), Add("GameOverText1", false, true) };
		screen.statsTexts = new SpriteText[4];
		for (int i = 0; i < 4; i++) {
			screen.statsTexts[i] = Text("StatsText" + i);
			// Each row sits 0.02 lower than the one before: StatsText3 is at (0.05, -0.06, 0.01).
			screen.statsTexts[i].transform.localPosition = new Vector3(0.05f, -0.02f * i, 0.01f);
		}
		screen.bg = Add("Bg", false, true);
		screen.bgTextures = new Texture[4];
		for (int i = 0; i < 4; i++)
			screen.bgTextures[i] = new Texture("bgTextures" + i);
		screen.gameOverCard = Add("GameOverCard", true);
		screen.gameOverCard.AddComponent<FlipGameOverCard>().gameOverScreen = screen;
		screen.shiny = Hidden(Add("Shiny", false, true));
		screen.poeira = Hidden(Add("Poeira", false, true));
		screen.poeiraSilver = Hidden(Add("PoeiraSilver", false, true));
		screen.statsCollider = statsCollider;

		var pieces = Add("Pieces");
		pieces.transform.localPosition = new Vector3(0, 5, 0);
		Piece("Piece0", new Vector3(2, 0, 0), pieces.transform).explodePointParent = true;
		Piece("Piece1", new Vector3(-2, 0, 0), pieces.transform).explodePointParent = true;
		Piece("Piece", new Vector3(0, 0, 3), null);
	}
}
