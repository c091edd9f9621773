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
		Engine.Step(0.25f);
		Assert.Equal(0.9f, button.transform.localScale.x, 4);
		Assert.Equal(heard, Lines.Contains("sound sound"));
		button.OnMouseExit();
		Engine.Step(0.25f);
		Assert.Equal(1f, button.transform.localScale.x, 4);
	}
}
