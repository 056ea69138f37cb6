using UnityEngine;

/// <summary>
/// Has no behaviour of its own, so attaching it changes nothing at runtime.
/// </summary>
public class Enabler : MonoBehaviour {


    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }
}
