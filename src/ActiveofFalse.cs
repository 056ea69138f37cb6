using UnityEngine;

public class ActiveofFalse : MonoBehaviour
{
    public GameObject go;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Logs the object's own active flag every frame, whatever the state of its parents.
        print((go.activeSelf) ? "Active" : "Inactive");
    }
}
