/*
 * Runs endless mode as a loop of waves. Start fixes a point cost for each enemy id and a point
 * budget for each of 30 waves. Each wave list is then built by spending that budget on random
 * enemies of the current tier, one pick per call of SetNewWaveMonsters, with each call coming from
 * a coroutine that waits 3 seconds. Update spawns the list one entry every 2 seconds, followed by
 * a boss on some waves. When PlayerData.EnemysNumber reads zero, NextWave advances the counters,
 * tier, background and bonuses and starts the next list. Every 30 waves the game pauses on a
 * summary panel until Nex30Waves or ContinueWaves resumes it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.SocialPlatforms;
public class EndlessMode : MonoBehaviour {

    public GameObject[] enemies;
	
    /// <summary>
    /// Indexed by enemy id, like enemies; Start replaces whatever the inspector set with its own
    /// table.
    /// </summary>
    public int[] monsterSpawnCost;
    /// <summary>
    /// Point budget for each value of actualWave; its 30 entries, indices 0 to 29, match
    /// CheckTierChange resetting actualWave when it reaches 30.
    /// </summary>
    public int[] spawnsPointsInWave;
    public float spawnTime = 1;
    public float spawnDelay = 1;
    public int spawnsNumber;
    public GameObject menuAfterEnd;

    public static bool endlessSummary = false;
	public static  bool isEndlessMode = false;

    private bool createSpawnMonsterList = false;
    /// <summary>
    /// A wave list closes as soon as the remaining points drop below this value, which is the
    /// cheapest cost the current tier can draw.
    /// </summary>
    private int tierLowestMonsterCost = 1;
    /// <summary>
    /// Enemy ids of the wave being built or spawned, in spawn order, including a boss marker entry
    /// on boss waves.
    /// </summary>
    private List<int> actualWaveEnemysId;
    private List<Material> backgrounds;
    private int actualWave = 0;
    /// <summary>
    /// Points still to spend on the current wave list.
    /// </summary>
    private int spawnPoins;
    private bool tier1;
    private bool tier2;
    private bool tier3;
    private bool tier4;
    private bool monsterIsSpawned = false;
    /// <summary>
    /// True until the first list closes; while it is true, Update starts a new builder coroutine on
    /// every frame.
    /// </summary>
    private bool start = true;
	
    /// <summary>
    /// Lets NewWaveStats run once per wave, even though NextWave is called on every frame while no
    /// enemies remain; it is set again when a list closes.
    /// </summary>
    private bool newWaveStats = true;
    private bool spawnNewMonsters = false;
    /// <summary>
    /// Position in actualWaveEnemysId of the next entry to spawn.
    /// </summary>
    private int waveSpawns = 0;
	
    /// <summary>
    /// Cleared while a SpawnMonsterAfterTime coroutine waits, so Update starts only one at a time.
    /// </summary>
    private bool newSpawn = true;
    private int actualBkgId = 0;
    /// <summary>
    /// Total wave count; unlike actualWave, it is never reset by the 30-wave cycle.
    /// </summary>
    public static int waveNumber;

    private GameObject execSpawner, antSpawner, smallSpawner, tripodSpawner1, tripodSpawner2, flyingSpawner , boss1Spawner, boss2Spawner;
    private bool test1;
    private float accuracy;

    // Use this for initialization
    void Start () {
        PlayerData.levelDifficulty = GameDifficulty.Endless;
        isEndlessMode = true;
        createSpawnMonsterList = true;
		
        // The tier ranges below index this table, e.g. tier 1 draws ids 0 to 4, which cost 1, 2,
        // 4, 2 and 4.
        monsterSpawnCost = new int[] {1, 2, 4, 2, 4, 5, 3, 4, 5, 4, 6, 7, 5, 4, 5, 6, 8, 7, 5 }; // 10,11,12 - same ids as in waves system enemys (zeby nie bylo bledu)
        //                           0  1  2  3  4  5  6  7  8  9  10 11 12 13 14 15 16 17 18      
        spawnsPointsInWave = new int[] { 1, 3, 6, 8, 8, 9, 13, 11, 13, 0, 10, 14, 22, 15, 14, 18, 19, 22, 25,8,17,19,19,27,26,31,34,29,39,10};
        // The first wave has a budget of 1 point.
        spawnPoins = spawnsPointsInWave[0];
        actualWaveEnemysId = new List<int>();
        backgrounds = new List<Material>();
		
        PlayerData.EnemysNumber = 0; // must be 0 for working statstat for enemy remain! 
        // The inspector's spawnsNumber is added to the enemy count before any list exists.
        PlayerData.EnemysNumber += spawnsNumber;
        tier1 = true;
        waveNumber = 1;
        TowerScript.waves = 1;
        actualBkgId = 0;
        TowerScript.points = 0;
        actualWave = 0;
        execSpawner = GameObject.Find("ExecSpawner");
        antSpawner = GameObject.Find("AntSpawner");
        smallSpawner = GameObject.Find("SmallSpawner");
        tripodSpawner1 = GameObject.Find("Tripod1Spawner");
        tripodSpawner2 = GameObject.Find("Tripod2Spawner");
        flyingSpawner = GameObject.Find("FlyingMonsterSpawner");
        boss1Spawner = GameObject.Find("Boss1Spawner");
        boss2Spawner = GameObject.Find("Boss2Spawner");

        // This call makes only one pick. With a budget of 1, only id 0 (cost 1) closes the list;
        // any other pick is dropped, and the coroutines that Update starts retry.
        SetNewWaveMonsters();

        //Zaczytywanie  background
        for (int i = 0; i < 7; i++)
        {
            // Loads materials Bkg0 to Bkg6 from Resources, so CheckTierChange can index 0 to 6.
            backgrounds.Add( Resources.Load("EndlessBkg/Bkg" + i, typeof(Material)) as Material);
        }








    }
	
    // Update is called once per frame
    void Update () {




        // Runs on every frame while the count is zero. The newWaveStats and createSpawnMonsterList
        // flags keep the repeated calls from advancing the wave twice or extending a closed list.
        if (PlayerData.EnemysNumber == 0 && !start)
        {
            NextWave();
        }
        // Each frame adds another coroutine, so many of them overlap. Each one adds at most one
        // enemy after its 3 seconds, until the list closes and start turns false.
        if (start)
        {
            StartCoroutine(SetNewWaveMonstersAfterTime());
        }

        if (spawnNewMonsters && !start && newSpawn)
        {
            // The id is read now, when the coroutine starts, not after its 2-second wait.
            StartCoroutine(SpawnMonsterAfterTime(2, actualWaveEnemysId[waveSpawns]));
        }
    }

    public void ContinueWaves()
	{
        //hide menu after end

        GameObject.Find("Koniec").GetComponent<UnityEngine.UI.Text>().text = string.Empty;
        GameObject.Find("ScoreEnd").GetComponent<UnityEngine.UI.Text>().text = string.Empty;
        GameObject.Find("WavesEnd").GetComponent<UnityEngine.UI.Text>().text = string.Empty;
        GameObject.Find("Accuracy").GetComponent<UnityEngine.UI.Text>().text = string.Empty;
        GameObject.Find("TowerHPEnd").GetComponent<UnityEngine.UI.Text>().text = string.Empty;

        // Hides the summary panel that Wave30Summary opened.
        menuAfterEnd.SetActive(false);

        // Undoes the pause set by Wave30Summary.
        Time.timeScale = 1;
        endlessSummary = false; // UI




    }

    /// <summary>
    /// The int form of Random.Range excludes max. A draw equal to either excluded value becomes 9,
    /// e.g. (8, 19, 14, 15) gives 8 to 18, with 14 and 15 turned into 9.
    /// </summary>
    public int RandomExcept(int min,int max, int except,int except2)
    {
        int random = UnityEngine.Random.Range(min, max);


        if (random == except || random == except2)
        {
            random = 9;

        }
        return random;
    }


    private void SetNewWaveMonsters()
    {

        // Once a list has closed, leftover builder coroutines reach this check and do nothing.
        if (createSpawnMonsterList)
        {
            int upcoming = 0;
            int randomMonsterInDifficult =0;

            if (tier1)
            {
                randomMonsterInDifficult = UnityEngine.Random.Range(0, 5);
                upcoming = monsterSpawnCost[randomMonsterInDifficult];
            }
            else if (tier2)
            {
                // Draws ids 3 to 9, which cost 2 to 5.
                randomMonsterInDifficult = UnityEngine.Random.Range(3, 10); 
                upcoming = monsterSpawnCost[randomMonsterInDifficult];
            }
            else if (tier3)
            {
                // Bosses 14 and 15 are never drawn at random; a draw of either becomes id 9.
                randomMonsterInDifficult = RandomExcept(8,19, 14,15);
                upcoming = monsterSpawnCost[randomMonsterInDifficult];
            }

            else if (tier4)
            {
                randomMonsterInDifficult = RandomExcept(0,19, 14,15);
                upcoming = monsterSpawnCost[randomMonsterInDifficult];
            }






            // Example at a budget of 6: drawing id 2 (cost 4) leaves 2, then drawing id 1 (cost 2)
            // leaves 0, which is below 1, so the list closes. A pick that costs more than what
            // remains is dropped. A wave whose budget is 0, like index 9, adds nothing and closes
            // at once.
            if (spawnPoins >= upcoming || spawnPoins == 0)
            {
                if (spawnPoins != 0)
                {
                    actualWaveEnemysId.Add(randomMonsterInDifficult);
                }
               
                // On the zero-budget path this makes the budget negative, which always closes the
                // list below.
                spawnPoins -= upcoming;


                // A boss id placed here is never spawned by the id branches in
                // SpawnMonsterAfterTime.
                if (spawnPoins < tierLowestMonsterCost)
                {
                    //specjalne waves
                    // A boss's entry spawns nothing itself: it counts the boss that comes after the list.
                    if (actualWave == 9 || actualWave == 19)
                    {
                        actualWaveEnemysId.Add(14);
                    }
                    else if (actualWave == 29 || (waveNumber > 150 && waveNumber % 5 == 0))
                    {
                        actualWaveEnemysId.Add(15);
                    }




                    createSpawnMonsterList = false;
                    // The count includes the boss marker, which stands for the boss spawned after
                    // the list.
                    PlayerData.EnemysNumber += actualWaveEnemysId.Count;
                    // Ends the builder branch in Update; from now on NextWave, triggered by the
                    // enemy count reaching zero, starts each new list.
                    start = false;
                    newWaveStats = true;
                    spawnNewMonsters = true; // spawn from list
                    newSpawn = true;
                    waveSpawns = 0;
                }



                





            }


        }



    }

    /// <summary>
    /// Spawns one list entry after a wait of seconds, then advances waveSpawns. After the last
    /// entry it may also spawn the boss.
    /// </summary>
    private IEnumerator SpawnMonsterAfterTime(int seconds, int enemyIndex)
    {





        newSpawn = false;
        yield return new WaitForSeconds(seconds);



        // Picks a spawn point by the enemy's id group. Ids 14 and 15 match no branch and place
        // nothing, but they still count as spawned below.
        if (enemyIndex == 0 || enemyIndex == 1 || enemyIndex == 9 || enemyIndex == 17)
        {
            Instantiate(enemies[enemyIndex], smallSpawner.transform.position, smallSpawner.transform.rotation);


        }
        else if (enemyIndex == 2 || enemyIndex == 3 || enemyIndex == 10 || enemyIndex == 18)
        {
            Instantiate(enemies[enemyIndex], antSpawner.transform.position, antSpawner.transform.rotation);


        }
        else if (enemyIndex == 4 || enemyIndex == 6 || enemyIndex == 11 )
        {
            Instantiate(enemies[enemyIndex], flyingSpawner.transform.position, flyingSpawner.transform.rotation);


        }
        else if (enemyIndex == 5)
        {
            Instantiate(enemies[enemyIndex], tripodSpawner1.transform.position, tripodSpawner1.transform.rotation);
            

        }
        else if (enemyIndex == 7 || enemyIndex == 12)
        {
            Instantiate(enemies[enemyIndex], tripodSpawner2.transform.position, tripodSpawner2.transform.rotation);


        }
        else if (enemyIndex == 8 || enemyIndex == 13 || enemyIndex == 16)
        {
            Instantiate(enemies[enemyIndex], execSpawner.transform.position, execSpawner.transform.rotation);


        }
        waveSpawns++;

        newSpawn = true;
        // The last entry has been placed, so Update stops starting spawns for this wave.
        if (waveSpawns == actualWaveEnemysId.Count)
        {

            spawnNewMonsters = false;

            // Up to wave 150, bosses follow the 10th, 20th and 30th wave of each cycle and appear
            // at their own spawners after one more wait.
            if (waveNumber <= 150)
            {
                //boss
                if (actualWave == 9 || actualWave == 19)
                {
                    yield return new WaitForSeconds(seconds); // to that every units moved a little

                    Instantiate(enemies[14], boss1Spawner.transform.position, boss1Spawner.transform.rotation);

                }
                else if (actualWave == 29)
                {
                    yield return new WaitForSeconds(seconds);

                    Instantiate(enemies[15], boss2Spawner.transform.position, boss2Spawner.transform.rotation);
                }
            }
		else
            {
			// Past wave 150, every fifth wave ends with boss 15 at this object's own position.
			if(waveNumber%5 == 0)
                    Instantiate(enemies[15], transform.position, transform.rotation);
            }
		}
    }

    private void NextWave()
    {


        NewWaveStats();
        createSpawnMonsterList = true;
        // Each call while no enemies remain starts another builder coroutine, and they keep
        // calling SetNewWaveMonsters until the list closes.
        StartCoroutine(SetNewWaveMonstersAfterTime());

        if (waveNumber == 51)
        {
            Achievements.SetAchievementByName(AchievementName.Endless);
            // A progress of 100 marks the achievement complete; the result passed to the callback
            // is ignored.
            Social.ReportProgress("ENDLESS_ACHIEVEMENT_ID", 100, (bool success) =>
            {

            });
        }
    }

    private void NewWaveStats()
    {
        if (newWaveStats)
        {
            // actualWave grows before CheckTierChange, so the tier and background follow the new
            // wave. The budget is read after any reset at 30, so it then comes from index 0.
            actualWave++;
            CheckTierChange();
            CheckPerfectWave();
            spawnPoins = spawnsPointsInWave[actualWave];

            actualWaveEnemysId.Clear();
            newWaveStats = false;
            TowerScript.waves += 1;
            // Incremented after CheckTierChange, so that method still sees the previous wave
            // count.
            waveNumber += 1;
        }

    }
	
    private IEnumerator SetNewWaveMonstersAfterTime()
    {

        // Each builder call waits here for 3 seconds first.
        yield return new WaitForSeconds(3); // so that you can see wave statuses please
        SetNewWaveMonsters();

    }

    private void CheckPerfectWave()
    {
        // Full tower HP at the end of a wave is worth 15 points.
        if (TowerScript.TowerHP >= TowerScript.TowerMaxHP)
        {
            TowerScript.points+=15;
            GameObject.Find("Score").GetComponent<UnityEngine.UI.Text>().text = "Score: " + TowerScript.points.ToString();
            StartCoroutine(SetPerfectWaveText());
        }

        // Accuracy is worth 20 points when it reaches 100%, and the stored value is then capped at
        // 100.
        CalculateAcuracy();
        if (accuracy >= 100)
        {
            TowerScript.points+=20;
            GameObject.Find("Score").GetComponent<UnityEngine.UI.Text>().text = "Score: " + TowerScript.points.ToString();
            StartCoroutine(Set100AccuracyText());
            if(accuracy>100)
            {accuracy = 100;}

        }
    }

    private void CalculateAcuracy()
    {
        // Built from the PlayerData hit and shot totals, e.g. 45 hits over 50 shots gives 90. With
        // 0 shots and 0 hits the float division gives NaN, which fails any >= test.
        accuracy = (float)PlayerData.hittedEnemys / PlayerData.Shots * 100;
    }

    private IEnumerator SetPerfectWaveText()
    {
        GameObject.Find("PerfectWave").GetComponent<UnityEngine.UI.Text>().text = "PERFECT WAVE: +15 POINTS!";
        yield return new WaitForSeconds(3);
        GameObject.Find("PerfectWave").GetComponent<UnityEngine.UI.Text>().text = string.Empty;
    }
    private IEnumerator Set100AccuracyText()
    {

        GameObject.Find("100Accuracy").GetComponent<UnityEngine.UI.Text>().text = "100% ACCURACY: +20 POINTS";
        yield return new WaitForSeconds(3);
        GameObject.Find("100Accuracy").GetComponent<UnityEngine.UI.Text>().text = string.Empty;
    }

    private void CheckTierChange()
    {
        // On the 30th wave of a cycle the game pauses on the summary, actualWave starts over, and
        // the background index restarts at 1 to 3.
        if (actualWave % 30 == 0)
        {
            Wave30Summary();
            actualWave = 0;
            // The int Range excludes 4, giving 1 to 3. Three steps later in the cycle raise it to
            // at most 6, the last loaded background.
            actualBkgId = UnityEngine.Random.Range(1, 4);
           
        }

        if (waveNumber == 51)
        {
            Achievements.SetAchievementByName(AchievementName.Endless);
            Social.ReportProgress("ENDLESS_ACHIEVEMENT_ID", 100, (bool success) =>
            {

            });
        }

        // Each tier clears the flag of the one before it; where two are still set, the else-if
        // order in SetNewWaveMonsters takes the lower one.
        if (waveNumber <= 150)
        {
            // Waves 0 to 9 use tier 1, 10 to 19 tier 2, and 20 to 29 tier 3.
            if (actualWave <= 9)
            {
                tier1 = true;
                tierLowestMonsterCost = 1;

            }
            else if (actualWave > 9 && actualWave <= 19)
            {
                tier1 = false;
                tier2 = true;
                tierLowestMonsterCost = 2;

            }
            else if (actualWave > 19 && actualWave <= 29)
            {
                tier2 = false;
                tier3 = true;
                tierLowestMonsterCost = 4;

            }
        }
        else
        {
            // Past wave 150, every wave draws from all ids except the bosses.
            tier1 = false;
            tier3 = false;
            tier4 = true;
            tierLowestMonsterCost = 1;
        }

        // Moves to the next background before the boss waves 9, 19 and 29.
        if (actualWave == 9 || actualWave == 19 || actualWave == 29 || actualWave == 39 || actualWave == 49 || actualWave == 59)
        {  //changing background
            actualBkgId++;
            GameObject.Find("BackGround").GetComponent<Renderer>().material = backgrounds[actualBkgId];
        }
    }

    /// <summary>
    /// A time scale of 0 also halts the WaitForSeconds coroutines, so building and spawning pause
    /// with the game.
    /// </summary>
    private void Wave30Summary()
    {

        //to summary panel in UI
        
        Time.timeScale = 0;
        menuAfterEnd.SetActive(true);
        endlessSummary = true;

        CalculateAcuracy();
       
        GameObject.Find("Koniec").GetComponent<UnityEngine.UI.Text>().text = "Endless Summary:";
        GameObject.Find("ScoreEnd").GetComponent<UnityEngine.UI.Text>().text = "Score: " + TowerScript.points;
        GameObject.Find("WavesEnd").GetComponent<UnityEngine.UI.Text>().text = "Waves Completed: " + waveNumber;
        GameObject.Find("Accuracy").GetComponent<UnityEngine.UI.Text>().text = "Accuracy: " + accuracy.ToString("F1") + "%";
        GameObject.Find("TowerHPEnd").GetComponent<UnityEngine.UI.Text>().text = "Actual tower HP: " + TowerScript.TowerHP.ToString("F0") + " / " + TowerScript.TowerMaxHP;
    }
    /// <summary>
    /// Resumes the next cycle if the tower still has HP; otherwise it reloads the current scene,
    /// which starts endless mode again from Start.
    /// </summary>
    public void Nex30Waves()
    {
        if (TowerScript.TowerHP > 0)
        {
            actualWave = 0;
            endlessSummary = false; // UI
            menuAfterEnd.SetActive(false);
            Time.timeScale = 1f;
        }
        else
        {
            Application.LoadLevel(Application.loadedLevel); 
        }


    }
}
