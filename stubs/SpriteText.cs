// Stand-in for the sprite text component of the game's text plug-in: it keeps the text and its
// colour, and draws nothing.
using UnityEngine;

public class SpriteText : MonoBehaviour
{
	public string text;
	public Color color = new Color(1, 1, 1, 1);

	public void SetColor (Color c)
	{
		color = c;
	}
}
