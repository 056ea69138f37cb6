using UnityEngine;
using System.Collections;

public class CharacterAnimation : MonoBehaviour {
    public Animation anim;

    void Start () {
        // "run" plays at a tenth of its normal speed.
        anim["run"].speed = 0.1f;
        anim.Play("run");
    }

	void Update () 
	{
    }

    public void PlayAnimation()
    {
        // The fade-in runs for two seconds; DoFadeOut starts the fade-out after it.
        GetComponent<FadeMaterials>().FadeIn();
        anim.Play("run");
        StartCoroutine(DoFadeOut());
    }

    IEnumerator DoFadeOut()
    {
        yield return new WaitForSeconds(2);
        GetComponent<FadeMaterials>().FadeOut();
    }
}
