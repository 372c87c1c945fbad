/*
 * Runs one battle's tower. Start sets max HP from the chosen tower type and fills HP and the
 * health bar. Each frame it applies repair-skill healing, copies the static towerHP into the
 * slider, swaps between normal and damaged sprites at 40% HP, pulses the Black or Crystal tower
 * area effect on a timer, and checks for a win or a loss. Static fields such as towerHP, coins,
 * points and waves are shared state. Win and Lost are guarded by endShowed so they fill the end
 * menu once. They freeze time, record progress in PlayerData and call the SaveAndLoad save
 * methods.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class TowerScript : MonoBehaviour {

	public GameObject menuAfterEnd;
	public int attackDamage = 5;
	public static int towerAnimationNumber = 0;
	private bool gamePaused = false;
	public Text koniec;
	public Slider healthBarSlider;
	public static Slider healtSize;
	public static int coins;
	public static int points;
	public static bool gameIsStoped = false;
	public static int waves;
	public int maxNewWaves;
	public GameObject tower;
	public float towerSpecialEffectRange;
	public float towerSpecialEffectDelay;
	private string goodTowerTextureName;
	private SpriteRenderer towerTexture;

	public GameObject towerPoisonEffect;
	public GameObject towerFireEffect;
	public GameObject towerIceEffect;

	private PlayerSkills playerSkills;


	private bool goodTowerSpriteSet = true;
	private bool gameLost;
	private bool gameWin;
	private float time;
	private float accuracy;
	private bool endShowed = false;
	private float attackSpeed;
	private bool towerIsAttacked = false;
	private bool damagedTowerSpriteSet = false;
	private static float towerHP;
	public static int maxTowerHP;
	private float repairTime;
	private float blackTowerEffectTime;
	private float crystalTowerEffectTime;

	public static int publicMaxNewWaves = 0;


	/// <summary>
	/// Toggles between pause and play. A time scale of 0 stops deltaTime-driven timers here and the
	/// WaitForSeconds effect animations; the "Button" object stays non-interactable while paused.
	/// </summary>
	public void PauseGame() {
		if (!gamePaused) // pause game
		{
			GameObject.Find ("Button").GetComponent<Button> ().interactable = false;		
			Time.timeScale = 0;
			gamePaused = true;
		}
		else // pause to false -> resume game
		{
			GameObject.Find ("Button").GetComponent<Button> ().interactable = true;
			Time.timeScale = 1;
			gamePaused = false;
		}
	}  

	/// <summary>
	/// The setter clamps at 0 but not at the top; RepairCrew writes towerHP directly and caps it at
	/// maxTowerHP itself.
	/// </summary>
	public static float TowerHP {
		get{ return towerHP;}
		set{
			towerHP = value;
			if (towerHP < 0) {
				towerHP = 0;
			}
		}
	}
	/// <summary>
	/// Only collisions with objects tagged Monster set towerIsAttacked, which lets Update reset its
	/// time counter once it reaches a second.
	/// </summary>
	private void OnCollisionEnter2D(Collision2D other){
		if (other.gameObject.tag == "Monster") {
			TowerIsAttacked ();		
		}

	}

	private void TowerIsAttacked(){
		towerIsAttacked = true;
	}

	public static int TowerMaxHP {
		get{ return maxTowerHP;}
		set{ maxTowerHP = value;}
	}

	private float AttackSpeed
	{
		get
		{
			return attackSpeed;
		}
		set
		{
			attackSpeed = value;
		}
	}

	private int AttackDamage
	{
		get
		{
			return attackDamage;
		}
		set
		{
			attackDamage = value;
		}
	}

	/// <summary>
	/// Maps the tower type to its max HP; a type that isn't listed leaves the static maxTowerHP as
	/// it was.
	/// </summary>
	private void SetMaxTowerHP(TowerType towerType){
		switch (towerType) {
		case TowerType.None:
			maxTowerHP = 30;
			break;
		case TowerType.BlackTower:
			maxTowerHP = 100;
			break;
		case TowerType.CrystalTower:
			maxTowerHP = 150;
			break;
		case TowerType.HeavyStoneTower:
			maxTowerHP = 80;
			break;
		case TowerType.HeavyWoodenTower:
			maxTowerHP = 40;
			break;
		case TowerType.LightStoneTower:
			maxTowerHP = 60;
			break;
		case TowerType.LightWoodenTower:
			maxTowerHP = 30;
			break;
		case TowerType.SolidWoodenTower:
			maxTowerHP = 50;
			break;
		default:
			break;
		}

	}


	// Use this for initialization
	void Start () {
		// Resets static state that a previous battle may have left, such as coins, gameIsStoped
		// and the pause flag, before the UI is filled.
		PlayerData.pauseIsOn = false;
		coins = 0;
		EndlessMode.endlessSummary = false;
		towerTexture = tower.GetComponent<SpriteRenderer>();
		// The normal sprite's name is kept so it can be reloaded from Resources after the damaged
		// sprite has replaced it.
		goodTowerTextureName = towerTexture.sprite.name;
		Debug.Log ("Tower Sprite name: " + towerTexture.sprite.name); 
		playerSkills = new PlayerSkills ();
		gameIsStoped = false;
		SetMaxTowerHP (PlayerData.myActualTower);
		TowerMaxHP = maxTowerHP;
		GameObject.Find ("Gold").GetComponent<Text> ().text = "Gold: " + coins;
		GameObject.Find ("Score").GetComponent<Text> ().text = "Score: 0";
		// healtSize is a static reference to the same slider; both are written from towerHP each
		// frame.
		healtSize = healthBarSlider;
		Time.timeScale = 1;
		// towerHP is set only after SetMaxTowerHP, so the battle starts at full HP and the slider
		// starts full.
		towerHP = maxTowerHP;
		healthBarSlider.maxValue = maxTowerHP;
		healthBarSlider.value = maxTowerHP;
		gameWin = false;
		gameLost = false;	
		publicMaxNewWaves = maxNewWaves;
		waves = maxNewWaves;
		MuteCheck ();
	}

	/// <summary>
	/// Shows the checkmark image and sets the global AudioListener.pause to match
	/// PlayerData.audioIsMuted.
	/// </summary>
	private void MuteCheck(){
		GameObject muteToggle = GameObject.Find ("Checkmark");
		if (PlayerData.audioIsMuted) {
			muteToggle.GetComponent<Image> ().enabled = true;
			AudioListener.pause = true;
		} else {
			muteToggle.GetComponent<Image> ().enabled = false;
			AudioListener.pause = false;
		}
	}
	
	// Update is called once per frame
	void Update () {

        // Repair runs first, so any healing this frame reaches the slider before the loss check
        // and the sync.
        RepairCrew();

		GameObject.Find ("Wave").GetComponent <Text> ().text = "Waves: " + waves;

        time += Time.deltaTime;

        if (towerIsAttacked == true && time >= 1)
        {
            time = 0;
        }

        // The two checks are complementary. With maxTowerHP 100, HP below 40 shows the damaged
        // sprite and 40 or more shows the normal one. The flags in the helpers make each swap load
        // a sprite only once per crossing.
        if (towerHP >= maxTowerHP * 0.4)
        {
            SetGoodTowerTexture();
        }
        if (towerHP < maxTowerHP * 0.4)
        {
            SetDamagedTowerTexture();
        }

        // Outside endless mode a win needs zero remaining enemies. On levels 22 and 24,
        // HealthScript.bossIsDead must also be true, so the win waits for the boss.
        if (PlayerData.EnemysNumber == 0 && gameLost ==false &&endShowed==false &&EndlessMode.isEndlessMode == false)
        {
            if (PlayerData.ActualSelectedLevel == 22 || PlayerData.ActualSelectedLevel == 24)
            {
                if (HealthScript.bossIsDead == true)
                {
                        Win();
                }
            }
            else
            {
                Win();
            }
            
        }
        // Loss is read from the slider rather than from towerHP. The slider usually holds the HP
        // written at the end of the previous frame, so Lost fires in endless mode too, where it
        // shows the summary.
        if (healthBarSlider.value <= 0 && gameWin == false && endShowed == false)
        {
            Lost();
        }

        // Copies the authoritative static towerHP into the bar each frame, so damage applied by
        // other code through TowerHP shows up here.
        healtSize.value = towerHP;
		healthBarSlider.value = healtSize.value;

        TowerSpecialEffect(towerSpecialEffectRange, towerSpecialEffectDelay);

		// Keeps the pause button disabled once the battle has ended, so time can't be resumed
		// behind the end menu.
		if (gameWin || gameLost)
		{
			GameObject.Find ("Button").GetComponent<Button> ().interactable = false;
		}


		
	}

    /// <summary>
    /// Saves the current sprite's name before loading "Towers/&lt;name&gt;DAMAGED". Because the
    /// flag lets this run once per drop below the threshold, the saved name is the normal sprite's.
    /// </summary>
    private void SetDamagedTowerTexture()
    {
        if (damagedTowerSpriteSet == false)
        {
            goodTowerTextureName = towerTexture.sprite.name;
            towerTexture.sprite = Resources.Load("Towers/" + goodTowerTextureName + "DAMAGED", typeof(Sprite)) as Sprite;
            damagedTowerSpriteSet = true;
            goodTowerSpriteSet = false;
        }
    }

    /// <summary>
    /// Reloads the normal sprite by the name saved at Start or at the last swap to the damaged
    /// sprite.
    /// </summary>
    private void SetGoodTowerTexture()
    {
        if (goodTowerSpriteSet == false)
        {
            towerTexture.sprite = Resources.Load("Towers/" + goodTowerTextureName, typeof(Sprite)) as Sprite;
            damagedTowerSpriteSet = false;
            goodTowerSpriteSet = true;
        }
    }

    private void Win(){
		Time.timeScale = 0; // freeze game	
		menuAfterEnd.SetActive (true);
		gameIsStoped = true;
        gameWin = true;
		// time is reused here to hold the seconds since the level loaded, for display in the end
		// menu.
		time = Time.timeSinceLevelLoad;
		koniec.GetComponent <Text>().text = "You Won !!!";
		GameObject.Find ("Time").GetComponent <Text> ().text = "Time: " + time.ToString ("F1") + " s";
		GameObject.Find ("Killed").GetComponent <Text> ().text = "Killed: " + PlayerData.EnemysKilled.ToString ();
		GameObject.Find ("Accuracy").GetComponent <Text> ().text = "Accuracy " + CalculateAccuracy ().ToString("F1") + "%";
		GameObject.Find ("Coins").GetComponent <Text> ().text = coins + " coins gained";
		// A perfect win needs the float HP to equal the int max exactly, so a repaired tower
		// counts only if it is back at full HP.
		if (maxTowerHP == towerHP) {
			GameObject.Find ("Perfect").GetComponent <Text> ().text = "PERFECT!";
			Achievements.SetAchievementByName(AchievementName.Perfection);
			// Progress 100 reports the achievement as fully unlocked; the callback ignores the
			// result.
			Social.ReportProgress ("ACHIEVEMENT_PERFECTION_ID", 100.0f, (bool success) => {
			});
		} else {
			GameObject.Find ("Perfect").GetComponent <Text> ().text = "Your tower was damaged";
		}
		if (PlayerData.ActualSelectedLevel == 28 && PlayerData.levelDifficulty == GameDifficulty.Hard) {
			Achievements.SetAchievementByName(AchievementName.Infiltrator);
			Social.ReportProgress ("ACHIEVEMENT_INFILTRATOR_ID", 100.0f, (bool success) => {
			});
		}

		if (CalculateAccuracy () == 100) {
			Achievements.SetAchievementByName(AchievementName.EaglesEye);
			Social.ReportProgress ("ACHIEVEMENT_EAGLES_EYE_ID", 100.0f, (bool success) => {
			});
		}
		if (PlayerData.ActualSelectedLevel == 24) {
			Achievements.SetAchievementByName(AchievementName.NoMoreMonsters);
			Social.ReportProgress ("ACHIEVEMENT_NO_MORE_MONSTERS_ID", 100.0f, (bool success) => {
			});
			if (PlayerData.myActualTower == TowerType.LightWoodenTower) {
				Achievements.SetAchievementByName(AchievementName.WoodForTheWin);
				Social.ReportProgress ("ACHIEVEMENT_WOOD_FOR_THE_WIN_ID", 100.0f, (bool success) => {
				});
			}
		}

		if (PlayerData.ActualSelectedLevel == 25) {
			Achievements.SetAchievementByName(AchievementName.ItsNotOverYet);
			Social.ReportProgress ("ACHIEVEMENT_ITS_NOT_OVER_YET_ID", 100.0f, (bool success) => {
			});
		}

		// Level 30 also awards YouCallThatHard when LevelToDifficulty entries 1 to 30 are all
		// Hard; the first entry that isn't Hard stops the check.
		if (PlayerData.ActualSelectedLevel == 30) {
			bool allLevelsHard = true;
			for(int i = 1; i <= 30; i++)
			{
				if (PlayerData.LevelToDifficulty[i] != GameDifficulty.Hard){
					allLevelsHard = false;
					break;
				}
			}
			if (allLevelsHard) {
				Achievements.SetAchievementByName(AchievementName.YouCallThatHard);
				Social.ReportProgress ("ACHIEVEMENT_YOU_CALL_THAT_HARD_ID", 100.0f, (bool success) => {
				});
			}
		}

		// Keeps the highest difficulty beaten for each level; the comparison relies on the
		// ordering of the GameDifficulty values.
		if (PlayerData.LevelToDifficulty [PlayerData.ActualSelectedLevel] < PlayerData.levelDifficulty) {
			PlayerData.LevelToDifficulty [PlayerData.ActualSelectedLevel] = PlayerData.levelDifficulty;
		}
		// PerfectToLevel is set to true only on a perfect win; an imperfect win never clears an
		// earlier perfect mark.
		if (maxTowerHP == towerHP) {
			PlayerData.PerfectToLevel [PlayerData.ActualSelectedLevel] = true;
		} else {
			if (PlayerData.PerfectToLevel[PlayerData.ActualSelectedLevel] == false){
				PlayerData.PerfectToLevel [PlayerData.ActualSelectedLevel] = false;
			}
		}

		// Levels below 26 unlock the next level only when the player hasn't passed this one yet.
		// For example, winning level 5 with playerGameLevel 5 sets it to 6. Levels 26 to 28 raise
		// specialGameLevel1 and level 29 or higher raises specialGameLevel2, each saved at once.
		if (PlayerData.playerGameLevel <= PlayerData.ActualSelectedLevel && PlayerData.ActualSelectedLevel < 26) 
		{
			PlayerData.playerGameLevel = PlayerData.ActualSelectedLevel;
			PlayerData.playerGameLevel = PlayerData.playerGameLevel + 1;

		}
		else if(PlayerData.ActualSelectedLevel >= 26 && PlayerData.ActualSelectedLevel < 29)
		{
			if (PlayerData.specialGameLevel1 < PlayerData.ActualSelectedLevel)
			{
				PlayerData.specialGameLevel1 = PlayerData.ActualSelectedLevel;
                SaveAndLoad.SaveSpecialGameLevel1();
			}
		}
		else if(PlayerData.ActualSelectedLevel >= 29 && PlayerData.specialGameLevel2 < PlayerData.ActualSelectedLevel)
			{
                PlayerData.specialGameLevel2 = PlayerData.ActualSelectedLevel;
                SaveAndLoad.SaveSpecialGameLevel2();
			}


		// Adds the earned coins to the player's gold and clears the per-battle counters, so the
		// next battle's kill count and accuracy start from zero.
		PlayerData.myActualGold = PlayerData.myActualGold + coins;		
		PlayerData.EnemysKilled = 0;
		PlayerData.hittedEnemys = 0;
		PlayerData.Shots = 0;
        endShowed = true;
        SaveAndLoad.SaveUpdateLevelToDifficulty(PlayerData.ActualSelectedLevel);
        SaveAndLoad.SaveUpdatePerfectToLevel(PlayerData.ActualSelectedLevel);
        SaveAndLoad.CheckLastVersion();
	}
	
	/// <summary>
	/// Shows the loss menu, or in endless mode the endless summary with the score, which is also
	/// submitted to the leaderboard. points is appended to endlessPoints in both modes; the list is
	/// then sorted in descending order and saved.
	/// </summary>
	private void Lost(){
		Time.timeScale = 0; // freeze game
		menuAfterEnd.SetActive (true);
		menuAfterEnd.SetActive (true);		
		gameIsStoped = true;
        gameLost = true;
		time = Time.timeSinceLevelLoad;	
		GameObject.Find ("Congrats").GetComponent <Text>().text = string.Empty;
		if (EndlessMode.isEndlessMode == false) {
			koniec.GetComponent<Text>().text = "You Lost !!!";
			GameObject.Find ("Killed").GetComponent <Text> ().text = "Killed: " + PlayerData.EnemysKilled.ToString ();
		
			GameObject.Find ("Coins").GetComponent <Text> ().text = coins + " coins gained";
			GameObject.Find ("Perfect").GetComponent <Text> ().text = string.Empty;
		} else {
			GameObject.Find ("Koniec").GetComponent <Text>().text = "Endless summary:";
			GameObject.Find ("ScoreEnd").GetComponent <Text> ().text = "Score: " + points;
			Debug.Log ("Points: " + points);
			Social.ReportScore (points, "LEADERBOARD_ENDLESS_MODE_ID", (bool success) => {
			});
			GameObject.Find ("WavesEnd").GetComponent <Text> ().text = "Waves Completed: " + EndlessMode.waveNumber;
			if (TowerHP <= 0) {
				TowerHP = 0;
			}
			GameObject.Find ("TowerHPEnd").GetComponent<Text>().text = "Actual tower HP: " + TowerHP.ToString ("F0") + " / " + TowerMaxHP;
		}
		GameObject.Find ("Accuracy").GetComponent <Text> ().text = "Accuracy: " + CalculateAccuracy ().ToString("F1") + "%";

		PlayerData.myActualGold = PlayerData.myActualGold + coins;
		PlayerData.EnemysKilled = 0;
		PlayerData.hittedEnemys = 0;
		PlayerData.Shots = 0;
        endShowed = true;
		PlayerData.endlessPoints.Add (points);
		SetHighScore (PlayerData.endlessPoints);
		SaveAndLoad.SaveEndlessPoints ();
        SaveAndLoad.SaveUpdateLevelToDifficulty(PlayerData.ActualSelectedLevel);
        SaveAndLoad.SaveUpdatePerfectToLevel(PlayerData.ActualSelectedLevel);
        SaveAndLoad.CheckLastVersion();
	}

	/// <summary>
	/// Hits divided by shots, times 100, capped at 100; for example 7 hits on 10 shots gives 70.
	/// The float cast keeps the division from truncating to an integer. Zero hits or zero shots
	/// gives 0 and so avoids dividing by zero.
	/// </summary>
	private float CalculateAccuracy ()
	{
		if (PlayerData.hittedEnemys != 0 && PlayerData.Shots != 0) {
			accuracy = (float)PlayerData.hittedEnemys / PlayerData.Shots * 100;
			if (accuracy > 100) {
				accuracy = 100;
			}
		} else {
			accuracy = 0;
		}
		return accuracy;
	}

	/// <summary>
	/// Whenever the accumulated time passes 9 seconds, heals by the level of skill 20 (1 to 5) if
	/// that skill is owned and HP is below max. It then caps HP at max and resets the timer even
	/// without the skill. For example, level 3 with 58/60 HP gives 61, capped to 60.
	/// </summary>
	private void RepairCrew(){		

		repairTime = repairTime + Time.deltaTime;
		if (repairTime > 9) {

			if (playerSkills.DoIHaveThisSkill (20) && towerHP < maxTowerHP) {
				switch (PlayerData.skillsLevel [20]) {
				case 1:
					towerHP = towerHP + 1;
					break;
				case 2:
					towerHP = towerHP + 2;
					break;
				case 3:
					towerHP = towerHP + 3;
					break;
				case 4:
					towerHP = towerHP + 4;
					break;
				case 5:
					towerHP = towerHP + 5;
					break;
				default:
					break;
					
				}
				
			}
			if (towerHP > maxTowerHP) {
				towerHP = maxTowerHP;			
			}
			healtSize.value = towerHP;
			repairTime = 0f;
		}
	}

	/// <summary>
	/// Only Black and Crystal towers have an area effect; other tower types do nothing here.
	/// </summary>
	private void TowerSpecialEffect(float range, float delay){
		if (PlayerData.myActualTower == TowerType.BlackTower) {
			BlackTowerEffect(range,delay);
		}
		else if (PlayerData.myActualTower == TowerType.CrystalTower) {
			CrystalTowerEffect(range,delay);
		}
	}

	/// <summary>
	/// After delay seconds have built up, finds every collider within the radius of the tower. It
	/// flags the HealthScript on each collider tagged Monster for poison, plays the poison
	/// animation and restarts the timer.
	/// </summary>
	private void BlackTowerEffect(float radius, float delay)
	{
		blackTowerEffectTime += Time.deltaTime;
		if (blackTowerEffectTime >= delay) 
		{
			Collider2D[] hitColliders = Physics2D.OverlapCircleAll (this.gameObject.transform.position, radius);
			int i = 0;
			StartCoroutine (PoisonTowerAnimation ());
			while (i < hitColliders.Length) { // Get all colliders in array
				if (hitColliders [i].tag == "Monster") 
				{
                    hitColliders[i].GetComponent<HealthScript>().towetPoisonEffect = true;
                    hitColliders[i].GetComponent<HealthScript>().towetPoisonEffectDMG = true;
				}
				i++;
			}
			blackTowerEffectTime = 0;
		}
		
		
	}

	/// <summary>
	/// Each effect object is shown for 2 seconds of scaled time, so the animation also waits while
	/// the game is frozen.
	/// </summary>
	IEnumerator PoisonTowerAnimation(){
		towerPoisonEffect.SetActive (true);
		yield return new WaitForSeconds (2);
		towerPoisonEffect.SetActive (false);
	}

	IEnumerator FireTowerAnimation(){
		towerFireEffect.SetActive (true);
		yield return new WaitForSeconds (2);
		towerFireEffect.SetActive (false);
	}

	IEnumerator IceTowerAnimation(){
		towerIceEffect.SetActive (true);
		yield return new WaitForSeconds (2);
		towerIceEffect.SetActive (false);
	}
	
	private void CrystalTowerEffect(float radius, float delay)
	{
		crystalTowerEffectTime += Time.deltaTime;
		if (crystalTowerEffectTime >= delay) 
		{
			Collider2D[] hitColliders = Physics2D.OverlapCircleAll (this.gameObject.transform.position, radius);
			int i = 0;
			// Random.Range with integer bounds excludes the upper one, so the result is 1, 2 or 3,
			// choosing the fire, ice or poison animation.
			towerAnimationNumber = UnityEngine.Random.Range(1,4);
			if (towerAnimationNumber != 0) {
				switch(towerAnimationNumber){
				case 1:
					StartCoroutine(FireTowerAnimation());
					break;
				case 2:
					StartCoroutine(IceTowerAnimation());
					break;
				case 3:
					StartCoroutine(PoisonTowerAnimation());
					break;
				default:
					break;
				}
			}

			while (i < hitColliders.Length) { // Get all colliders in array
				if (hitColliders [i].tag == "Monster") 
				{
                    // Crystal pulses only flag monsters for the crystal effect; what that does is
                    // up to HealthScript.
                    hitColliders[i].GetComponent<HealthScript>().towetCrystalEffect = true;
				}
				i++;
			}
			crystalTowerEffectTime = 0;
		}
		
		
	}

	/// <summary>
	/// Sorts the list in place into descending order with a bubble sort. Each pass moves the
	/// smallest remaining value to the end of the unsorted part. For example, [3, 7, 5] becomes [7,
	/// 5, 3] after the first pass. An empty or one-item list is left unchanged.
	/// </summary>
	private void SetHighScore (List <int> endlessPoints ) {
		int i = endlessPoints.Count;
		do {
			for (int j = 0; j < i - 1; j++) {
				if (endlessPoints [j] < endlessPoints [j + 1]) {
					int buffer = endlessPoints [j];
					endlessPoints [j] = endlessPoints [j + 1];
					endlessPoints [j + 1] = buffer;
				}
			}
			i--;

		} while (i > 1);

	}
}
