// Stand-in for the Unity engine's built-in components: Animation, Renderer and Material, Light,
// AudioSource, ParticleSystem, Canvas and UI Text. They keep the state the scripts set and read;
// nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
public class AnimationState {
    public float speed = 1;
    public float time;
    /// <summary>True while the clip plays.</summary>
    public bool enabled;
}

public class Animation : Behaviour {
    Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

    /// <summary>Adds a clip by name, as a scene is built.</summary>
    public void AddClip(string name) => states[name] = new AnimationState();

    /// <summary>The clip's state, or null when there is no such clip.</summary>
    public AnimationState this[string name] => states.TryGetValue(name, out var s) ? s : null;

    public bool isPlaying => states.Values.Any(s => s.enabled);

    /// <summary>Starts the clip; one already playing goes on where it is.</summary>
    public void Play(string name) {
        if (this[name] == null) Console.WriteLine("The animation state " + name + " could not be played because it couldn't be found!");
        else this[name].enabled = true;
    }

    public void Stop(string name) {
        if (this[name] == null) return;
        this[name].enabled = false;
        this[name].time = 0;
    }

    internal override void Tick() {
        foreach (var s in states.Values.Where(s => s.enabled)) s.time += Time.deltaTime * s.speed;
    }

    internal override Component CloneFor(GameObject owner) {
        var c = (Animation)base.CloneFor(owner);
        c.states = states.ToDictionary(p => p.Key, p => new AnimationState { speed = p.Value.speed, time = p.Value.time, enabled = p.Value.enabled });
        return c;
    }
}

public class Material {
    public Color color = new Color(1, 1, 1, 1);
}

public class Renderer : Component {
    /// <summary>This renderer's own material instances.</summary>
    public Material[] materials { get; set; } = { new Material() };

    public Material material { get => materials[0]; set => materials[0] = value; }
}

public class Light : Behaviour {
    public float intensity = 1;
}

public class AudioClip { }

public class AudioSource : Behaviour {
    bool paused;

    public bool isPlaying => enabled && !paused;
    public void Pause() => paused = true;
    public void UnPause() => paused = false;
}

public class ParticleSystem : Component {
    public bool isPlaying { get; private set; }
    public void Play() => isPlaying = true;
    public void Stop() => isPlaying = false;
}

public class Canvas : Behaviour { }
}

namespace UnityEngine.UI {
public class Text : Behaviour {
    public string text;
}
}
