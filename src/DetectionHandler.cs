using UnityEngine;
using Vuforia;

/// <summary>
/// Joins the AR tracker to the scene scripts: PlayAnimation is 1 while the printed image is
/// detected or tracked, and 0 once it is lost.
/// </summary>
public class DetectionHandler : MonoBehaviour, ITrackableEventHandler {

	// Registers with the TrackableBehaviour on the same object, so the tracker tells this one.
	void Start () {
		GetComponent<TrackableBehaviour>().RegisterTrackableEventHandler(this);
	}

	public void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus)
	{
		if (newStatus == TrackableBehaviour.Status.DETECTED ||
		    newStatus == TrackableBehaviour.Status.TRACKED ||
		    newStatus == TrackableBehaviour.Status.EXTENDED_TRACKED)
		{
			PlayerPrefs.SetInt("PlayAnimation", 1);
		}
		else
		{
			PlayerPrefs.SetInt("PlayAnimation", 0);
		}
	}
}
