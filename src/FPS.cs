/*
 * Averages per-frame rates over each updateInterval and writes them, with two decimals, to the
 * attached GUIText; without one it disables itself.
 */
using System;

[Serializable]
public class FPS : UnityEngine.MonoBehaviour {
    public float updateInterval;
    float accum; // FPS accumulated over the interval
    int frames; // Frames drawn over the interval
    float timeleft; // Left time for current interval

    public FPS() {
        updateInterval = 0.5F;
    }

    public virtual void Start() {
        if (!this.guiText) {
            UnityEngine.MonoBehaviour.print("FramesPerSecond needs a GUIText component!");
            this.enabled = false;
        } else this.timeleft = this.updateInterval;
    }

    public virtual void Update() {
        this.timeleft -= UnityEngine.Time.deltaTime;
        // timeScale divided by the scaled deltaTime gives frames per real second; e.g. timeScale
        // 0.5 and deltaTime 0.01 add 50.
        this.accum += UnityEngine.Time.timeScale / UnityEngine.Time.deltaTime;
        ++this.frames;
        if (this.timeleft > 0.0) return;
        this.guiText.text = (accum / frames).ToString("f2");
        this.timeleft = updateInterval;
        this.accum = 0.0F;
        this.frames = 0;
    }

    public virtual void Main() {
    }
}
