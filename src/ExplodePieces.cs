/*
 * Pushes a physics piece away as soon as it starts. By default it gets a light blast from the
 * player's position. When explodePointParent is set, it instead gets an upward push, random spin
 * and a stronger blast from a randomly jittered point near its parent.
 */
using System;

[Serializable]
public class ExplodePieces : UnityEngine.MonoBehaviour {
    public float explodePointParentForce;
    public float relativeForceY;
    public bool explodePointParent;

    public ExplodePieces() {
        explodePointParentForce = 500F;
        relativeForceY = 20F;
    }

    public virtual void Start() {
        // Invoke looks DelayExplosion up by name 0.01 seconds later, so renaming that method
        // silently disables this branch.
        if (explodePointParent) Invoke("DelayExplosion", 0.01F);
        else this.rigidbody.AddExplosionForce(40F, UnityEngine.GameObject.FindGameObjectWithTag("Player").transform.position, 0F, 0F);
    }

    public virtual void Destroy() {
        UnityEngine.Object.Destroy(this.gameObject);
    }

    public virtual void DelayExplosion() {
        this.rigidbody.AddRelativeForce(new UnityEngine.Vector3(0F, relativeForceY, 0F));
        this.rigidbody.AddTorque(new UnityEngine.Vector3(UnityEngine.Random.Range(-100, 100), UnityEngine.Random.Range(-100, 100), UnityEngine.Random.Range(-100, 100)));
        this.rigidbody.AddExplosionForce(explodePointParentForce, this.transform.parent.transform.position + new UnityEngine.Vector3(UnityEngine.Random.Range(-1.0F, 1.0F), UnityEngine.Random.Range(-1.0F, 1.0F), UnityEngine.Random.Range(-1.0F, 1.0F)), 0F, 0F);
    }

    public virtual void Main() {
    }
}
