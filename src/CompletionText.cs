/*
 * Shows completed and total challenge counts from LevelManager in a GUIText once, at Start, after
 * calling SetGameCompletion.
 */
using UnityEngine;

public class CompletionText : MonoBehaviour 
{
	GUIText Text;
	LevelManager levelMan;
	
	// Use this for initialization
	void Start () 
	{
		Text = GetComponent <GUIText>();
		levelMan = LevelManager.Instance;
		levelMan.SetGameCompletion ();
		Text.text = "Completion: " + levelMan.GetTotalCompletes ().ToString () + " / " + levelMan.GetTotalChallenges();
	}
}
