using System.Linq;
using UnityEngine;
using Xunit;

public class BtnPlayTests : SceneTest
{
	[Theory]
	[InlineData(1, true)]
	[InlineData(0, false)]
	public void PressShrinksTheButtonAndPlaysTheLockedSoundWhenSoundsAreOn (int sounds, bool heard)
	{
		PlayerPrefs.SetInt("sounds", sounds);
		Start();
		var button = Get<BtnPlay>("PlayBtn");
		Forget();
		button.OnMouseDown();
		// 0.25 s is 15 frames of Engine.Step.
		Engine.Step(0.25f);
		Assert.Equal(0.9f, button.transform.localScale.x, 4);
		Assert.Equal(heard, Lines.Contains("sound sound"));
		button.OnMouseExit();
		Engine.Step(0.25f);
		Assert.Equal(1f, button.transform.localScale.x, 4);
	}

	[Fact]
	public void UnpaidPurchaseShowsTheErrorAndStaysLocked ()
	{
		// At level 3 with paid false, the store stub raises purchaseFailedEvent, and
		// PurchaseListener sends ItunesError to the game over screen.
		Start(3);
		Forget();
		Engine.Click(Find("PlayBtn"));
		Assert.Contains("purchase com.privovex.mrbird: unpaid", Lines);
		Assert.Equal("Could not connect\nto Google Play", Get<SpriteText>("ConnectingText0").text);
		Assert.Equal("Please,\ntry again later", Get<SpriteText>("ConnectingText1").text);
		Assert.True(Find("ConnectingObj0").activeSelf);
		Assert.False(Find("ConnectingObj2").activeSelf);
		Assert.Equal("bgTextures3", Texture("Bg"));
		Assert.True(Get<BtnPlay>("PlayBtn").playIsLocked);
		Assert.True(Find("Locker").activeSelf);
		Assert.Equal("locked", Texture("PlayBtn"));
		Assert.Equal(0, PlayerPrefs.GetInt("AnimalUnlocked3"));
	}

	void BuyPaid ()
	{
		GoogleIAB.paid = true;
		Engine.Click(Find("PlayBtn"));
		GoogleIAB.paid = false;
	}

	[Fact]
	public void PaidPurchaseUnlocksWithTheCelebration ()
	{
		Start();
		Forget();
		BuyPaid();
		Assert.Equal(new[] { "sound sound", "purchase com.privovex.mrpig: paid", "analytics Pig Unlocked", "banner hidden", "sound cashSound" }, Lines);
		Assert.Equal(1, PlayerPrefs.GetInt("NoBanner"));
		Assert.Equal(1, PlayerPrefs.GetInt("AnimalUnlocked1"));
		Assert.Equal("btnPlayTexture", Texture("PlayBtn"));
		Assert.False(Find("Locker").activeSelf || Find("Price").activeSelf || Find("CharityObj").activeSelf);
		// 3.1 s rounds to 186 frames, enough for the applause and the six fireworks.
		Engine.Step(3.1f);
		Assert.Contains("sound applausesSound", Lines);
		Assert.Equal(6, Lines.Count(l => l.StartsWith("sound fireworksSound")));
		Assert.Equal(6, Engine.objects.Count(o => o.name == "Firework(Clone)"));
	}

	[Fact]
	public void SavedUnlockStartsUnlockedWithoutCelebrationOrBanner ()
	{
		Start();
		BuyPaid();
		// Clear destroys every object and drops every pending call, but PlayerPrefs keeps
		// AnimalUnlocked1 and NoBanner, so the rebuilt scene starts unlocked.
		Engine.Clear();
		Forget();
		Start();
		Engine.Step(3.1f);
		Assert.Contains("analytics Pig Unlocked", Lines);
		Assert.DoesNotContain(Lines, l => l.StartsWith("banner created") || l.StartsWith("sound"));
		Assert.False(Get<BtnPlay>("PlayBtn").playIsLocked);
		Assert.Equal("btnPlayTexture", Texture("PlayBtn"));
		Assert.DoesNotContain(Engine.objects, o => o.name == "Firework(Clone)");
	}

	[Theory]
	[InlineData(1, "Pig", 1)]
	[InlineData(2, "Chicken", 0)]
	public void PlayingAnUnlockedAnimalStartsTheGame (int level, string animal, int plays)
	{
		Start(level);
		BuyPaid();
		var pig = Get<Pig>("Pig");
		// A nonzero score shows that playing resets it, as Pig.StartGame does.
		pig.score = 4;
		Forget();
		Engine.Click(Find("PlayBtn"));
		Assert.Equal("analytics " + animal + " Play", Lines[0]);
		Assert.StartsWith("sound soundsPlay", Lines[1]);
		Assert.Equal(level, PlayerPrefs.GetInt("LastAnimal"));
		Assert.Equal(plays, PlayerPrefs.GetInt("nPlays"));
		Assert.Equal(0, pig.score);
		Assert.False(Find("LeftBtn").collider.enabled || Find("RightBtn").collider.enabled || Find("PlayBtn").collider.enabled);
		Assert.All(pig.menuObjs, o => Assert.False(o.activeSelf));
		Assert.False(Find("StatsCollider").activeSelf);
	}
}
