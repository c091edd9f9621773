/*
 * Checks the Manager's startup: the 60 fps target and the ordered analytics, banner, billing,
 * sign-in and opening-post lines. It also checks that NoBanner suppresses all banner output, and
 * that SendEvent on three components posts to three addresses with the level's character.
 */
using UnityEngine;
using Xunit;

public class ManagerTests : SceneTest
{
	const string ManagerUrl = "https://games.example/panel/insertEvent.php";

	[Fact]
	public void GameStartLogsCreatesTheBannerSignsInAndPostsTheOpening ()
	{
		Start();
		Assert.Equal(60, Application.targetFrameRate);
		Assert.Equal(new[] {
			"analytics Game Start", "banner created smartBanner BottomCenter", "banner refreshed", "banner shown",
			"billing init GOOGLE_PLAY_PUBLIC_KEY", "play games init PLAY_GAMES_CLIENT_ID", "play games sign-in",
			Post(ManagerUrl, "none", "Opened Game") }, Lines);
	}

	[Fact]
	public void BannerHidesAndShowsAgain ()
	{
		Start();
		var manager = Get<Manager>("Manager");
		Forget();
		manager.HideBanner();
		manager.ShowBanner();
		// Showing again refreshes before showing, in the same order as at start.
		Assert.Equal(new[] { "banner hidden", "banner refreshed", "banner shown" }, Lines);
	}

	[Fact]
	public void NoBannerSkipsCreatingAndShowingTheBanner ()
	{
		// Set before Start, so it is in place when the scene starts.
		PlayerPrefs.SetInt("NoBanner", 1);
		Start();
		Assert.DoesNotContain(Lines, l => l.StartsWith("banner"));
		Forget();
		Get<Manager>("Manager").ShowBanner();
		Assert.Empty(Lines);
	}

	[Fact]
	public void UsageEventsPostTheLevelsCharacterToEachAddress ()
	{
		// Level 2 gives the character mschicken in all three posts, each going to its component's
		// own address.
		Start(2);
		Forget();
		var manager = Get<Manager>("Manager");
		manager.StartCoroutine(manager.SendEvent("Tapped"));
		var button = Get<BtnPlay>("PlayBtn");
		button.StartCoroutine(button.SendEvent("Tapped"));
		var screen = Get<GameOverScreen>("GameOverScreen");
		screen.StartCoroutine(screen.SendEvent("Tapped"));
		Assert.Equal(new[] {
			Post(ManagerUrl, "mschicken", "Tapped"),
			Post("https://privovex.example/cafepanel/insertEvent.php", "mschicken", "Tapped"),
			Post("https://studio.example/panel/insertEvent.php", "mschicken", "Tapped") }, Lines);
	}

	[Fact]
	public void LevelWithoutAnAnimalSendsAnEmptyCharacter ()
	{
		// Level 7 has no animal, so the character field is empty.
		Start(7);
		Forget();
		var manager = Get<Manager>("Manager");
		manager.StartCoroutine(manager.SendEvent("Tapped"));
		Assert.Equal(new[] { Post(ManagerUrl, "", "Tapped") }, Lines);
	}
}
