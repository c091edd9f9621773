/*
 * Turns this object every frame to face the main camera around the vertical axis only, while
 * canLook is true; CanLook turns it back on.
 */
using System;
using UnityEngine;

[Serializable]
public class LookAtCamera : MonoBehaviour
{
    public bool canLook = true;

    public void Start()
    {
    }

    public void Update()
    {
        if(canLook == true){
            var offset = Camera.main.transform.position -transform.position;
            // Keeping only the height gap puts the look target at the camera's x and z and at this
            // object's own height, so it never tilts.
            offset.x = offset.z = 0;
 
            transform.LookAt(Camera.main.transform.position - offset);
        }
    }

    public void CanLook ()
    {
        canLook = true;
    }
}
