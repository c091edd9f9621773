using System;
using UnityEngine;

[Serializable]
public class Pig : MonoBehaviour
{
	public GameObject[] menuObjs;
	
	public int score;
	
	// Begins a run: the score starts again and the menu is hidden.
	public void StartGame ()
	{
		score = 0;
		for (int i = 0; i < menuObjs.Length; i++)
			menuObjs[i].SetActive(false);
	}
}
