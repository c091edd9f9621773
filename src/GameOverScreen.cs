/*
 * Drives the game-over card and the menu panels around it in a Unity scene, moving objects with
 * iTween and keeping per-level statistics in PlayerPrefs. ShowScore starts a timed chain: AddScore
 * counts up through UpdateScore, then GiveMedal, MedalSound, CanFlip and Shiny run. That chain
 * ends by letting FlipCard turn the card between its score face and its statistics face in two
 * half rotations joined by FinishRotate. ShowOptions, ShowStats and ShowConnecting each pick a
 * background texture, hide the other panels and slide the main menu away, while HideStats, the
 * credits pair and ShowPlayBtn bring the menu back. SendEvent posts named events as a form from
 * several of these paths.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GameOverScreen : MonoBehaviour {
	public GameObject creditsText;
	public Pig pigScript;
	/// <summary>
	/// Optional, and every use checks it for null. It is hidden during credits, and ShowPlayBtn
	/// shows it only while the current level's AnimalUnlocked key is still 0.
	/// </summary>
	public GameObject locker;

	/// <summary>
	/// Every panel resets the medal's local z to -0.4, so GiveMedal's tween starts from the same
	/// depth each time. ShowScore swaps in medalTexture on a new best.
	/// </summary>
	public GameObject medal;
	public Texture medalTexture;
	public SpriteText score;
	public SpriteText bestScore;
	public GameObject cafe;
	public GameObject gameOverTitle;
	public GameObject replayBtn;
	public GameObject starBtn;
	public GameObject creditsBtn;
	public GameObject backBtn;
	public AudioClip punchSound;
	public AudioClip scoreSound;
	public GameObject newAbility;
	public GameObject playBtn;
	public GameObject rateBtn;
	public GameObject restoreBtn;
	public GameObject leftBtn;
	public GameObject rightBtn;
	public GameObject gameLogo;
	public GameObject charityObj;
	public GameObject optionsBtn;
	public GameObject achievementsBtn;
	
	/// <summary>
	/// connectingObjs and connectingTexts form the connecting panel. ItunesError rewrites both
	/// texts and hides connectingObjs[2], so this array needs at least three entries.
	/// </summary>
	public GameObject[] connectingObjs;
	public SpriteText[] connectingTexts;
	public GameObject[] optionsObjs;
	public GameObject[] gameOverTexts;
	/// <summary>
	/// UpdateStats indexes these as 0 best score, 1 deaths, 2 pipes and 3 play time, so at least
	/// four entries are needed. FinishRotate mirrors all of them when the card turns.
	/// </summary>
	public SpriteText[] statsTexts;
	public GameObject bg;
	/// <summary>
	/// Background per panel: index 0 for statistics (ShowStats and the card's back face), 1 for
	/// score, 2 for options and 3 for connecting.
	/// </summary>
	public Texture[] bgTextures;
	public GameObject gameOverCard;
	/// <summary>
	/// Which face the card shows once the current flip ends. FlipCard toggles it before rotating,
	/// and FinishRotate reads it to pick the face to reveal.
	/// </summary>
	public bool isGameOver = true;
	/// <summary>
	/// CanFlip sets this near the end of GiveMedal's drop, and FlipCard does nothing until then.
	/// </summary>
	public bool canFlip;
	public GameObject shiny;
	public GameObject poeira;
	public GameObject poeiraSilver;
	
	/// <summary>
	/// Cleared when a flip starts and set again by CanClick when the second half rotation ends, so
	/// taps during a flip are ignored.
	/// </summary>
	public bool canClick = true;
	public GameObject statsCollider;
	
	/// <summary>
	/// Set in ShowScore on a new best, which makes MedalSound show poeira instead of poeiraSilver.
	/// </summary>
	public bool isGold;
	/// <summary>
	/// ShowOptions sets this and ShowConnecting and ShowStats clear it, so HideStats can tell
	/// whether options are being left.
	/// </summary>
	public bool isOptions = true;
	/// <summary>
	/// When true, ShowOptions leaves restoreBtn where it is instead of sliding it in.
	/// </summary>
	public bool isAndroid = true;
	
	public void Start () {
		
	}
	
	/// <summary>
	/// HideOptions runs first to slide the options panel away. The credits then fade in after 0.4 s
	/// and scroll from y -0.02 to 0 over 5 s.
	/// </summary>
	public void ShowCredits () {
		HideOptions();
		creditsText.SetActive (true);
		// Alpha is forced to 0 before the fade, so each showing starts from invisible.
		Color creditsColor = creditsText.renderer.material.color;
		creditsColor.a = 0;
		creditsText.renderer.material.color = creditsColor;
		
		iTween.FadeTo (creditsText, iTween.Hash("alpha", 1.0f, 
			"time", 2.0f, 
			"easetype", "easeInOutQuad", 
			"delay", 0.4f));
		// Resetting y here restarts the scroll from the bottom on every showing.
		Vector3 creditsPos = creditsText.transform.localPosition;
		creditsPos.y = -0.02f;
		creditsText.transform.localPosition = creditsPos;
		iTween.MoveTo (creditsText, iTween.Hash("y", 0f, 
			"time", 5.0f, 
			"delay", 0.5f, 
			"easetype", "linear", 
			"islocal", true));
		
		// The collider comes on a second after this call, so the text cannot be hit while it is
		// still fading in.
		Invoke("EnableCreditsCollider", 1.0f);
		
		iTween.MoveTo (cafe, iTween.Hash("y", -0.02674484f,
			"time", 0.5f,
			"easetype", "easeInBack",
			"islocal", true));
		
		// The pig is hidden for the credits, and ShowPlayBtn re-activates it.
		pigScript.gameObject.SetActive(false);
		
		if (locker != null)
			locker.SetActive(false);
	}
	
	public void EnableCreditsCollider () {
		creditsText.collider.enabled = true;
	}
	
	/// <summary>
	/// Stopping the tweens first cancels any fade or scroll still running, so it cannot fight the
	/// fade-out. The collider is cut so a second tap cannot start this again.
	/// </summary>
	public void HideCredits () {
		iTween.Stop(creditsText);
		creditsText.collider.enabled = false;
		
		// DisableCredits deactivates the object once alpha reaches 0. ShowPlayBtn is timed at 0.6
		// s, just after this 0.5 s fade.
		iTween.FadeTo(creditsText, iTween.Hash("alpha", 0f, 
			"time", 0.5f, 
			"oncompletetarget", gameObject, 
			"oncomplete", "DisableCredits"));
		
		Invoke("ShowPlayBtn", 0.6f);
	}
	
	public void DisableCredits() {
		iTween.Stop (creditsText);
		creditsText.SetActive (false);
	}
	
	/// <summary>
	/// Slides the options panel up to y 0.039 and its four buttons out to x ±0.026, with their
	/// colliders off. Unlike HideStats, it does not bring the menu back; ShowCredits later leads to
	/// HideCredits, which does that through ShowPlayBtn.
	/// </summary>
	public void HideOptions () {
		backBtn.collider.enabled = false;
		restoreBtn.collider.enabled = false;
		creditsBtn.collider.enabled = false;
		
		// Medal, score, best score and title are hidden again in case the score face was showing.
		Vector3 medalPos = medal.transform.localPosition;
		medalPos.z = -0.4f;
		medal.transform.localPosition = medalPos;
		score.renderer.enabled = false;
		bestScore.renderer.enabled = false;
		gameOverTitle.renderer.enabled = false;
		
		iTween.MoveTo (gameObject, iTween.Hash("y", 0.03919125f, 
			"time", 0.5f, 
			"easetype", "easeInQuad", 
			"islocal", true));
		
		iTween.MoveTo (creditsBtn, iTween.Hash("x", -0.02633539f, 
			"time", 0.5f, 
			"easetype", "easeInQuad", 
			"islocal", true));
		
		iTween.MoveTo (backBtn, iTween.Hash("x", -0.02633539f, 
			"time", 0.5f, 
			"easetype", "easeInQuad", 
			"islocal", true));
		
		iTween.MoveTo (starBtn, iTween.Hash("x", 0.02633539f, 
			"time", 0.5f, 
			"easetype", "easeInQuad", 
			"islocal", true));
		
		iTween.MoveTo (restoreBtn, iTween.Hash("x", 0.02633539f, 
			"time", 0.5f, 
			"easetype", "easeInQuad", 
			"islocal", true));
	}
	
	/// <summary>
	/// Same exit motion as HideOptions, plus the settings events and a ShowPlayBtn call. That call
	/// is invoked 0.4 s in, so the menu starts returning before the 0.5 s slide-out ends.
	/// </summary>
	public void HideStats () {
		backBtn.collider.enabled = false;
		restoreBtn.collider.enabled = false;
		creditsBtn.collider.enabled = false;
		
		// isOptions is true only when this panel came from ShowOptions, so the current settings
		// are posted and logged only when leaving options. The defaults must match those used where the
		// settings are read, such as sounds = 1 in MedalSound.
		if (isOptions) {
			StartCoroutine(SendEvent("noblood = " + PlayerPrefs.GetInt("noblood", 0)));
			StartCoroutine(SendEvent("sounds = " + PlayerPrefs.GetInt("sounds", 1)));
			StartCoroutine(SendEvent("secrets = " + PlayerPrefs.GetInt("secrets", 1)));
		}
		
		// GoogleAnalytics.instance is tested first because the log calls need a live instance.
		if (isOptions && GoogleAnalytics.instance) {
			GoogleAnalytics.instance.LogScreen("NoBlood=" + PlayerPrefs.GetInt("noblood", 0));
			GoogleAnalytics.instance.LogScreen("Sounds=" + PlayerPrefs.GetInt("sounds", 1));
			GoogleAnalytics.instance.LogScreen("Secrets=" + PlayerPrefs.GetInt("secrets", 1));
		}
		
		Invoke("ShowPlayBtn", 0.4f);
		
		Vector3 medalPos = medal.transform.localPosition;
		medalPos.z = -0.4f;
		medal.transform.localPosition = medalPos;
		score.renderer.enabled = false;
		bestScore.renderer.enabled = false;
		gameOverTitle.renderer.enabled = false;
		
		iTween.MoveTo (gameObject, iTween.Hash("y", 0.03919125f, 
			"time", 0.5f, 
			"easetype", "easeInQuad", 
			"islocal", true));
		
		iTween.MoveTo (creditsBtn, iTween.Hash("x", -0.02633539f, 
			"time", 0.5f, 
			"easetype", "easeInQuad", 
			"islocal", true));
		
		iTween.MoveTo (backBtn, iTween.Hash("x", -0.02633539f, 
			"time", 0.5f, 
			"easetype", "easeInQuad", 
			"islocal", true));
		
		iTween.MoveTo (starBtn, iTween.Hash("x", 0.02633539f, 
			"time", 0.5f, 
			"easetype", "easeInQuad", 
			"islocal", true));
		
		iTween.MoveTo (restoreBtn, iTween.Hash("x", 0.02633539f, 
			"time", 0.5f, 
			"easetype", "easeInQuad", 
			"islocal", true));
	}
	
	/// <summary>
	/// Reverses the slide-outs of ShowOptions, ShowStats and ShowConnecting. The menu colliders
	/// come back on, then each menu element eases back with easeOutBack over 0.5 s.
	/// </summary>
	public void ShowPlayBtn () {
		leftBtn.collider.enabled = true;
		rightBtn.collider.enabled = true;
		rateBtn.collider.enabled = true;
		playBtn.collider.enabled = true;
		optionsBtn.collider.enabled = true;
		achievementsBtn.collider.enabled = true;
		
		iTween.MoveTo (cafe, iTween.Hash("y", -0.02392483f,
			"time", 0.5f,
			"easetype", "easeOutBack",
			"islocal", true));
		
		pigScript.gameObject.SetActive(true);
		
		// GetInt without a default returns 0 for a missing key, so a level whose unlock key was
		// never written shows the locker.
		if (locker != null)
			if (PlayerPrefs.GetInt("AnimalUnlocked" + Application.loadedLevel) == 0)
				locker.SetActive(true);
		
		statsCollider.collider.enabled = true;
		
		// Move buttons
		iTween.MoveTo (playBtn, iTween.Hash("y", -0.1576147f, 
			"time", 0.5f, 
			"easetype", "easeOutBack", 
			"islocal", true));
		
		iTween.MoveTo (rateBtn, iTween.Hash("y", -0.2841024f, 
			"time", 0.5f, 
			"easetype", "easeOutBack", 
			"islocal", true));
		
		// newAbility and charityObj are optional and are skipped when unassigned, here and in each
		// slide-out.
		if (newAbility != null) {
			iTween.MoveTo (newAbility, iTween.Hash("x", 0.153538f, 
				"time", 0.5f, 
				"easetype", "easeOutBack", 
				"islocal", true));
		}
		
		iTween.MoveTo (leftBtn, iTween.Hash("x", -0.1790903f, 
			"time", 0.5f, 
			"easetype", "easeOutBack", 
			"islocal", true));
		
		iTween.MoveTo (rightBtn, iTween.Hash("x", 0.1790898f, 
			"time", 0.5f, 
			"easetype", "easeOutBack", 
			"islocal", true));
		
		iTween.MoveTo (gameLogo, iTween.Hash("y", 0.2488623f, 
			"time", 0.5f, 
			"easetype", "easeOutBack", 
			"islocal", true));
		
		iTween.MoveTo (optionsBtn, iTween.Hash("x", -0.1745923f, 
			"time", 0.5f, 
			"easetype", "easeOutBack", 
			"islocal", true));
		
		iTween.MoveTo (achievementsBtn, iTween.Hash("x", 0.1745923f, 
			"time", 0.5f, 
			"easetype", "easeOutBack", 
			"islocal", true));
		
		if (charityObj != null) {
			iTween.MoveTo (charityObj, iTween.Hash("y", 0.1748667f, 
				"time", 0.5f, 
				"easetype", "easeOutBack", 
				"islocal", true));
		}
	}
	
	public void UpdateStats () {
		// Keys carry Application.loadedLevel, so each level keeps its own counters.
		statsTexts[0].text = PlayerPrefs.GetInt("bestScore" + Application.loadedLevel).ToString();
		statsTexts[1].text = PlayerPrefs.GetInt("deaths" + Application.loadedLevel).ToString();
		statsTexts[2].text = PlayerPrefs.GetInt("pipes" + Application.loadedLevel).ToString();
		
		var timePlayed = PlayerPrefs.GetInt("time" + Application.loadedLevel);
		// timePlayed is whole seconds and the divisions are integer. For example, 3725 gives hour
		// 1, min 2 and seg 5, shown as 01:02:05. The 00 format pads to two digits but does not
		// cap, so 100 hours shows as 100.
		var hour = Mathf.FloorToInt(timePlayed / 3600);
		var min = Mathf.FloorToInt((timePlayed - (hour * 3600)) / 60);
		var seg = timePlayed - (hour * 3600) - (min * 60);
		statsTexts[3].text = hour.ToString("00") + ":" + min.ToString("00") + ":" + seg.ToString("00");
		
		// Each text re-applies its own color after the text change.
		for (var i = 0; i < statsTexts.Length; i++)
			statsTexts[i].SetColor(statsTexts[i].color);
	}
	
	/// <summary>
	/// Switches the connecting panel to an error message, hides connectingObjs[2] and moves the
	/// second line from y -0.056 to -0.078. ShowConnecting later restores the text, object and
	/// position.
	/// </summary>
	public void ItunesError () {
		connectingTexts[0].text = "Could not connect\nto Google Play";
		connectingTexts[1].text = "Please,\ntry again later";
		
		connectingTexts[0].SetColor(connectingTexts[0].color);
		connectingTexts[1].SetColor(connectingTexts[1].color);
		
		connectingObjs[2].SetActive(false);
		
		Vector3 textPos = connectingTexts[1].transform.localPosition;
		textPos.y = -0.077975f;
		connectingTexts[1].transform.localPosition = textPos;
	}
	
	/// <summary>
	/// Opens the connecting panel on background 3. It hides the stats, options and score faces and
	/// slides the whole menu off screen with iTween's default easing.
	/// </summary>
	public void ShowConnecting () {
		isOptions = false;
		backBtn.collider.enabled = true;
		statsCollider.collider.enabled = false;
		for (var i = 0; i < statsTexts.Length; i++)
			statsTexts[i].renderer.enabled = false;
		
		for (var i = 0; i < connectingObjs.Length; i++)
			connectingObjs[i].SetActive(true);
		
		connectingTexts[0].text = "Connecting to\nGoogle Play";
		connectingTexts[1].text = "it may take\n30 seconds";

		connectingTexts[0].SetColor(connectingTexts[0].color);
		connectingTexts[1].SetColor(connectingTexts[1].color);
		
		// The line's y is reset because ItunesError may have moved it.
		Vector3 textPos = connectingTexts[1].transform.localPosition;
		textPos.y = -0.0561982f;
		connectingTexts[1].transform.localPosition = textPos;
		
		bg.renderer.material.mainTexture = bgTextures[3];
		
		for (var i = 0; i < gameOverTexts.Length; i++)
			gameOverTexts[i].renderer.enabled = false;
		
		for (var i = 0; i < optionsObjs.Length; i++)
			optionsObjs[i].SetActive(false);
		
		if (charityObj != null) {
			iTween.MoveTo (charityObj, iTween.Hash("y", 0.5104427f, 
				"time", 0.5f, 
				"islocal", true));
		}
		
		if (newAbility != null) {
			iTween.MoveTo (newAbility, iTween.Hash("x", 0.41f, 
				"time", 0.5f, 
				"islocal", true));
		}
		
		iTween.MoveTo (rateBtn, iTween.Hash("y", -0.6539278f, 
			"time", 0.5f, 
			"islocal", true));

		iTween.MoveTo (playBtn, iTween.Hash("y", -0.5274401f, 
			"time", 0.5f, 
			"islocal", true));
		
		iTween.MoveTo (leftBtn, iTween.Hash("x", -0.35f, 
			"time", 0.5f, 
			"islocal", true));
		
		iTween.MoveTo (rightBtn, iTween.Hash("x", 0.35f, 
			"time", 0.5f, 
			"islocal", true));
		
		iTween.MoveTo (gameLogo, iTween.Hash("y", 0.5f, 
			"time", 0.5f, 
			"islocal", true));
		
		iTween.MoveTo (optionsBtn, iTween.Hash("x", -0.5f, 
			"time", 0.5f, 
			"islocal", true));
		
		iTween.MoveTo (achievementsBtn, iTween.Hash("x", 0.5f, 
			"time", 0.5f, 
			"islocal", true));
		

		Vector3 medalPos = medal.transform.localPosition;
		medalPos.z = -0.4f;
		medal.transform.localPosition = medalPos;
		score.renderer.enabled = false;
		bestScore.renderer.enabled = false;
		gameOverTitle.renderer.enabled = false;

		
		// The panel drops to y 0.0061, the same height ShowStats uses. Only backBtn is brought in,
		// after its y is snapped to the panel's button row.
		iTween.MoveTo (gameObject, iTween.Hash("y", 0.006093025f, 
			"time", 0.5f, 
			"easetype", "easeOutQuad", 
			"islocal", true));
		
		Vector3 backPos = backBtn.transform.localPosition;
		backPos.y = -0.01129818f;
		backBtn.transform.localPosition = backPos;
		
		iTween.MoveTo (backBtn, iTween.Hash("x", -0.005807833f, 
			"time", 0.5f, 
			"easetype", "easeOutQuad", 
			"islocal", true));
	}
	
	/// <summary>
	/// The menu colliders are turned off before the slide-out so hidden menu buttons cannot be
	/// tapped. isOptions is set here for HideStats.
	/// </summary>
	public void ShowOptions () {
		isOptions = true;
		backBtn.collider.enabled = true;
		restoreBtn.collider.enabled = true;
		creditsBtn.collider.enabled = true;
		statsCollider.collider.enabled = false;
		leftBtn.collider.enabled = false;
		rightBtn.collider.enabled = false;
		rateBtn.collider.enabled = false;
		playBtn.collider.enabled = false;
		optionsBtn.collider.enabled = false;
		achievementsBtn.collider.enabled = false;
		
		for (var i = 0; i < statsTexts.Length; i++)
			statsTexts[i].renderer.enabled = false;
		
		for (var i = 0; i < connectingObjs.Length; i++)
			connectingObjs[i].SetActive(false);
		
		bg.renderer.material.mainTexture = bgTextures[2];
		
		for (var i = 0; i < gameOverTexts.Length; i++)
			gameOverTexts[i].renderer.enabled = false;
		
		for (var i = 0; i < optionsObjs.Length; i++)
			optionsObjs[i].SetActive(true);
		
		if (charityObj != null) {
			iTween.MoveTo (charityObj, iTween.Hash("y", 0.5104427f, 
				"time", 0.5f, 
				"islocal", true));
		}
		
		if (newAbility != null) {
			iTween.MoveTo (newAbility, iTween.Hash("x", 0.41f, 
				"time", 0.5f, 
				"islocal", true));
		}
		
		iTween.MoveTo (rateBtn, iTween.Hash("y", -0.6539278f, 
			"time", 0.5f, 
			"islocal", true));

		iTween.MoveTo (playBtn, iTween.Hash("y", -0.5274401f, 
			"time", 0.5f, 
			"islocal", true));
		
		iTween.MoveTo (leftBtn, iTween.Hash("x", -0.35f, 
			"time", 0.5f, 
			"islocal", true));
		
		iTween.MoveTo (rightBtn, iTween.Hash("x", 0.35f, 
			"time", 0.5f, 
			"islocal", true));
		
		iTween.MoveTo (gameLogo, iTween.Hash("y", 0.5f, 
			"time", 0.5f, 
			"islocal", true));
		
		iTween.MoveTo (optionsBtn, iTween.Hash("x", -0.5f, 
			"time", 0.5f, 
			"islocal", true));
			
		iTween.MoveTo (achievementsBtn, iTween.Hash("x", 0.5f, 
			"time", 0.5f, 
			"islocal", true));
		

		Vector3 medalPos = medal.transform.localPosition;
		medalPos.z = -0.4f;
		medal.transform.localPosition = medalPos;
		score.renderer.enabled = false;
		bestScore.renderer.enabled = false;
		gameOverTitle.renderer.enabled = false;

		
		// This panel sits at y 0.0082 with its buttons at y -0.0092, slightly off the stats and
		// connecting layout.
		iTween.MoveTo (gameObject, iTween.Hash("y", 0.008150101f, 
			"time", 0.5f, 
			"easetype", "easeOutQuad", 
			"islocal", true));
		
		Vector3 backPos = backBtn.transform.localPosition;
		backPos.y = -0.009241104f;
		backBtn.transform.localPosition = backPos;
		Vector3 restorePos = restoreBtn.transform.localPosition;
		restorePos.y = -0.009241104f;
		restoreBtn.transform.localPosition = restorePos;
		
		iTween.MoveTo (creditsBtn, iTween.Hash("x", -0.005807833f, 
			"time", 0.5f, 
			"easetype", "easeOutQuad", 
			"islocal", true));
		
		iTween.MoveTo (backBtn, iTween.Hash("x", -0.005807833f, 
			"time", 0.5f, 
			"easetype", "easeOutQuad", 
			"islocal", true));
		
		if (!isAndroid) {
			iTween.MoveTo (restoreBtn, iTween.Hash("x", 0.005807833f, 
				"time", 0.5f, 
				"easetype", "easeOutQuad", 
				"islocal", true));
		}
	}
	
	public void ShowStats () {
		isOptions = false;
		StartCoroutine(SendEvent("Show Statistics"));
		backBtn.collider.enabled = true;
		starBtn.collider.enabled = true;
		statsCollider.collider.enabled = false;
		
		// UpdateStats runs before the texts are enabled, so they never show stale values.
		UpdateStats();
		
		for (var i = 0; i < statsTexts.Length; i++)
			statsTexts[i].renderer.enabled = true;
		
		for (var i = 0; i < connectingObjs.Length; i++)
			connectingObjs[i].SetActive(false);
		
		for (var i = 0; i < optionsObjs.Length; i++)
			optionsObjs[i].SetActive(false);
		
		bg.renderer.material.mainTexture = bgTextures[0];
		
		for (var i = 0; i < gameOverTexts.Length; i++)
			gameOverTexts[i].renderer.enabled = false;
		
		iTween.MoveTo (rateBtn, iTween.Hash("y", -0.6539278f, 
			"time", 0.5f, 
			"islocal", true));

		iTween.MoveTo (playBtn, iTween.Hash("y", -0.5274401f, 
			"time", 0.5f, 
			"islocal", true));
		
		if (charityObj != null) {
			iTween.MoveTo (charityObj, iTween.Hash("y", 0.5104427f, 
				"time", 0.5f, 
				"islocal", true));
		}
		
		if (newAbility != null) {
			iTween.MoveTo (newAbility, iTween.Hash("x", 0.41f, 
				"time", 0.5f, 
				"islocal", true));
		}
		
		iTween.MoveTo (leftBtn, iTween.Hash("x", -0.35f, 
			"time", 0.5f, 
			"islocal", true));
		
		iTween.MoveTo (rightBtn, iTween.Hash("x", 0.35f, 
			"time", 0.5f, 
			"islocal", true));
		
		iTween.MoveTo (gameLogo, iTween.Hash("y", 0.5f, 
			"time", 0.5f, 
			"islocal", true));
		
		iTween.MoveTo (optionsBtn, iTween.Hash("x", -0.5f, 
			"time", 0.5f, 
			"islocal", true));
			
		iTween.MoveTo (achievementsBtn, iTween.Hash("x", 0.5f, 
			"time", 0.5f, 
			"islocal", true));
		

		Vector3 medalPos = medal.transform.localPosition;
		medalPos.z = -0.4f;
		medal.transform.localPosition = medalPos;
		score.renderer.enabled = false;
		bestScore.renderer.enabled = false;
		gameOverTitle.renderer.enabled = false;

		
		iTween.MoveTo (gameObject, iTween.Hash("y", 0.006093025f, 
			"time", 0.5f, 
			"easetype", "easeOutQuad", 
			"islocal", true));
		
		Vector3 backPos = backBtn.transform.localPosition;
		backPos.y = -0.01129818f;
		backBtn.transform.localPosition = backPos;
		Vector3 starPos = starBtn.transform.localPosition;
		starPos.y = -0.01129818f;
		starBtn.transform.localPosition = starPos;
		
		iTween.MoveTo (backBtn, iTween.Hash("x", -0.005807833f, 
			"time", 0.5f, 
			"easetype", "easeOutQuad", 
			"islocal", true));
		
		iTween.MoveTo (starBtn, iTween.Hash("x", 0.005807833f, 
			"time", 0.5f, 
			"easetype", "easeOutQuad", 
			"islocal", true));
	}
	
	/// <summary>
	/// Shows the score face and starts the medal chain. The PlayerPrefs writes at the end run
	/// before AddScore, which is invoked 0.5 s later and relies on lastBestScore.
	/// </summary>
	public void ShowScore () {
		// Background
		bg.renderer.material.mainTexture = bgTextures[1];
		for (var i = 0; i < gameOverTexts.Length; i++)
			gameOverTexts[i].renderer.enabled = true;
		
		for (var i = 0; i < connectingObjs.Length; i++)
			connectingObjs[i].SetActive(false);
		
		for (var i = 0; i < optionsObjs.Length; i++)
			optionsObjs[i].SetActive(false);
		
		for (var i = 0; i < statsTexts.Length; i++)
			statsTexts[i].renderer.enabled = false;
		
		score.renderer.enabled = true;
		bestScore.renderer.enabled = true;
		gameOverTitle.renderer.enabled = true;
		
		// Animate medal
		Vector3 medalPos = medal.transform.localPosition;
		medalPos.z = -0.4f;
		medal.transform.localPosition = medalPos;
		
		// The comparison uses the stored best before it is overwritten below, and a score equal to
		// the best is not gold.
		if (PlayerPrefs.GetInt("bestScore" + Application.loadedLevel) < pigScript.score) {
			medal.renderer.material.mainTexture = medalTexture;
			isGold = true;
		}
		
		// A zero score skips the count-up and goes straight to GiveMedal after the same 0.5 s.
		if (pigScript.score == 0) {
			Invoke("GiveMedal", 0.5f);
		} else {
			Invoke("AddScore", 0.5f);
		}
		
		// Shows the best as stored before this run. UpdateScore replaces it during the count-up
		// once the count passes lastBestScore.
		bestScore.text = PlayerPrefs.GetInt("bestScore" + Application.loadedLevel).ToString();
		bestScore.SetColor(bestScore.color);
		
		
		
		iTween.MoveTo (gameObject, iTween.Hash("y", 0.004f, 
			"time", 0.5f, 
			"easetype", "easeOutQuad", 
			"islocal", true));
		
		Vector3 starPos = starBtn.transform.localPosition;
		starPos.y = -0.01339149f;
		starBtn.transform.localPosition = starPos;
		
		iTween.MoveTo (replayBtn, iTween.Hash("x", -0.005807833f, 
			"time", 0.5f, 
			"easetype", "easeOutQuad", 
			"islocal", true));
		
		iTween.MoveTo (starBtn, iTween.Hash("x", 0.005807833f, 
			"time", 0.5f, 
			"easetype", "easeOutQuad", 
			"islocal", true));
		
		// Example: with best 10 and score 15, lastBestScore becomes 10 and bestScore 15, so the
		// best label follows the count from 11 to 15. With best 10 and score 7, lastBestScore
		// becomes 7, the count never passes it and the label stays 10.
		if (pigScript.score > PlayerPrefs.GetInt("bestScore" + Application.loadedLevel)) {
			PlayerPrefs.SetInt("lastBestScore" + Application.loadedLevel, PlayerPrefs.GetInt("bestScore" + Application.loadedLevel));
			PlayerPrefs.SetInt("bestScore" + Application.loadedLevel, pigScript.score);
		} else {
			PlayerPrefs.SetInt("lastBestScore" + Application.loadedLevel, pigScript.score);
		}
	}
	
	public void AddScore () {
		// Tweens an integer from 0 to the score over 0.5 s, calling UpdateScore on each update and
		// GiveMedal at the end.
		iTween.ValueTo(gameObject,
			iTween.Hash("from", 0, 
				"to", pigScript.score, 
				"time", 0.5f, 
				"onupdate", "UpdateScore",
				"oncomplete", "GiveMedal"));
	}
	
	public void UpdateScore (int v) {
		score.text = v.ToString();
		score.SetColor(score.color);
		
		if (v > PlayerPrefs.GetInt("lastBestScore" + Application.loadedLevel)) {
			bestScore.text = v.ToString();
			bestScore.SetColor(bestScore.color);
		}
	}
	
	/// <summary>
	/// Drops the medal from z -0.4 toward the card over 1 s with a bounce. The sound lands at 0.3
	/// s, flipping unlocks at 0.9 s and the shine starts at 1 s.
	/// </summary>
	public void GiveMedal () {
		Invoke("MedalSound", 0.3f);
		iTween.MoveTo (medal, iTween.Hash("z", -0.001000404f, 
			"time", 1.0f, 
			"easetype", "easeOutBounce", 
			"islocal", true));
		Invoke("CanFlip", 0.9f);
		Invoke("Shiny", 1.0f);
	}
	
	public void MedalSound () {
		// The sounds setting defaults to 1, so audio plays unless a different value has been
		// stored.
		if (PlayerPrefs.GetInt("sounds", 1) == 1)
			AudioSource.PlayClipAtPoint(punchSound, Vector3.zero);
		if (isGold) poeira.SetActive(true); else poeiraSilver.SetActive(true);
	}
	
	public void CanFlip () {
		canFlip = true;
	}
	
	public void Shiny () {
		shiny.SetActive(true);
	}
	
	/// <summary>
	/// A flip is two half turns: this one turns the card edge-on (90 or -90), and FinishRotate
	/// swaps the faces and finishes at 0 or -180. isGameOver starts true, so the first flip goes to
	/// the statistics.
	/// </summary>
	public void FlipCard () {
		if (canFlip && canClick) {
			StartCoroutine(SendEvent("Flipped GameOver Card"));
			canClick = false;
			isGameOver = !isGameOver;
			if (isGameOver) {
				iTween.RotateTo (gameOverCard, iTween.Hash("y", 90, 
					"time", 0.5f, 
					"easetype", "easeInQuad", 
					"islocal", true,
					"oncompletetarget", gameObject, 
					"oncomplete", "FinishRotate"));
			} else {
				iTween.RotateTo (gameOverCard, iTween.Hash("y", -90, 
					"time", 0.5f, 
					"easetype", "easeInQuad", 
					"islocal", true,
					"oncompletetarget", gameObject, 
					"oncomplete", "FinishRotate"));
			}
		}
	}
	
	public void FinishRotate () {
		// This runs while the card is edge-on, so the face swap happens out of sight before the
		// second half turn.
		if (isGameOver) {
			shiny.SetActive(true);
			// Background
			bg.renderer.material.mainTexture = bgTextures[1];
			Vector3 bgAngles = bg.transform.localEulerAngles;
			bgAngles.y = 0;
			bg.transform.localEulerAngles = bgAngles;
			for (var i = 0; i < gameOverTexts.Length; i++)
				gameOverTexts[i].renderer.enabled = true;
			score.renderer.enabled = true;
			bestScore.renderer.enabled = true;
			
			// Negating x and z and turning each text by 180 keeps it readable on the back face.
			// Each flip negates again, so two flips restore the original positions.
			for (var i = 0; i < statsTexts.Length; i++) {
				statsTexts[i].renderer.enabled = false;
				Vector3 angles = statsTexts[i].transform.localEulerAngles;
				angles.y = 0;
				statsTexts[i].transform.localEulerAngles = angles;
				Vector3 pos = statsTexts[i].transform.localPosition;
				pos.x *= -1;
				pos.z *= -1;
				statsTexts[i].transform.localPosition = pos;
			}
			
			medal.renderer.enabled = true;
			
			iTween.RotateTo (gameOverCard, iTween.Hash("y", 0, 
				"time", 0.5f, 
				"easetype", "easeOutQuad", 
				"islocal", true,
				"oncompletetarget", gameObject, 
				"oncomplete", "CanClick"));
		} else {
			shiny.SetActive(false);
			// Stats are refreshed before being revealed on the back.
			UpdateStats();
			// Background
			bg.renderer.material.mainTexture = bgTextures[0];
			Vector3 bgAngles = bg.transform.localEulerAngles;
			bgAngles.y = 180;
			bg.transform.localEulerAngles = bgAngles;
			for (var i = 0; i < gameOverTexts.Length; i++)
				gameOverTexts[i].renderer.enabled = false;
			score.renderer.enabled = false;
			bestScore.renderer.enabled = false;
			
			for (var i = 0; i < statsTexts.Length; i++) {
				statsTexts[i].renderer.enabled = true;
				Vector3 angles = statsTexts[i].transform.localEulerAngles;
				angles.y = 180;
				statsTexts[i].transform.localEulerAngles = angles;
				Vector3 pos = statsTexts[i].transform.localPosition;
				pos.x *= -1;
				pos.z *= -1;
				statsTexts[i].transform.localPosition = pos;
			}
			
			medal.renderer.enabled = false;
			
			iTween.RotateTo (gameOverCard, iTween.Hash("y", -180, 
				"time", 0.5f, 
				"easetype", "easeOutQuad", 
				"islocal", true,
				"oncompletetarget", gameObject, 
				"oncomplete", "CanClick"));
		}
	}
	
	public void CanClick () {
		canClick = true;
	}
	
	/// <summary>
	/// Posts one named event with the current character and device details. Callers run it through
	/// StartCoroutine, which it needs because it is an iterator.
	/// </summary>
	public IEnumerator SendEvent (string @event) {
		var character = string.Empty;
		
		// Levels 1 to 6 map to a character name, and any other level sends an empty character
		// field.
		switch (Application.loadedLevel) {
			case 1:
				character = "mrpig";
				break;
			case 2:
				character = "mschicken";
				break;
			case 3:
				character = "mrbird";
				break;
			case 4:
				character = "mrfish";
				break;
			case 5:
				character = "mrtofu";
				break;
			case 6:
				character = "mscow";
				break;
		}
		var form = new WWWForm();
		form.AddField("character", character);
		form.AddField("username", SystemInfo.deviceName.ToString());
		form.AddField("device", SystemInfo.deviceModel.ToString());
		form.AddField("os", SystemInfo.operatingSystem.ToString());
		form.AddField("userid", SystemInfo.deviceUniqueIdentifier.ToString());
		form.AddField ("event", @event);
		
		var w = new WWW("https://studio.example/panel/insertEvent.php", form);
		// Waits for the request to finish, and the response is not read.
		yield return w;
	}
}
