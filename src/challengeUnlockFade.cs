/*
 * Fades a panel and its text in and back out by setting both alphas to the sine of elapsed time.
 * Start hides both and stores the instance statically; RunUnlock starts the fade only once, and
 * holding A calls it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class challengeUnlockFade : MonoBehaviour 
{

	public static challengeUnlockFade Instance;
	
	public float fadeInc;

	public Image panel;
	public Text text;


	private bool isRunning;

	void Start () 
	{
		Instance = this;
		Color originalColourT = text.color;
		Color originalColourP = panel.color;
		originalColourT.a = 0;
		originalColourP.a = 0;
		text.color = originalColourT;
		panel.color = originalColourP;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(Input.GetKey(KeyCode.A))
		{
			print("startFade");
			RunUnlock();
		}
	}
	
	private IEnumerator Fade()
	{
		float elapsed = 0;
		Color Textcolor = text.color;
		Color panelColor = panel.color;

		float A = 0.01f;


		bool isComingBack = false;

		float lastA = 0.01f;


		while(1 == 1)
		{
			lastA = A;

			elapsed += Time.deltaTime; //secs since fade started.

			A = Mathf.Sin(elapsed); //sinalation for alpha channel to fade text out.

			// The sine peaks near 1.57 s and falls; the first rise after that, past the trough
			// near 4.71 s, ends the loop, and alpha is then set to zero.
			if(lastA > A)
			{
				isComingBack = true;
			}
			if(isComingBack == true && lastA < A)
			{
				break;
			}

			Textcolor.a = A;
			panelColor.a = A;

			text.color = Textcolor;
			panel.color = panelColor;

			yield return new WaitForEndOfFrame();
		}

		A = 0;

		Textcolor.a = A;
		panelColor.a = A;
			
		text.color = Textcolor;
		panel.color = panelColor;

		yield return null;
	}

	public void RunUnlock()
	{
		if(isRunning == false)
		{
			isRunning = true;
			StartCoroutine(Fade());
		}
	}
}
