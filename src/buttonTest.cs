/*
 * Draws two immediate-mode buttons on each OnGUI pass and logs which one was clicked; without a
 * texture it logs an error and draws nothing.
 */
using UnityEngine;

public class buttonTest : MonoBehaviour
{
	public Texture btnTexture;

	void OnGUI() 
	{
		if(!btnTexture) 
		{ 
			Debug.LogError("Please assign a texture on the inspector");
			return;
		}
		if(GUI.Button(new Rect(10,10,50,50), btnTexture))
		{
			Debug.Log("Clicked the button with an image");
		}
		if(GUI.Button(new Rect(10,70,50,30), "Click"))
		{
			Debug.Log("Clicked the button with text");
		}
	}
}
