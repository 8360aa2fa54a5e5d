using UnityEngine;

public class FadeInPanel : MonoBehaviour {

	private UnityEngine.UI.Image fadePanel;

	public float fadeInTime = 1.5f;

	private Color currentColor = Color.black;

	// Use this for initialization
	void Start () {
		fadePanel = GetComponent<UnityEngine.UI.Image>();
	}
	
	// Update is called once per frame
	void Update () {
		//The time since the level loaded will exceed the value of fadeInTime eventually
		//so the if statement becomes false (Time.timeSinceLevelLoad exceeds fadeInTime) and we exit the fade in cycle.
		if (Time.timeSinceLevelLoad <fadeInTime)
		{
			// Alpha falls from 1 to 0 over fadeInTime; with 1.5 s and a 0.03 s frame it drops by
			// 0.02.
			float alphaChange = Time.deltaTime / fadeInTime;
			currentColor.a -= alphaChange;
			fadePanel.color = currentColor;
		}
		else
		{
			// Disabling the object ends further Update calls.
			gameObject.SetActive(false);
		}
	}
}
