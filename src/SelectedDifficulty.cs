/*
 * Tracks which of three difficulty buttons is selected, colours their labels every frame, and
 * plays a sound when the choice changes. Start copies the three button textures and publishes
 * Instance. OnEnable and SetDifficutlyDisplay reload the choice from LevelManager. When a
 * LevelSelectionManager exists and the scene index is below the offset, the difficulty of the
 * level being viewed is used. When none exists and the index is at or above the offset, the
 * current level's difficulty is read.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectedDifficulty : MonoBehaviour {
    public Texture selectedImage;
public static SelectedDifficulty Instance;
public TouchButtonLogic[] difficulties;
public int selectedDifficulty;
public Color unSelectedColor, selectedColor,textDeadColor,textSelectedColor;
public GUIText[] texts;
public Texture[] texutures;
	// Use this for initialization
	void Start () {
    texutures = new Texture[3];
    texutures[0] = difficulties[0].GetComponent<GUITexture>().texture;
	texutures[1] = difficulties[1].GetComponent<GUITexture>().texture;
	texutures[2] = difficulties[2].GetComponent<GUITexture>().texture;
	  Instance = this;
	  
	}
	void OnEnable()
	{
	 SetDifficutlyDisplay();
	}
	
	public void SetDifficutlyDisplay()
	{
      if(LevelManager.Instance)  
	  {
	       if(LevelSelectionManager.Instance)
	       {
	       if(Application.loadedLevel < LevelManager.Instance.GEtLevelOffset())
			  {
		        selectedDifficulty =  LevelManager.Instance.GetCurrentDifficulty(LevelSelectionManager.Instance.GetCurrentViewedLEvel());
		     }
		   }else if(Application.loadedLevel >= LevelManager.Instance.GEtLevelOffset()) // we are in a level
		   {
				SetLastDifficutlyVeiw();
            }
	  }     
	}
	
	// Update is called once per frame
	void Update () {
	    for(int counter = 0; counter < 3; counter++)
	    {
		   
           if(difficulties[counter].IsReleased()) 
		   {
                // Sound 2 plays only when a different difficulty is picked; tapping the current
                // one again is silent.
                if(selectedDifficulty != counter)
                {
                MenuFX.Instance.PlaySound(2);
                }
		     selectedDifficulty = counter;
		   }
		   
		   if(counter == selectedDifficulty)
		   {
		      texts[counter].color = textSelectedColor;
		   }else{
		      texts[counter].color = textDeadColor;
		   }
	    }
	}
	
	
	
	public int GetSelectedDifficuilty()
	{
	 return selectedDifficulty;
	}
	
	public void SetLastDifficutlyVeiw()
	{
	  // The level number is the scene index minus the offset; for example, scene 7 with an offset
	  // of 3 reads level 4.
	  selectedDifficulty = LevelManager.Instance.GetCurrentDifficulty(Application.loadedLevel - LevelManager.Instance.GEtLevelOffset());
	}
}
