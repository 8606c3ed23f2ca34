/*
 * Keeps a running score reachable through the static Instance and redraws it on the attached Text
 * every frame as "score" followed by the number.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreText : MonoBehaviour {

    #region public vars

    public static ScoreText Instance;
    public int score = 0;

    #endregion
	#region private vars


    private Text thisText;
    #endregion

    #region methods
	void Start ()
    {
        Instance = this;
        thisText = GetComponent<Text>();
	
	}
	
	void Update ()
    {
        thisText.text = "score" + score;
	}

    public void updateScore(int value)
    {
        // Adds value, so a negative value lowers the score.
        score += value;
    }

    public void setScore(int value)
    {
        score = value;
    }

    public void zeroScore()
    {
        score = 0;
    }
    #endregion

}
