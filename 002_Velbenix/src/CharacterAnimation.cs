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
        // Both fades start in the same frame, each running for two seconds.
        GetComponent<FadeMaterials>().FadeIn();
        anim.Play("run");
        GetComponent<FadeMaterials>().FadeOut();
    }

    IEnumerator DoFadeOut()
    {
        GetComponent<FadeMaterials>().FadeOut();
        yield return new WaitForSeconds(2);
    }
}
