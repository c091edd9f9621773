/*
 * Clicking this object's collider asks the assigned GameOverScreen to flip its card.
 */
using System;
using UnityEngine;

[Serializable]
public class FlipGameOverCard : MonoBehaviour {
    public GameOverScreen gameOverScreen;

    public virtual void Start() {
    }

    public virtual void OnMouseDown() {
        gameOverScreen.FlipCard();
    }

    public virtual void Main() {
    }
}
