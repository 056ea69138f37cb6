// Stand-in for the iTween tween library: Hash and ValueTo with linear easing, calling the
// "onupdate" method by name on the object's components each frame and ending exactly on "to".
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour {
    float from, to, duration, elapsed;
    string onupdate;

    public static Hashtable Hash(params object[] args) {
        var hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void ValueTo(GameObject target, Hashtable args) {
        var tween = target.AddComponent<iTween>();
        tween.from = Convert.ToSingle(args["from"]);
        tween.to = Convert.ToSingle(args["to"]);
        tween.duration = Convert.ToSingle(args["time"]);
        tween.onupdate = (string)args["onupdate"];
    }

    void Update() {
        elapsed += Time.deltaTime;
        float value = elapsed >= duration ? to : Mathf.Lerp(from, to, elapsed / duration);
        foreach (var c in gameObject.components.ToList()) Engine.Send(c, onupdate, value);
        if (elapsed >= duration) Destroy(this);
    }
}
