/*
 * Fades a renderer's material alpha, both steadily every frame and through a coroutine that moves
 * it to a target over a given time.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class AlphaFader : MonoBehaviour {
    public virtual void Update() {
        Color color = this.GetComponent<Renderer>().material.color;
        // Drops alpha one unit per second of frame time.
        color.a = color.a - Time.deltaTime / 1;
        this.GetComponent<Renderer>().material.color = color;
    }
    public virtual IEnumerator Fade(float time, float targetAlpha) {
        float t = 0;
        float currentAlpha = this.GetComponent<Renderer>().material.color.a;
        while (t <= 1) {
            Color color = this.GetComponent<Renderer>().material.color;
            color.a = Mathf.Lerp(currentAlpha, targetAlpha, t);
            this.GetComponent<Renderer>().material.color = color;
            // With time 2, t gains half of each frame's deltaTime, so the loop spans about two
            // seconds.
            t += Time.deltaTime / time;
            yield return null;
        }
        // The last pass may have stopped short of t equal to 1, so the exact target is set here.
        Color target = this.GetComponent<Renderer>().material.color;
        target.a = targetAlpha;
        this.GetComponent<Renderer>().material.color = target;
    }
    public virtual void Main() {
    }
}
