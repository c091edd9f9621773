/*
 * Checks that the sprite yaws toward the camera, stays put while canLook is false, and turns again
 * one frame after CanLook.
 */
using UnityEngine;
using Xunit;

public class LookAtCameraTests : SceneTest
{
	[Fact]
	public void TurnsAboutItsVerticalAxisToFaceTheCameraWhileItCanLook ()
	{
		Start();
		var sprite = Get<LookAtCamera>("Sprite");
		// The sprite at (5, 0, 0) and the camera at (0, 1, -10): it turns to (-5, 0, -10).
		Assert.Equal(-153.435f, sprite.transform.localEulerAngles.y, 2);
		Assert.Equal(0, sprite.transform.localEulerAngles.x);
		sprite.canLook = false;
		Find("Camera").transform.localPosition = new Vector3(5, 1, 10);
		Engine.Step(0.1f);
		Assert.Equal(-153.435f, sprite.transform.localEulerAngles.y, 2);
		sprite.CanLook();
		Engine.Step(1f / 60);
		// The camera now at (5, 1, 10) lies straight ahead along +z from the sprite, so the yaw
		// becomes 0.
		Assert.Equal(0, sprite.transform.localEulerAngles.y, 2);
	}
}
