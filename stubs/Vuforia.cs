// Stand-in for the Vuforia AR SDK's tracker: a TrackableBehaviour whose handlers are told when the
// camera finds or loses the printed image. The host says so through SetStatus; there is no camera.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Vuforia {
public interface ITrackableEventHandler {
    void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
}

public class TrackableBehaviour : MonoBehaviour {
    public enum Status { NOT_FOUND, DETECTED, TRACKED, EXTENDED_TRACKED }

    readonly List<ITrackableEventHandler> handlers = new List<ITrackableEventHandler>();
    Status status;

    public void RegisterTrackableEventHandler(ITrackableEventHandler handler) => handlers.Add(handler);

    /// <summary>The host's call: the camera found or lost the target.</summary>
    public void SetStatus(Status newStatus) {
        var previous = status;
        status = newStatus;
        foreach (var handler in handlers.ToList()) handler.OnTrackableStateChanged(previous, newStatus);
    }
}
}
