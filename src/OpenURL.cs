/*
 * Opens a fixed website in the system browser when this object's collider is clicked.
 */
using System;
using UnityEngine;

[Serializable]
public class OpenURL : MonoBehaviour
{
    public void Start ()
    {
		
	}
    public void OnMouseDown ()
    {
        Application.OpenURL("http://www.games.example");
    }
}
