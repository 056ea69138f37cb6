/*
 * Fades every material on this object's Renderer over two seconds. FadeIn and FadeOut start an
 * iTween value tween from 0 to 1 or from 1 to 0, and iTween calls setAlpha by name with each
 * value, which keeps each material's RGB and replaces only its alpha.
 */
using UnityEngine;

class FadeMaterials : MonoBehaviour {
    float time;
    float color;

    void Start () 
	{
    }

	void Update () 
	{
	}

    public void FadeOut()
    {
        iTween.ValueTo(gameObject, iTween.Hash("from", 1.0f, "to", 0.0f, "time", 2.0f, "easetype", "linear", "onupdate", "setAlpha"));
    }

    public void FadeIn()
    {
        iTween.ValueTo(gameObject, iTween.Hash("from", 0.0f, "to", 1.0f, "time", 2.0f, "easetype", "linear", "onupdate", "setAlpha"));
    }

    public void setAlpha(float newAlpha)
    {
        foreach (Material mat in GetComponent<Renderer>().materials)
        {
            mat.color = new Color(mat.color.r, mat.color.g, mat.color.b, newAlpha);
        }
    }
}
