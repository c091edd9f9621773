/*
 * Checks the pieces' velocities at start and after one frame, and that Destroy removes the piece's
 * object from the scene.
 */
using UnityEngine;
using Xunit;

public class ExplodePiecesTests : SceneTest
{
	[Fact]
	public void PiecesBurstFromTheirParentOrArePushedFromThePlayer ()
	{
		Start();
		Assert.Equal(new Vector3(0, 0, 0.8f).ToString(), Get<Rigidbody>("Piece").velocity.ToString());
		Assert.Equal(0, Get<Rigidbody>("Piece0").velocity.magnitude);
		Engine.Step(1f / 60);
		// Piece0 and Piece1 move in opposite x directions after the step.
		Assert.True(Get<Rigidbody>("Piece0").velocity.x > 0);
		Assert.True(Get<Rigidbody>("Piece1").velocity.x < 0);
		Assert.True(Get<Rigidbody>("Piece0").velocity.magnitude > 9);
		Get<ExplodePieces>("Piece0").Destroy();
		Assert.Null(GameObject.Find("Piece0"));
	}
}
