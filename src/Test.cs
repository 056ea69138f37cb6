/*
 * Cycles scene1 to scene4 on a running clock: scene1 up to 15 s, scene2 from 15 to 31 s, scene3
 * from 33 to 57 s and scene4 from 57 to 92 s, after which scene4 is hidden and the clock wraps to
 * zero. Between 31 and 33 s no branch matches, so scene2 stays on.
 */
using UnityEngine;

public class Test : MonoBehaviour {
	public GameObject scene1;
	public GameObject scene2;
	public GameObject scene3;
	public GameObject scene4;
	public GameObject scene5;
	public float time;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		time +=Time.deltaTime;
print(time);
			if(time >=0  && time <15)
			{
				scene1.SetActive(true);
			}
			else if(time >=15  && time <31)
			{
				scene1.SetActive(false);
				scene2.SetActive(true);
			}
			else if(time >=33  && time <57)
			{
				scene2.SetActive(false);
				scene3.SetActive(true);
			}
			else if(time >=57  && time <92)
			{
				scene3.SetActive(false);
				scene4.SetActive(true);
			}
			else if(time >=92)
			{
				scene4.SetActive(false);
				time = 0;
			}
		
	}
}
