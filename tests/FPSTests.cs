/*
 * Checks that the rate text appears only after half a second of frames, and that without a GUIText
 * the component prints a message and disables itself.
 */
using UnityEngine;
using Xunit;

public class FPSTests : SceneTest
{
	[Fact]
	public void ShowsTheAverageRateEveryHalfSecond ()
	{
		Start();
		Assert.Null(Get<GUIText>("FPS").text);
		Engine.Step(0.5f);
		Assert.Equal("60.00", Get<GUIText>("FPS").text);
	}

	[Fact]
	public void WithoutAGUITextItSaysSoAndTurnsOff ()
	{
		var fps = new GameObject("Bare").AddComponent<FPS>();
		Engine.Step(1f / 60);
		Assert.Equal(new[] { "FramesPerSecond needs a GUIText component!" }, Lines);
		Assert.False(fps.enabled);
	}
}
