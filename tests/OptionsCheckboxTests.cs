/*
 * Checks the checkbox textures after start and that a tap flips the texture and the saved value. A
 * sound plays only when Sounds was on before the tap. An unknown id keeps its on flag and gets no
 * texture.
 */
using UnityEngine;
using Xunit;

public class OptionsCheckboxTests : SceneTest
{
	[Fact]
	public void TapFlipsAndSavesWithTheSoundOnlyWhileSoundsWasOn ()
	{
		Start();
		Assert.Equal(new[] { "off", "on", "on" }, new[] { Texture("NoBlood"), Texture("Sounds"), Texture("Secrets") });
		Forget();
		Engine.Click(Find("Sounds"));
		Assert.Equal(new[] { "sound sound" }, Lines);
		Assert.Equal("off", Texture("Sounds"));
		Assert.Equal(0, PlayerPrefs.GetInt("sounds", 1));
		Forget();
		Engine.Click(Find("NoBlood"));
		// The NoBlood tap is silent because the tap above turned Sounds off.
		Assert.Empty(Lines);
		Assert.Equal("on", Texture("NoBlood"));
		Assert.Equal(1, PlayerPrefs.GetInt("noblood"));
	}

	[Fact]
	public void StartShowsTheSavedStateAndLeavesOtherIdsAsSet ()
	{
		PlayerPrefs.SetInt("noblood", 1);
		PlayerPrefs.SetInt("sounds", 0);
		PlayerPrefs.SetInt("secrets", 0);
		var other = new GameObject("Music");
		other.AddComponent<Renderer>();
		var checkbox = other.AddComponent<OptionsCheckbox>();
		checkbox.id = "music";
		checkbox.on = true;
		Start();
		Assert.Equal(new[] { "on", "off", "off" }, new[] { Texture("NoBlood"), Texture("Sounds"), Texture("Secrets") });
		Assert.True(checkbox.on);
		Assert.Null(Texture("Music"));
	}
}
