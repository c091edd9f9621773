/*
 * Shows a two-state checkbox bound to the PlayerPrefs key in id. Start reads the saved state, and
 * each click flips it and saves it again. textures[0] is shown for off and textures[1] for on.
 */
using System;
using UnityEngine;

[Serializable]
public class OptionsCheckbox : MonoBehaviour
{
    public AudioClip sound;
    public string id = string.Empty;
    public Texture[] textures;
    public bool on;

    public void Start()
    {
        // The fallback differs by key: noblood starts off (0), while sounds and secrets start on
        // (1). Any other id leaves the texture and on as set in the editor.
        if (id == "noblood")
        {
            if (PlayerPrefs.GetInt(id, 0) == 0)
            { 
                renderer.material.mainTexture = textures[0];
                on = false;
            }
            else
            {
                renderer.material.mainTexture = textures[1];
                on = true;
            }
        }
        else if (id == "sounds")
        {
            if (PlayerPrefs.GetInt(id, 1) == 0)
            {
                renderer.material.mainTexture = textures[0];
                on = false;
            }
            else
            {                
                renderer.material.mainTexture = textures[1];
                on = true;
            }
        }
        else if (id == "secrets")
        {
            if (PlayerPrefs.GetInt(id, 1) == 0)
            { 
                renderer.material.mainTexture = textures[0];
                on = false;
            }
            else
            {
                renderer.material.mainTexture = textures[1];
                on = true;
            }
        }
    }
    
    public void OnMouseDown()
    {   
        // For the sounds box this reads the value before the toggle. So with nothing saved, the
        // first click plays the sound, sets on to false and saves 0.
        if (PlayerPrefs.GetInt("sounds", 1) == 1)
            AudioSource.PlayClipAtPoint(sound, Vector3.zero);
    
        // Clicks toggle and save for every id, even one that Start does not recognise.
        on = !on;
        
        if (on)
        {
            renderer.material.mainTexture = textures[1];            
            PlayerPrefs.SetInt(id, 1);
        }
        else
        {
            renderer.material.mainTexture = textures[0];
            PlayerPrefs.SetInt(id, 0);
        }
    }
}
