using UnityEngine;
using System.Collections;

public class SlidesBuilder : MonoBehaviour {

public float spacing = 0.3f;
public float slideSpeed = 3f;
public float snapToCenterSpeed = 4f;
public TouchButtonLogic buttonLogLeft;
public TouchButtonLogic buttonLogRight;
public GameObject slide;
public Transform slideStartPoint;
private bool canSlide = true;

private int numberOfSlides;
private Vector3 startPos;
private GameObject[] slidesObjs;
private GameObject[] completionStamps;
private Transform[] slidesLocks;
private GUIText[] completionTexts;
private GUIText[] levelNames;
private Transform myTransform;
private Vector3 MinPos;
private Vector3 MaxPos;
private bool isSliding;
private float[] centerPositons;
private bool slidingRight;
private bool slidingLeft;
private bool snapping;
private float snapStart;
private int targetSlide;

private bool levelSelectionExists;
private LevelSelectionManager levelSelectionMan;

// Use this for initialization
void Start () {
		
	if(!LevelManager.Instance) {
		Application.LoadLevel(0);
	} else { 

		levelSelectionMan = LevelSelectionManager.Instance;
		
		numberOfSlides = (LevelManager.Instance.GetNumOfLevels()-1);

		myTransform = transform;
		MinPos = myTransform.localPosition + new Vector3(spacing/2,0,0);
		MaxPos = MinPos + new Vector3((numberOfSlides-1)*spacing, 0, 0);

		centerPositons = new float[numberOfSlides];
		startPos = slideStartPoint.localPosition;
	
		slidesObjs = new GameObject[numberOfSlides];
		slidesLocks = new Transform[numberOfSlides];
		completionTexts = new GUIText[numberOfSlides];
		completionStamps = new GameObject[numberOfSlides];
		levelNames = new GUIText[numberOfSlides];
		
		InstantateSlides();
		
		targetSlide = GameEffectsManager.instance.GetLastVeiwedLevel();
		}//end of else
	}//end of start method
	
void Update() {
	
	if(levelSelectionExists) {//if the level selection object has been spawned
		
		if(canSlide) {
			if(buttonLogLeft.IsReleased()) {	//if the left button is released
				if(levelSelectionMan.IsFocused()) {//if the zoom display is active
					levelSelectionMan.HideChallengeDisplay();	//close it
					MenuFX.Instance.PlaySound(1);
				} else {								//else - 
					if(targetSlide != 0) {	//if it isn't slidding all the way left
						targetSlide--;			//decrement the level target
						MenuFX.Instance.PlaySound(2);
					} 
				}
				StartCoroutine(enumSlideHold());
				slidesObjs[targetSlide].SetActive(true); //recivalize the level preview
			} else if(buttonLogRight.IsReleased()) {//else if the right button is released:
				if(levelSelectionMan.IsFocused()) {//if the zoom display is active
					levelSelectionMan.HideChallengeDisplay();	//close it
					MenuFX.Instance.PlaySound(1);
				} else {
					if(targetSlide != (numberOfSlides-1)) {//if it isn't at the limit of slides
						targetSlide++;		//increment the slide target
						MenuFX.Instance.PlaySound(2);
					} 
				}
				StartCoroutine(enumSlideHold());
				slidesObjs[targetSlide].SetActive(true);
			}
		}		
		SnapToID(targetSlide);//snap to current targeted slide
		
	} else {//attempt to Hook up the level selection object if not hooked up already
	
		if(!levelSelectionMan) {
			levelSelectionMan = LevelSelectionManager.Instance;
		} else {
			levelSelectionExists = true;
		}
	}//end of else

}//end of update method


IEnumerator enumSlideHold() {
	canSlide = false;
	yield return new WaitForSeconds(0.2f);
	canSlide = true;
}

void Slide(float amount) {
		
		myTransform.localPosition -= new Vector3(amount, 0, 0);
		
		if(myTransform.localPosition.x > MinPos.x)
			myTransform.localPosition = new Vector3(MinPos.x, myTransform.localPosition.y, myTransform.localPosition.z);
		if(myTransform.localPosition.x < -MaxPos.x)
			myTransform.localPosition = new Vector3(-MaxPos.x, myTransform.localPosition.y, myTransform.localPosition.z);
		
		
	}//end of slide method
	
	void SnapToCenter(float current) {
		float closest = centerPositons[0];
		float diff = closest;
		int newTarget = 0;
		for(int i = 1; i < numberOfSlides; i ++) {
			
			float entry = centerPositons[i];
			
		if(Mathf.Abs(current - closest) > Mathf.Abs(current - entry) ) {
			newTarget = i;
			diff = closest;
			closest = entry;
			targetSlide = i;
		}
		
	}//end of for loop
	
	targetSlide = newTarget;
	
	myTransform.localPosition = new Vector3(
			Mathf.Lerp(myTransform.localPosition.x, closest, snapToCenterSpeed * Time.deltaTime),
			myTransform.localPosition.y,
			myTransform.localPosition.z); 
}

void SnapToID(int ID) {
	myTransform.localPosition = new Vector3(
			Mathf.Lerp(myTransform.localPosition.x, centerPositons[ID],snapToCenterSpeed * Time.deltaTime),
			myTransform.localPosition.y,
			myTransform.localPosition.z);
}//end of snap method

void InstantateSlides() {
		
	float tempX = startPos.x;
	
	Object[] images = Resources.LoadAll("levelScreens/", typeof(Texture));
	
	for(int i = 0; i < numberOfSlides; i ++) {
		slidesObjs[i] = Instantiate(slide, Vector3.one, slideStartPoint.rotation) as GameObject;
		slidesObjs[i].transform.parent = transform;
		slidesObjs[i].transform.localPosition = new Vector3(tempX, startPos.y, startPos.z);
		centerPositons[i] = (i * -spacing);
		tempX += spacing;
		
		Transform[] children = slidesObjs[i].GetComponentsInChildren<Transform>();
		int childCount = children.Length;
        for (int j = 0; j < childCount; j++) {
			
			string tempTag = children[j].gameObject.tag;
			
			if(tempTag == "levelName") {
				levelNames[i] = children[j].GetComponent<GUIText>();
				levelNames[i].text = LevelManager.Instance.GetLevelName(i);
			} else if (tempTag == "lockLevel") {
				slidesLocks[i] = (children[j]);
				if(!LevelManager.Instance.IsLevelLocked(i)) {
					slidesLocks[i].gameObject.SetActive(false);
				} else {
					int challengeCount = LevelManager.Instance.GetLevelChallengeRequirment(i) - LevelManager.Instance.GetTotalCompletes();
					string countText;
					if(challengeCount == 1) {
						countText = (challengeCount + " More Challenge");
					} else {
						countText = (challengeCount + " More Challenges");
					}
					
					slidesLocks[i].gameObject.GetComponentInChildren<GUIText>().text = countText;
				
				}
			} else if (tempTag == "completionStamp") {
				if(LevelManager.Instance.GetLevelCompletion(i) >= 100f) {
					children[j].gameObject.SetActive(true);
				} else {
					children[j].gameObject.SetActive(false);
				}
			} else if (tempTag == "screenShot") {						//add screenshot overlay
				
				children[j].gameObject.GetComponent<GUITexture>().texture = (Texture)images[i];	
				
			}
        }//end of search
	}//end of slidesObjs loop
}//end of instantiate slides method

public int GetTargetSlide() {
	return targetSlide;
}

public void TurnOffSlide() {
	slidesObjs[targetSlide].SetActive(false);
}//end of turn off slide method

public void TurnOnSlide() {
	slidesObjs[targetSlide].SetActive(true);
}

}//end of class
