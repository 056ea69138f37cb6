using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class AlphaFader : MonoBehaviour {
    public AlphaFader() {
    }
    public virtual void Update() {
        float a;
        Color q;
        float s;
        Color t;
        // Lowers alpha by one unit per second, independent of frame rate. Nothing clamps it, so it
        // keeps falling below zero every frame. Accessing material makes a per-renderer material
        // instance.
        a = this.GetComponent<Renderer>().material.color.a - Time.deltaTime / 1;
        q = this.GetComponent<Renderer>().material.color;
        s = a;
        q.a = s;
        t = q;
        this.GetComponent<Renderer>().material.color = t;
    }
    public virtual IEnumerator Fade(float time, float targetAlpha) {
        float t = 0;
        float currentAlpha = this.GetComponent<Renderer>().material.color.a;
        float v;
        Color w;
        float x;
        Color y;
        // t runs from 0 to 1; time of 2 seconds adds deltaTime/2 per frame. Update still lowers
        // alpha meanwhile.
        while (t <= 1) {
            float a = v = Mathf.Lerp(currentAlpha, targetAlpha, t);
            Color q = w = this.GetComponent<Renderer>().material.color;
            q.a = x = a;
            this.GetComponent<Renderer>().material.color = y = q;
            t += Time.deltaTime / time;
            yield return null;
        }
        // t usually overshoots 1, so the target is set exactly here.
        float z;
        float r = z = targetAlpha;
        Color aa;
        Color s = aa = this.GetComponent<Renderer>().material.color;
        float ab;
        s.a = ab = r;
        Color ac;
        this.GetComponent<Renderer>().material.color = ac = s;
    }
    public virtual void Main() {
    }
}
