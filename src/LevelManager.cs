/*
 * Holds every level's challenge texts, locks and completion for the whole session, and stores
 * locks and completes with ES2 as two flat bool arrays. Start builds a grid, creates default save
 * data if none exists, loads it, then fills names, unlock requirements and challenge texts from
 * the levelChallenges text resource. Slots whose text is "null" act as filler. Each level scene
 * copies its row into per-run arrays; CheckLandedTrick marks matches there, and FinishLevel
 * commits them, saves, and unlocks the next block of five challenges once a block is done.
 */
using UnityEngine;
using System.IO;
using System.Linq;

public class LevelManager : MonoBehaviour {

	//must be attatched to 1 game object in the hieraracy which persitsnts through the whole game
	GameObject pauseMenu;
	public static LevelManager Instance;
	/// <summary>
	/// Indexed [scene index minus LevelStartOffset, challenge slot]. Slots are grouped in blocks of
	/// five per difficulty tier: 0–4, 5–9 and 10–14.
	/// </summary>
	public Challenge[,] levelsAndChallenges;  
	string[] levelNames;
	/// <summary>
	/// Game-wide complete count each level needs before IsLevelLocked opens it, read from the text
	/// resource.
	/// </summary>
	int[] levelLocks;
	public int LevelStartOffset = 1;
	public int numberOfLevelSets = 3;
	public int LevelsPerSet = 10;
	public int numberOfLevels = 15;
	public int challengesPerLevel = 15;
	public int numberOfTutorials =5;
	public int challengesPerTutorial = 3;
	public int numOfNonLevels = 5;
	public int levelTopOffset=2;
	private int runningLevelID;
	string[] activeChallenges;//per instance
	bool[] activeCompletes;//per instance //only holds values of current level being player at T
	bool[] instanceCompletes;//per instance //saves states of completes from instance  until end or quit
	bool[] activeLocked;
	string dataPath = "data.txt";
	/// <summary>
	/// Set by FinishLevel so CheckLandedTrick ignores tricks once a level ends; cleared on every
	/// scene load.
	/// </summary>
	bool isFinishedLevel=false;

	bool hasLoadedData = false;

	FileStream levelData;
	string challengePath;
	float lastTimePaused;
	bool canResumeOrPause=true;
	bool hasRestarted;

	LevelInfo lvlinfo;


	/// <summary>
	/// Becomes true at the end of Start; until then OnLevelWasLoaded stops after resetting its
	/// per-run fields.
	/// </summary>
	bool hasLoaded=false;

	 float gameCompletion;

	/// <summary>
	/// Tier unlocked by the last FinishLevel (1 or 2). SetRunningLevelID resets it to -1 so the
	/// unlock effect can fire again.
	/// </summary>
	int lastCompleteDifficulty;
	
	int totalCompletes;
	int totalChallenges;
	private void Awake(){

		// Surviving scene loads keeps the loaded grid and totals alive for the whole session.
		DontDestroyOnLoad (this.gameObject);
		runningLevelID = Application.loadedLevel;
		Instance = this;

		print ("AWAWKE LEVEL MAN");

		// Fixed here, before Start sizes any arrays: for example, 20 scenes with numOfNonLevels 5
		// give 15 level rows.
		numberOfLevels = Application.levelCount-numOfNonLevels;
	}
	void OnLevelWasLoaded(){
		print ("LOAD LEVEL CALL MAN");
		Time.timeScale = 1.0f;
		isFinishedLevel = false;
		runningLevelID =  Application.loadedLevel;
		// Reset on every load, even for non-level scenes, so one run's completes never carry into
		// the next.
		instanceCompletes = new bool[challengesPerLevel];

		// Only scenes from LevelStartOffset up to levelCount - levelTopOffset - 1 count as levels.
		// For example, offset 1, top offset 2 and 20 scenes give scenes 1–17.
		if (runningLevelID >= Application.levelCount - levelTopOffset || runningLevelID < LevelStartOffset || !hasLoaded)
			return;

		SetActiveChallengeInfo ();

		activeLocked = new bool[challengesPerLevel];
		for (int i =0; i<challengesPerLevel; i++) {
			// Seeds the run with saved completes, so FinishLevel copying the run back keeps
			// earlier completions. Scene 3 with offset 1 reads row 2.
			instanceCompletes[i]=levelsAndChallenges[runningLevelID-LevelStartOffset,i].isComplete;
			activeLocked[i]=levelsAndChallenges[runningLevelID-LevelStartOffset,i].isLocked;

		}

	}
	public void Reset(){


	}
	void Start () {
		Time.timeScale = 1.0f;
		isFinishedLevel = false;

		print ("START LEVEL MAN");
		levelNames = new string[numberOfLevels];
		levelLocks = new int[numberOfLevels];
		

		// Order matters: the grid must exist before the text resource fills it, and
		// SetNullChallenges needs the texts to find filler slots.
		if(!hasLoadedData){
			LoadDataOnStartUp ();
			loadTrickStrings ();
			
			SetNullChallenges ();
			SetGameCompletion ();

		}

		hasLoaded = true;

	}
	public void SetGameCompletion(){
		
		float totalCompletesf = totalCompletes;
		float totalChalf = totalChallenges;
		// Float division, so a zero totalChallenges gives NaN or infinity rather than an
		// exception. For example, 30 of 120 gives 25.
		gameCompletion =  ((totalCompletesf / totalChalf) * 100.0f);
	}
	public bool HasLoaded(){

		return hasLoaded;
	}
	void Update () {
	}

	/// <summary>
	/// Marks at most one challenge per call: the first unlocked slot, not yet done this run, whose
	/// text equals the trick exactly. activeChallenges must already be filled by
	/// SetActiveChallengeInfo.
	/// </summary>
	public bool CheckLandedTrick(string landedTrick){
		if (isFinishedLevel)
			return false;
		print ("ENTER CHECK TRICK");
		for(int i =0; i<challengesPerLevel;i++){
			Challenge ch = levelsAndChallenges[runningLevelID-LevelStartOffset,i];
			print("CHALLENGE :"+activeChallenges[i]+"  is locked: "+ch.isLocked+" & is complete:"+ch.isComplete);
			if(ch.isLocked==false && instanceCompletes[i]==false)
				if(landedTrick == activeChallenges[i]){
					SetComplete(i);
					return true;

				}
			
		}
		return false;
	}
	public int GetNumOfLevels(){
		return numberOfLevels;
	}
	private void  LoadDataOnStartUp(){

		hasLoadedData = true;
		// The grid must exist before CreateNewGameData and LoadData write into it.
		levelsAndChallenges = new Challenge[numberOfLevels,challengesPerLevel];
		for (int i =0; i<numberOfLevels; i++){
			for(int j =0; j<challengesPerLevel; j++){
				levelsAndChallenges[i,j] = new Challenge();
				levelsAndChallenges[i,j].challengeText=null;
				levelsAndChallenges[i,j].isComplete=false;
				levelsAndChallenges[i,j].isLocked=false;

			}
		}
		// Starts at the full slot count; loadTrickStrings then subtracts one for each "null" slot.
		totalChallenges = numberOfLevels * challengesPerLevel;
		print ("number of challenges : " + levelsAndChallenges.Length);

		CreateNewGameData ();
		LoadData ();

	}
	/// <summary>
	/// Filler slots become unlocked and complete so tier checks pass over them. After saving,
	/// LoadData recounts completes with the fillers included, and the last loop takes them back
	/// out: 2 fillers plus 3 real completes load as 5 and end as 3.
	/// </summary>
	void  SetNullChallenges(){

		for (int i =0; i<numberOfLevels; i++){
			for(int j =0; j<challengesPerLevel; j++){
				if(levelsAndChallenges[i,j].challengeText=="null"){
					levelsAndChallenges[i,j].isLocked=false;
					levelsAndChallenges[i,j].isComplete=true;
				}
			}
		}
		SaveData ();
		totalCompletes = 0;
		LoadData ();
		for (int i =0; i<numberOfLevels; i++) {
			for (int j =0; j<challengesPerLevel; j++) {
				if(levelsAndChallenges[i,j].challengeText=="null"){
					totalCompletes--;
				}
			}
		}
	}
	void LoadData(){

		bool[] lockData = new bool[challengesPerLevel*numberOfLevels];
		bool[] completeData = new bool[challengesPerLevel*numberOfLevels];

		{
			// The loaded arrays replace the ones allocated above and must hold at least
			// numberOfLevels * challengesPerLevel entries.
			lockData = ES2.LoadArray<bool>(dataPath + "?tag=locks");
			completeData =ES2.LoadArray<bool> (dataPath + "?tag=completes");
		}
	 	Debug.LogError ("locks Size:" + lockData.Length);

		for (int c = 0; c != lockData.Length; c++) {
			print(" locked index :" + c + "  isLocked:  "+lockData[c]);
		}
		Debug.LogError ("completes Size:" + completeData.Length);
		for (int c = 0; c != completeData.Length; c++) {
				print(" completes index :" + c + "  complete:  "+completeData[c]);
		}

		totalCompletes = 0;

		int dataCount = 0;
		int dataSize = numberOfLevels * challengesPerLevel;
		print ("total size for count :" + dataSize);
		// Reads row-major, the same order SaveData writes. With 15 slots per level, level 1 slot 2
		// is entry 17.
		for (int i =0; i<numberOfLevels; i++){
			for(int j =0; j<challengesPerLevel; j++){
				print("locks Count "+dataCount);
				levelsAndChallenges[i,j].isLocked =lockData[dataCount];
				
				levelsAndChallenges[i,j].isComplete=completeData[dataCount];


				if(levelsAndChallenges[i,j].isComplete)
					totalCompletes++;

				
				dataCount++;
				if(dataCount>=dataSize)
					break;
			}
			if(dataCount>=dataSize)
				break;
		}
		
		SetGameCompletion ();

	}
	void loadTrickStrings()
	{
		TextAsset loadFromTextAsset = (TextAsset) Resources.Load("levelChallenges", typeof(TextAsset));

		Debug.LogError ("NUMBER OF LEVELS " + numberOfLevels);

		string textDataString = loadFromTextAsset.text;
		
		// Convert to a string array each line is an array index
		string[] linesFromText = textDataString.Split("\n"[0]);
		for (int i =0; i<linesFromText.Length; i++) {
			Debug.LogError(linesFromText[i]);
		}
		int levelStrDataLineLen = numberOfLevels * (challengesPerLevel + 2);
		
		
		print ("numberOfLevels : " + numberOfLevels);
		print ("levelStrDatLineLen :" + levelStrDataLineLen);

		string[] levelStrData = new string[levelStrDataLineLen];
		int dataLineCount = linesFromText.Length;
		
		string lineText;
		int dataCount = 0;
		int assignIndex = 0;
		
		
		
		
		Debug.LogError ("NUMBER OF LEVELS " + numberOfLevels);


		// Stops at the end of the file or once every level's lines are read, whichever comes
		// first; any extra lines are ignored.
		for (int lineIndex = 0; lineIndex < dataLineCount && assignIndex < levelStrDataLineLen; lineIndex++) {
			
			lineText = linesFromText[lineIndex];
			
			lineText = lineText.TrimEnd(' ');
			
			if(lineText == "--" || lineText == "**" || lineText == null || lineText ==string.Empty){
				continue;
			}
			
			
			dataCount++;
			
			print ("assignIOndex level Names : " + assignIndex);
			print ("size: " + levelStrData.Length);
			
			levelStrData[assignIndex] = lineText;
			
			assignIndex++;

			if(lineText == "null")
			{
				totalChallenges--;


			}
						
		}
		
		
		Debug.LogError ("NUMBER OF LEVELS " + numberOfLevels);

		levelLocks = new int[numberOfLevels];

		Debug.LogError ("NUMBER OF LEVELS " + numberOfLevels);
		
		int dataLineIndex = 0;
		
		// Consumes stored lines in order. If the file runs short, the remaining levels keep null
		// names and texts and a requirement of 0.
		for (int i =1 ; i <= numberOfLevels; i++) {
			
			if(dataLineIndex >= dataCount)
				break;
			
			for (int j=1; j<=challengesPerLevel+1+1; j++) {
				Debug.LogError(" line num :"+dataLineIndex);
				Debug.LogError(" data len :"+dataCount);
				if(dataLineIndex < dataCount){
					lineText = levelStrData[dataLineIndex];
					if(j==1){//first num is the level name
						
						levelNames[i-1] = lineText;
					} else if(j ==2){//get seccond num is the lockState
						// A line that fails to parse leaves 0, which IsLevelLocked treats as open
						// from the start.
						int.TryParse(lineText,out levelLocks[i-1]);
						
					}else{//numbers past 2 are the challenge names
						
						Debug.LogError("LEVEL "+i + " CHALLENGE " + j + " : "+lineText);
						// j starts at 1 and its first two values are name and requirement, so j =
						// 3 writes slot 0.
						levelsAndChallenges[i-1,j-3].challengeText = lineText;
					}
				}else{
					break;
				}
				dataLineIndex++;		
			}
			
		}
		Debug.LogError ("NUMBER OF LEVELS " + numberOfLevels);
		
		Debug.LogError ("LAST SAVE");
		SaveData ();


	}
	/// <summary>
	/// Writes default data only when no save file exists, and returns whether it did. The defaults
	/// unlock the first five slots of each level, lock the rest, and leave everything incomplete.
	/// LoadData runs right after, so these saved arrays, not the isLocked values set on the grid
	/// here, are what take effect.
	/// </summary>
	bool CreateNewGameData(){
		if (ES2.Exists (dataPath)) {
			return false;
		}

		bool[] lockData = new bool[challengesPerLevel * numberOfLevels];
		bool[] completeData = new bool[challengesPerLevel * numberOfLevels];

		int dataCount = 0;
		for (int i =0; i<numberOfLevels; i++){
			for(int j =0; j<challengesPerLevel; j++){
				if(j<5){
					levelsAndChallenges[i,j].isLocked=true;
					lockData[j+(i*challengesPerLevel)]=false;
				}else{
					levelsAndChallenges[i,j].isLocked=false;
					lockData[dataCount]=true;
				}
				
				completeData[dataCount]=false;
				levelsAndChallenges[i,j].isComplete=false;
				
				dataCount++;
				
			}
		}

		ES2.Save (lockData, dataPath+"?tag=locks");
		ES2.Save (completeData,dataPath+"?tag=completes");

		return true;
	}
	/// <summary>
	/// Removes only the save file; the in-memory grid and totals stay as they are.
	/// </summary>
	public void DeleteData(){
		ES2.Delete (dataPath);

	}
	/// <summary>
	/// Overwrites both tagged arrays in the order LoadData reads, then refreshes the completion
	/// percentage.
	/// </summary>
	public void SaveData(){
		bool[] lockData = new bool[challengesPerLevel * numberOfLevels];
		bool[] completeData = new bool[challengesPerLevel * numberOfLevels];
		
		int dataCount = 0;
		for (int i =0; i<numberOfLevels; i++){
			for(int j =0; j<challengesPerLevel; j++){
				lockData[dataCount] = levelsAndChallenges[i,j].isLocked;
				
				completeData[dataCount]= levelsAndChallenges[i,j].isComplete;

				
				dataCount++;

			}
		}
		
		
		ES2.Save (lockData, dataPath+"?tag=locks");
		ES2.Save (completeData,dataPath+"?tag=completes");
		SetGameCompletion ();

	}

	/// <summary>
	/// Commits the run. A slot done now but not in the grid adds to totalCompletes, and the run's
	/// state then replaces the grid row. A full tier 1 block unlocks tier 2; otherwise a full tier
	/// 0 block unlocks tier 1. A change of tier plays the unlock effect, and the second save stores
	/// the unlocks.
	/// </summary>
	public void FinishLevel()
	{
		isFinishedLevel = true;
		print ("FINISH!");

		for (int i = 0; i<challengesPerLevel; i++) {
			if (instanceCompletes[i] && !levelsAndChallenges[runningLevelID-LevelStartOffset,i].isComplete) {
				totalCompletes++;
			}
			// activeCompletes also feeds the CheckDifficultyComplete calls below.
			activeCompletes[i]=instanceCompletes[i];
		    levelsAndChallenges[runningLevelID-LevelStartOffset,i].isComplete = activeCompletes[i];

		}
		SaveData ();

		print ("START CHECK DIFF");

		print ("ENTER");
		int previousDifficulty = lastCompleteDifficulty;
		if (CheckDifficultyComplete (1)) {
			print ("HARD UNLOCK");
			
			lastCompleteDifficulty = 2;
			UnlockDifficulty (2);
				

		} else if(CheckDifficultyComplete(0)) {
			print ("MED UNLOCK");

				lastCompleteDifficulty= 1;
				UnlockDifficulty (1);
			
		}

		if (previousDifficulty != lastCompleteDifficulty && challengeUnlockFade.Instance) {
			challengeUnlockFade.Instance.RunUnlock();
		}


		SaveData ();

	}
	public void SetComplete(int ChallengeNumber){
		instanceCompletes [ChallengeNumber] = true;

	}
	/// <summary>
	/// A slot counts if it was done in this run or holds filler text. difficulty 1 checks slots
	/// 5–9.
	/// </summary>
	public bool CheckDifficultyComplete(int difficulty){
			int complete=0; 
			int place = difficulty * 5;
		
			for(int i=0; i<5; i++){
				if(activeCompletes[i+place]){
				
					complete++;
				}else if(levelsAndChallenges[runningLevelID-LevelStartOffset,i+place].challengeText=="null"){
					complete++;
				}
			}
		
			return complete == 5;


	}
	/// <summary>
	/// Reads saved completes only, for any level row. Fillers pass because SetNullChallenges marks
	/// them complete.
	/// </summary>
	public bool CheckDifficultyComplete(int difficulty,int level){

			int complete=0; 
			int place = difficulty * 5;
			for(int i=0; i<5; i++){
				if(levelsAndChallenges[level,i+place].isComplete){
					
					complete++;
				}
			}
		return complete == 5;
	}
	/// <summary>
	/// Changes memory only; FinishLevel saves afterwards.
	/// </summary>
	public void UnlockDifficulty(int difficulty){
		print("unlocking difficutly : " + difficulty);
		
		int place =difficulty*5;
		for ( int i =0; i<5; i++) {

			print("unlocking " + levelsAndChallenges[runningLevelID-LevelStartOffset,place+i].challengeText);
			levelsAndChallenges[runningLevelID-LevelStartOffset,place+i].isLocked = false;
		}



	}
	public void SetRunningLevelID(int ID){
		lastCompleteDifficulty = -1;
		runningLevelID = ID;
	}
	/// <summary>
	/// Based on the scene actually loaded, not on runningLevelID, which SetRunningLevelID and
	/// SetActiveLevel can change.
	/// </summary>
	public int GetLevelID(){

		return  Application.loadedLevel-LevelStartOffset ;
	}
	public bool GetComplete(int Level,int ChallengeNumber)
	{
		if(levelsAndChallenges[Level, ChallengeNumber].challengeText== "null")
		   return false;
		return levelsAndChallenges[Level,ChallengeNumber].isComplete;

	}
	/// <summary>
	/// difficulty is not used; levelID 0 loads scene LevelStartOffset.
	/// </summary>
	public void LoadLevel(int difficulty,int levelID){

		Application.LoadLevel(LevelStartOffset + levelID);
	}

	/// <summary>
	/// Returns an empty string for filler and "locked" for a locked slot.
	/// </summary>
	public string GetTrickChallenge(int Level, int ChallengeNumber){
		if(levelsAndChallenges[Level, ChallengeNumber].challengeText== "null")
		   return string.Empty;
		if(levelsAndChallenges[Level, ChallengeNumber].isLocked)
			return "locked";
				
				return levelsAndChallenges[Level, ChallengeNumber].challengeText;

	}
	public bool[] GetActiveCompletes(){

		return activeCompletes;
	}
	/// <summary>
	/// Must run for the current level before CheckLandedTrick, GetActiveTrickChallenge or
	/// FinishLevel use these arrays.
	/// </summary>
	public void SetActiveChallengeInfo(){
		activeCompletes = new bool[challengesPerLevel];
		activeChallenges = new string[challengesPerLevel];
		print (runningLevelID-LevelStartOffset);

		for (int i =0; i<challengesPerLevel; i++) {
			activeChallenges[i]=levelsAndChallenges[runningLevelID-LevelStartOffset,i].challengeText;
			activeCompletes[i]=levelsAndChallenges[runningLevelID-LevelStartOffset,i].isComplete;
			if(levelsAndChallenges[runningLevelID-LevelStartOffset,i].challengeText== "null"){
				activeCompletes[i]=false;
			}

		}

	}
	public string GetActiveTrickChallenge(int index){


			if(levelsAndChallenges[runningLevelID-LevelStartOffset, index].challengeText== "null")
				return string.Empty;
			if(levelsAndChallenges[runningLevelID-LevelStartOffset, index].isLocked)
				return "locked";
			
			return activeChallenges[index];

		
	}
	public string GetLevelName(){

		// Returns null for scenes before the first level.
		if (runningLevelID >= LevelStartOffset)
						return levelNames [runningLevelID - LevelStartOffset];

				return null;
	}
	public string GetLevelName(int level){
		return levelNames[level];
	}
	public void SetActiveLevel(int level){
		runningLevelID = level;
	}

	public float GetGameCompletion(){
		return gameCompletion;

	}
	/// <summary>
	/// Filler slots leave the denominator: 15 slots with 3 fillers and 6 completes give 6 / 12 *
	/// 100 = 50. A level made only of fillers gives 0 / 0, which is NaN.
	/// </summary>
	public float GetLevelCompletion(int level){

		float totalCompletesFromScene = 0;
		float totalInlevel =0;
		for (int i=0; i<challengesPerLevel; i++) {

			if(levelsAndChallenges[level,i].challengeText== "null")
			{
				totalInlevel++;
				continue;
			}

			if(levelsAndChallenges[level,i].isComplete)
				totalCompletesFromScene++;
					
		}

		return ((totalCompletesFromScene/(challengesPerLevel-totalInlevel)) *100.0f);

	}
	public int GEtLevelOffset(){
		return LevelStartOffset;
	}
	public bool IsLevelLocked(int level){
		if (level >= numberOfLevels) {
			return true;
				}
		// A level stays locked while the game-wide complete count is below its requirement; 18
		// completes against a requirement of 20 keeps it locked.
		return totalCompletes < levelLocks [level];
	}
	/// <summary>
	/// Checks only the first ten slots and counts fillers as done. Returns 1 when slots 0–4 are all
	/// done and 2 when 0–9 are, otherwise 0. For example, slots 0–4 done with slot 7 open returns
	/// 1.
	/// </summary>
	public int GetCurrentDifficulty(int level){

		int completed = 0;
		bool mid = false, hard = false;
		for (int i=0; i< 10; i++) {
			if(levelsAndChallenges[level,i].challengeText== "null")
			{
				completed++;
			}
			else if(levelsAndChallenges[level,i].isComplete)
				completed++;
			switch(i)
			{
			case 4 : if(completed ==5)
						mid = true; break;
			case 9 : if(completed ==10)
						hard = true; break;
			}
		}
		if (hard) {
						return 2;
				}else if(mid){
			return 1;
		}
		return 0;

	}	

	public int GetTotalCompletes(){
		return totalCompletes;

	}
	public int GetTotalChallenges(){

		return totalChallenges-15;
	}
	public int GetLevelChallengeRequirment(int levelID){
		return levelLocks [levelID];
	}
	public bool IsCompleteGame(){
		return totalCompletes >= GetTotalChallenges ();
	}
}
