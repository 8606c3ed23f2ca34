/*
 * Splits a UI Text longer than maxCharacters into two lines and switches it to smallSize; a shorter
 * text keeps the size it started with. It does this once per enable, in LateUpdate, so it works on
 * text set earlier in that frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextSizer : MonoBehaviour 
{
    Text theText;
    public int smallSize;
    public int maxCharacters;
    int largeSize;

    bool hasResized;

	void Start () 
    {
        theText = gameObject.GetComponent<Text>();
        largeSize = theText.fontSize;
	}

    void OnEnable()
    {
        hasResized = false;
    }

	void LateUpdate () 
    {
        if (!hasResized)
        {
            hasResized = true;
            Resize();
        }
	}

    void Resize()
    {
        int numLines = 1;
        string firstLine = null;
        string secondLine = null;
        theText.fontSize = largeSize;

        if (theText.text.Length > maxCharacters)
        {
            string[] wordArray = theText.text.Split(' ');
            int letterCount = 0;
            foreach (string word in wordArray)
            {
                letterCount += word.Length;
                // Counts letters only, not spaces, and the total only grows, so once one word
                // misses, every later word goes to the second line. For example, maxCharacters 10
                // and "Super long trick" give totals 5, 9 and 14, splitting into "Super long" and
                // "trick".
                if (letterCount < maxCharacters)
                {
                    firstLine = firstLine + word + " ";
                }
                else
                {
                    numLines++;
                    secondLine = secondLine + word + " ";
                }
            }
        }

        if (numLines > 1)
        {
            theText.text = firstLine + "\n" + secondLine;
            theText.fontSize = smallSize;
        }
    }
}
