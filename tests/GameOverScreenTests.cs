/*
 * Drives the game over screen through its score, medal, card flip, stats, options and credits
 * states. After fixed steps, it checks timed texts, textures, object activity, collider states and
 * positions. The ShowScore helper builds level 1, saves a best score, sets the pig's score and
 * then shows the score, so each score test starts from the same moment. Several tests call Forget
 * right before an action, so that Lines holds only what that action printed, including posts to
 * the screen's event address.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameOverScreenTests : SceneTest
{
	const string ScreenUrl = "https://studio.example/panel/insertEvent.php";

	/// <summary>
	/// Saves best under bestScore1 and sets Pig's score before showing the score; the tests read
	/// the results from saved prefs and scene objects.
	/// </summary>
	static GameOverScreen ShowScore (int best, int score)
	{
		Start();
		PlayerPrefs.SetInt("bestScore1", best);
		Get<Pig>("Pig").score = score;
		var screen = Get<GameOverScreen>("GameOverScreen");
		screen.ShowScore();
		return screen;
	}

	[Fact]
	public void NewRecordCountsUpAndDropsTheGoldMedal ()
	{
		// Score 3 beats best 2: the medal gets medalTexture, and the best is saved as 3 at once
		// with the old best 2 under lastBestScore1. The BestScore text still shows 2 until the
		// count finishes.
		var screen = ShowScore(2, 3);
		Assert.Equal("medalTexture", Texture("Medal"));
		Assert.Equal("2", Get<SpriteText>("BestScore").text);
		Assert.Equal(3, PlayerPrefs.GetInt("bestScore1"));
		Assert.Equal(2, PlayerPrefs.GetInt("lastBestScore1"));
		// After 1.1 s the count has reached 3 and BestScore follows; the punch sound comes only in
		// the next 0.3 s.
		Engine.Step(1.1f);
		Assert.Equal("3", Get<SpriteText>("Score").text);
		Assert.Equal("3", Get<SpriteText>("BestScore").text);
		Assert.DoesNotContain("sound punchSound", Lines);
		Engine.Step(0.3f);
		Assert.Contains("sound punchSound", Lines);
		Assert.True(Find("Poeira").activeSelf);
		Assert.False(Find("PoeiraSilver").activeSelf || screen.canFlip || Find("Shiny").activeSelf);
		// Flipping and the Shiny object wait until about 2.1 s after ShowScore (1.1 + 0.3 + 0.7).
		Engine.Step(0.7f);
		Assert.True(screen.canFlip && Find("Shiny").activeSelf);
		Assert.Equal(-0.001000404f, Find("Medal").transform.localPosition.z, 5);
	}

	[Fact]
	public void ScoreBelowTheBestKeepsTheBestAndGivesSilver ()
	{
		// Score 2 under best 5: there is no medal texture and the best stays 5, yet lastBestScore1
		// still takes the old best.
		ShowScore(5, 2);
		Assert.Null(Texture("Medal"));
		Assert.Equal(5, PlayerPrefs.GetInt("bestScore1"));
		Assert.Equal(2, PlayerPrefs.GetInt("lastBestScore1"));
		Engine.Step(1.4f);
		Assert.Equal("2", Get<SpriteText>("Score").text);
		Assert.Equal("5", Get<SpriteText>("BestScore").text);
		Assert.True(Find("PoeiraSilver").activeSelf);
		Assert.False(Find("Poeira").activeSelf);
	}

	[Fact]
	public void ZeroScoreDropsTheMedalWithoutCounting ()
	{
		// With score 0 the Score text is never written, while the silver dust still shows within
		// 0.85 s.
		ShowScore(0, 0);
		Engine.Step(0.85f);
		Assert.True(Find("PoeiraSilver").activeSelf);
		Assert.Null(Get<SpriteText>("Score").text);
	}

	[Fact]
	public void CardFlipsToTheStatsFaceAndBackOnlyOnceTheMedalHasLanded ()
	{
		// Stats are saved before the screen is built; time1 = 3725 s reads 01:02:05, since 3725 =
		// 3600 + 120 + 5.
		PlayerPrefs.SetInt("deaths1", 4);
		PlayerPrefs.SetInt("pipes1", 12);
		PlayerPrefs.SetInt("time1", 3725);
		ShowScore(9, 0);
		var card = Find("GameOverCard");
		// A click before the medal lands prints nothing and does not flip the card.
		Forget();
		Engine.Click(card);
		Assert.Empty(Lines);
		// 2.2 s covers the landing. The second of two quick clicks neither posts nor undoes the
		// flip, as the card's angle after 1.1 s shows.
		Engine.Step(2.2f);
		Forget();
		Engine.Click(card);
		Engine.Click(card);
		Assert.Equal(new[] { Post(ScreenUrl, "mrpig", "Flipped GameOver Card") }, Lines);
		Engine.Step(1.1f);
		var texts = Get<GameOverScreen>("GameOverScreen").statsTexts;
		Assert.Equal(new[] { "9", "4", "12", "01:02:05" }, texts.Select(t => t.text));
		Assert.All(texts, t => Assert.True(t.renderer.enabled));
		// On the stats face the texts sit at x -0.05 and z -0.01, turned 180 degrees about y.
		Assert.Equal(new[] { -0.05f, -0.01f }, new[] { texts[0].transform.localPosition.x, texts[0].transform.localPosition.z });
		Assert.Equal(180, texts[0].transform.localEulerAngles.y);
		Assert.Equal("bgTextures0", Texture("Bg"));
		Assert.Equal(180, Find("Bg").transform.localEulerAngles.y);
		Assert.False(Find("Medal").renderer.enabled);
		Assert.Equal(-180, card.transform.localEulerAngles.y, 3);
		Engine.Click(card);
		Engine.Step(1.1f);
		Assert.Equal("bgTextures1", Texture("Bg"));
		Assert.Equal(0, Find("Bg").transform.localEulerAngles.y);
		// Flipping back restores bgTextures1 and moves the texts to the opposite x and z, 0.05 and
		// 0.01.
		Assert.Equal(new[] { 0.05f, 0.01f }, new[] { texts[0].transform.localPosition.x, texts[0].transform.localPosition.z });
		Assert.True(Find("Medal").renderer.enabled);
		Assert.Equal(0, card.transform.localEulerAngles.y, 3);
	}

	[Fact]
	public void StatsScreenFillsTheTextsAndBringsInBackAndStar ()
	{
		Start();
		// ShowStats is called directly, without ShowScore; best 7 and time 59 s fill StatsText0
		// and StatsText3.
		PlayerPrefs.SetInt("bestScore1", 7);
		PlayerPrefs.SetInt("time1", 59);
		Forget();
		Get<GameOverScreen>("GameOverScreen").ShowStats();
		Assert.Equal(new[] { Post(ScreenUrl, "mrpig", "Show Statistics") }, Lines);
		Assert.Equal("7", Get<SpriteText>("StatsText0").text);
		Assert.Equal("00:00:59", Get<SpriteText>("StatsText3").text);
		Assert.True(Find("StatsText0").renderer.enabled);
		Assert.Equal("bgTextures0", Texture("Bg"));
		Assert.True(Find("BackBtn").collider.enabled && Find("StarBtn").collider.enabled);
		Assert.False(Find("StatsCollider").collider.enabled || Find("NoBlood").activeSelf);
		Engine.Step(0.6f);
		// After 0.6 s the Back and Star buttons sit at opposite x offsets of the same size.
		Assert.Equal(-0.005807833f, Find("BackBtn").transform.localPosition.x, 5);
		Assert.Equal(0.005807833f, Find("StarBtn").transform.localPosition.x, 5);
		Assert.Equal(-0.5274401f, Find("PlayBtn").transform.localPosition.y, 5);
	}

	[Fact]
	public void LeavingOptionsPostsAndLogsTheSettingsAndBringsBackTheButtons ()
	{
		Start();
		var screen = Get<GameOverScreen>("GameOverScreen");
		screen.ShowOptions();
		Assert.True(Find("NoBlood").activeSelf && Find("Sounds").activeSelf && Find("Secrets").activeSelf);
		Assert.Equal("bgTextures2", Texture("Bg"));
		Assert.False(Find("PlayBtn").collider.enabled || Find("StatsCollider").collider.enabled);
		Forget();
		// Leaving options first posts, then logs analytics for, each of the three settings at
		// their defaults: noblood 0, sounds 1, secrets 1.
		screen.HideStats();
		Assert.Equal(new[] {
			Post(ScreenUrl, "mrpig", "noblood = 0"), Post(ScreenUrl, "mrpig", "sounds = 1"), Post(ScreenUrl, "mrpig", "secrets = 1"),
			"analytics NoBlood=0", "analytics Sounds=1", "analytics Secrets=1" }, Lines);
		// The button colliders return within 0.5 s; the PlayBtn position settles after another 0.5
		// s.
		Engine.Step(0.5f);
		Assert.All(new[] { "PlayBtn", "LeftBtn", "RightBtn", "RateBtn", "OptionsBtn", "AchievementsBtn", "StatsCollider" },
			name => Assert.True(Find(name).collider.enabled));
		Engine.Step(0.5f);
		Assert.Equal(-0.1576147f, Find("PlayBtn").transform.localPosition.y, 5);
	}

	[Fact]
	public void LeavingStatsPostsAndLogsNoSettings ()
	{
		Start();
		var screen = Get<GameOverScreen>("GameOverScreen");
		screen.ShowStats();
		Forget();
		// Unlike leaving options, leaving stats prints nothing.
		screen.HideStats();
		Assert.Empty(Lines);
	}

	[Fact]
	public void CreditsFadeInScrollAndLeaveForTheMainButtons ()
	{
		Start();
		var screen = Get<GameOverScreen>("GameOverScreen");
		var credits = screen.creditsText;
		screen.ShowCredits();
		Assert.True(credits.activeSelf);
		// Credits start fully transparent, with no collider until about 1 s, and Pig and Locker
		// are hidden.
		Assert.Equal(0, credits.renderer.material.color.a);
		Assert.False(Find("Pig").activeSelf || Find("Locker").activeSelf);
		Engine.Step(0.95f);
		Assert.False(credits.collider.enabled);
		Engine.Step(0.1f);
		Assert.True(credits.collider.enabled);
		Engine.Step(5f);
		Assert.Equal(1, credits.renderer.material.color.a, 3);
		Assert.Equal(0, credits.transform.localPosition.y, 5);
		// HideCredits turns the collider off at once; within 0.7 s the object goes inactive and
		// Pig, Locker and PlayBtn come back.
		screen.HideCredits();
		Assert.False(credits.collider.enabled);
		Engine.Step(0.7f);
		Assert.False(credits.activeSelf);
		Assert.True(Find("Pig").activeSelf && Find("Locker").activeSelf && Find("PlayBtn").collider.enabled);
	}

	[Fact]
	public void LockerStaysAwayOnceTheAnimalIsBought ()
	{
		Start();
		// With the purchase paid and Play clicked, hiding the credits leaves the Locker inactive.
		GoogleIAB.paid = true;
		Engine.Click(Find("PlayBtn"));
		var screen = Get<GameOverScreen>("GameOverScreen");
		screen.ShowCredits();
		screen.HideCredits();
		Engine.Step(0.7f);
		Assert.False(Find("Locker").activeSelf);
	}
}
