/*
 * Checks that clicking the Website object prints one url line for the site.
 */
using UnityEngine;
using Xunit;

public class OpenURLTests : SceneTest
{
	[Fact]
	public void TapOpensTheWebsite ()
	{
		Start();
		Forget();
		Engine.Click(Find("Website"));
		Assert.Equal(new[] { "url http://www.games.example" }, Lines);
	}
}
