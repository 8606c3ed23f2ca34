/*
 * Shows a level's name and its trick challenges for the difficulty chosen in SelectedDifficulty,
 * with a filler object marking each completed challenge and a stamp when a whole difficulty is
 * done. Start gathers the filler objects and challenge Text fields in hierarchy order, then
 * SetChallenges fills them from LevelManager. Update polls the selected difficulty and, only when
 * it changes, swaps which difficulty panel is shown and refreshes the stamp.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChallengeDisplay : MonoBehaviour
{
	public static ChallengeDisplay Instance;
	
	public GameObject difficultiesParent;
	public Text levelName;
	Text[] challengesText;
	GameObject[] completeFillers;
	public GameObject[] diffucilties;

	bool hasStarted = false;
	LevelManager levelMan;
	int currentDifficulty;
	
	public GameObject completionStamp;

	// Use this for initialization
	void Awake ()
	{
		// Without LevelManager nothing here can be filled, so the first scene in the build is
		// loaded instead.
		if (!LevelManager.Instance)
		{
			Application.LoadLevel(0);
			return;
		}
	}
	
	void Start () 
	{
		Instance = this;
		completionStamp.SetActive (false);

		levelMan = LevelManager.Instance;
		RectTransform[] children = GetComponentsInChildren<RectTransform> ();
		// Fillers are matched by name in hierarchy order, and a sixteenth "filler" child would
		// overrun this array.
		completeFillers = new GameObject[15];
		
		int fillerCount = 0;
		for (int i = 0; i < children.Length; i++)
		{
			if (children [i].name == "filler")
			{
				completeFillers[fillerCount] = children[i].gameObject;
				fillerCount++;
			}
		}	
		
		challengesText = difficultiesParent.GetComponentsInChildren<Text> ();
		
		for (int i = 0; i < diffucilties.Length; i++)
		{
			diffucilties [i].SetActive (false);
		}
		
		
		SetChallenges (1);
	}
	void OnEnable ()
	{
		levelMan = LevelManager.Instance;
		// -1 matches no difficulty, so the next Update always refreshes the panels.
		currentDifficulty = -1;
	}
	
	// Update is called once per frame
	void Update ()
	{
		int d = SelectedDifficulty.Instance.GetSelectedDifficuilty ();
		if (currentDifficulty != d)
		{
			currentDifficulty = d;
			
			for (int i = 0; i < 3; i++)
			{
				if (d == i)
				{
					diffucilties [i].SetActive (true);
					
					if (LevelSelectionManager.Instance)
					{
						if (levelMan.CheckDifficultyComplete (i, LevelSelectionManager.Instance.GetCurrentViewedLEvel ()))
						{
							completionStamp.SetActive (true);
						}
						else
						{
							completionStamp.SetActive (false);
						}
					}
				}
				else
				{
					diffucilties [i].SetActive (false);
				}
			}
		}
	}
	
	public void SetChallenges (int level)
	{
		levelName.text = levelMan.GetLevelName (level);
		for (int i = 0; i < diffucilties.Length; i++)
		{
			diffucilties[i].SetActive(false);
		}
		diffucilties [SelectedDifficulty.Instance.GetSelectedDifficuilty ()].SetActive (true);
		// Text i and filler i describe the same challenge, so both lists need the same order, and
		// there must be at least as many fillers as texts.
		for (int i = 0; i < challengesText.Length; i++)
		{
			completeFillers[i].SetActive (levelMan.GetComplete (level, i));
			challengesText [i].text = levelMan.GetTrickChallenge (level, i);
		}
	}
}
