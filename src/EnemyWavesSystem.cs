/*
 * Plays a fixed set of up to 20 waves whose enemy ids are typed in the inspector as
 * comma-separated strings. Start splits each string into one array per wave, adds the total number
 * of entries to spawnsNumber and PlayerData.EnemysNumber, and looks up the spawn points by name.
 * Each frame, CheckEndWave compares enemysKillesInThisWave with the current wave's size and, when
 * they match, awards the wave bonuses and moves on. Meanwhile Spawn starts NextSpawnAfterTime
 * whenever the previous one has finished, so a wave's enemies appear one at a time after
 * randomized delays until its array is used up.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EnemyWavesSystem : MonoBehaviour
{

    public GameObject[] enemies;

    /// <summary>
    /// CheckEndWave compares this with the current wave's size; this class only ever sets it to
    /// zero, at Start and on each wave change.
    /// </summary>
    public static int enemysKillesInThisWave = 0;
    /// <summary>
    /// Each string lists one wave's enemy ids in spawn order, e.g. "0,3,5" spawns three enemies.
    /// </summary>
    public string monstersIds0;
    public string monstersIds1;
    public string monstersIds2;
    public string monstersIds3;
    public string monstersIds4;
    public string monstersIds5;
    public string monstersIds6;
    public string monstersIds7;
    public string monstersIds8;
    public string monstersIds9;
    public string monstersIds10;
    public string monstersIds11;
    public string monstersIds12;
    public string monstersIds13;
    public string monstersIds14;
    public string monstersIds15;
    public string monstersIds16;
    public string monstersIds17;
    public string monstersIds18;
    public string monstersIds19;

    public float spawnTime = 1;
    public float spawnDelay = 2;

    /// <summary>
    /// Entries still to spawn across all waves; Spawn starts nothing once this reaches zero.
    /// </summary>
    private int spawnsNumber;
    private char[] splitchar = { ',' };
    private List<string[]> monstersArrays;
    /// <summary>
    /// True while the current wave still has entries to spawn. NextSpawnAfterTime clears it after
    /// the wave's last entry, and CheckEndWave sets it again when the wave is cleared.
    /// </summary>
    private bool nextWave = true;
    /// <summary>
    /// Keeps a single NextSpawnAfterTime running: it is cleared when one starts and set again when
    /// that one finishes.
    /// </summary>
    private bool nextSpawn = true;
    private int waveNumber = 0;
    private int wavesNumber;
    private int actualWaveMonstersNumber;
    /// <summary>
    /// Counts down the current wave's entries still to spawn.
    /// </summary>
    private int spawnedMonstersInThisWave;
    /// <summary>
    /// Position of the next entry in the current wave's array.
    /// </summary>
    private int actualEnemyNumber;
    private int maxNextWaves;

    private string[] monstersIdsArray0;
    private string[] monstersIdsArray1;
    private string[] monstersIdsArray2;
    private string[] monstersIdsArray3;
    private string[] monstersIdsArray4;
    private string[] monstersIdsArray5;
    private string[] monstersIdsArray6;
    private string[] monstersIdsArray7;
    private string[] monstersIdsArray8;
    private string[] monstersIdsArray9;
    private string[] monstersIdsArray10;
    private string[] monstersIdsArray11;
    private string[] monstersIdsArray12;
    private string[] monstersIdsArray13;
    private string[] monstersIdsArray14;
    private string[] monstersIdsArray15;
    private string[] monstersIdsArray16;
    private string[] monstersIdsArray17;
    private string[] monstersIdsArray18;
    private string[] monstersIdsArray19;

    private GameObject execSpawner, antSpawner, smallSpawner, tripodSpawner1, tripodSpawner2, flyingSpawner, boss1Spawner, boss2Spawner;
    private float accuracy;

    // Use this for initialization
    void Start ()
    {
        // These Adds only create 20 slots, because a List indexer cannot assign past Count; the
        // split arrays below then replace them by index.
        monstersArrays = new List<string[]>();
        monstersArrays.Add(monstersIdsArray0);
        monstersArrays.Add(monstersIdsArray1);
        monstersArrays.Add(monstersIdsArray2);
        monstersArrays.Add(monstersIdsArray3);
        monstersArrays.Add(monstersIdsArray4);
        monstersArrays.Add(monstersIdsArray5);
        monstersArrays.Add(monstersIdsArray6);
        monstersArrays.Add(monstersIdsArray7);
        monstersArrays.Add(monstersIdsArray8);
        monstersArrays.Add(monstersIdsArray9);
        monstersArrays.Add(monstersIdsArray10);
        monstersArrays.Add(monstersIdsArray11);
        monstersArrays.Add(monstersIdsArray12);
        monstersArrays.Add(monstersIdsArray13);
        monstersArrays.Add(monstersIdsArray14);
        monstersArrays.Add(monstersIdsArray15);
        monstersArrays.Add(monstersIdsArray16);
        monstersArrays.Add(monstersIdsArray17);
        monstersArrays.Add(monstersIdsArray18);
        monstersArrays.Add(monstersIdsArray19);


        // Split always returns at least one element, so an empty string gives one empty entry;
        // Start skips it when counting, and CheckEndWave counts it as a wave of none.
        monstersArrays[0] = monstersIds0.Split(splitchar);
        monstersArrays[1] = monstersIds1.Split(splitchar);
        monstersArrays[2] = monstersIds2.Split(splitchar);
        monstersArrays[3] = monstersIds3.Split(splitchar);
        monstersArrays[4] = monstersIds4.Split(splitchar);
        monstersArrays[5] = monstersIds5.Split(splitchar);
        monstersArrays[6] = monstersIds6.Split(splitchar);
        monstersArrays[7] = monstersIds7.Split(splitchar);
        monstersArrays[8] = monstersIds8.Split(splitchar);
        monstersArrays[9] = monstersIds9.Split(splitchar);
        monstersArrays[10] = monstersIds10.Split(splitchar);
        monstersArrays[11] = monstersIds11.Split(splitchar);
        monstersArrays[12] = monstersIds12.Split(splitchar);
        monstersArrays[13] = monstersIds13.Split(splitchar);
        monstersArrays[14] = monstersIds14.Split(splitchar);
        monstersArrays[15] = monstersIds15.Split(splitchar);
        monstersArrays[16] = monstersIds16.Split(splitchar);
        monstersArrays[17] = monstersIds17.Split(splitchar);
        monstersArrays[18] = monstersIds18.Split(splitchar);
        monstersArrays[19] = monstersIds19.Split(splitchar);

        
        PlayerData.EnemysNumber = 0;
        // Example: waves "0,3,5" and "2" with the other 18 strings empty give a spawnsNumber of 4.
        for(int i=0; i<20; i ++)
        {
            if (monstersArrays[i][0] != string.Empty)
            {
                spawnsNumber += monstersArrays[i].Length;
            }
        }
        

        // Seeds the countdown for the first wave; CheckEndWave seeds each later wave.
        spawnedMonstersInThisWave = monstersArrays[0].Length;
       



        PlayerData.EnemysNumber += spawnsNumber;



        execSpawner = GameObject.Find("ExecSpawner");
        antSpawner = GameObject.Find("AntSpawner");
        smallSpawner = GameObject.Find("SmallSpawner");
        tripodSpawner1 = GameObject.Find("Tripod1Spawner");
        tripodSpawner2 = GameObject.Find("Tripod2Spawner");
        flyingSpawner = GameObject.Find("FlyingMonsterSpawner");
        boss1Spawner = GameObject.Find("Boss1Spawner");
        boss2Spawner = GameObject.Find("Boss2Spawner");

        enemysKillesInThisWave = 0;



    }
	
	// Update is called once per frame
	void Update ()
    {
       
        // Runs before Spawn, so a wave that has just been cleared starts spawning in the same
        // frame.
        CheckEndWave();

        if (nextWave)
        {
            Spawn();
        }


    }

    private void CheckEndWave()
    {
        maxNextWaves = TowerScript.publicMaxNewWaves;
        actualWaveMonstersNumber = monstersArrays[waveNumber][0] == string.Empty ? 0 : monstersArrays[waveNumber].Length;
        // Waves advance only while waveNumber differs from TowerScript.publicMaxNewWaves, so that
        // value is the index of the last wave played. An empty wave needs 0 kills, so it ends on
        // the next frame after it is reached.
        if (enemysKillesInThisWave == actualWaveMonstersNumber && maxNextWaves != waveNumber)
        {
            CheckPerfectWave();
            nextWave = true;
            enemysKillesInThisWave = 0;
            waveNumber++;

            // TowerScript.waves goes down by one for each cleared wave.
            TowerScript.waves--;

            spawnedMonstersInThisWave = monstersArrays[waveNumber].Length;
        }

    }

    private void CheckPerfectWave()
    {
        // Full tower HP when the wave is cleared is worth 20 points, and 100% accuracy is worth 30
        // more.
        if (TowerScript.TowerHP >= TowerScript.TowerMaxHP)
        {
            TowerScript.points += 20;
            GameObject.Find("Score").GetComponent<UnityEngine.UI.Text>().text = "Score: " + TowerScript.points.ToString();
            StartCoroutine(SetPerfectWaveText());
        }

        CalculateAcuracy();
        if (accuracy >= 100f)
        {
            TowerScript.points += 30;
            GameObject.Find("Score").GetComponent<UnityEngine.UI.Text>().text = "Score: " + TowerScript.points.ToString();
            StartCoroutine(Set100AccuracyText());

        }
    }

    private void CalculateAcuracy()
    {
        // Uses the PlayerData totals, e.g. 45 hits over 50 shots gives 90. With 0 shots and 0 hits
        // the result is NaN, which earns no bonus.
        accuracy = (float)PlayerData.hittedEnemys / PlayerData.Shots * 100;
    }

    private IEnumerator SetPerfectWaveText()
    {
        GameObject.Find("PerfectWave").GetComponent<UnityEngine.UI.Text>().text = "PERFECT WAVE +20 POINTS!";
        yield return new WaitForSeconds(3);
        GameObject.Find("PerfectWave").GetComponent<UnityEngine.UI.Text>().text = string.Empty;
    }

    private IEnumerator Set100AccuracyText()
    {
        GameObject.Find("100Accuracy").GetComponent<UnityEngine.UI.Text>().text = "100% ACCURACY +30 POINTS";
        yield return new WaitForSeconds(3);
        GameObject.Find("100Accuracy").GetComponent<UnityEngine.UI.Text>().text = string.Empty;
    }

    private void Spawn()
    {
        // The float form of Random.Range includes both ends, giving 0.1 to 1.5.
        float random = UnityEngine.Random.Range(0.1f, 1.5f);
        if (spawnsNumber > 0)
        {
            // With the default values, the first wave's gaps are spawnDelay plus that, 2.1 to 3.5
            // seconds; later waves use spawnTime and get 1.1 to 2.5 seconds.
            if (waveNumber == 0) //stars with start delayed in first wave
            {
                if (nextSpawn)
                {
                    StartCoroutine(NextSpawnAfterTime(spawnDelay + random));


                }
            }
            else
            {
                if (nextSpawn)
                {
                    
                    StartCoroutine(NextSpawnAfterTime(spawnTime + random));
                }
            }
        }





    }

    private IEnumerator NextSpawnAfterTime(float seconds)
    {

        // Cleared before the wait so that Spawn does not start a second coroutine during it.
        nextSpawn = false;
        yield return new WaitForSeconds(seconds);



        // Throws on an entry that is not a number, such as extra spaces.
        int enemyIndex = int.Parse(monstersArrays[waveNumber][actualEnemyNumber]);

        // Same id-to-spawner grouping as endless mode; here ids 14 and 15 place bosses at their
        // own spawners. Any other id places nothing but is still counted as spawned below.
        if (enemyIndex == 0 || enemyIndex == 1 || enemyIndex == 9 || enemyIndex == 17)
        {
            Instantiate(enemies[enemyIndex], smallSpawner.transform.position, smallSpawner.transform.rotation);
           
          
        }
        else if (enemyIndex == 2 || enemyIndex == 3 || enemyIndex == 10 || enemyIndex == 18)
        {
            Instantiate(enemies[enemyIndex], antSpawner.transform.position, antSpawner.transform.rotation);
          
           
        }
        else if (enemyIndex == 4 || enemyIndex == 6 || enemyIndex == 11)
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
        else if (enemyIndex == 8 || enemyIndex == 13 || enemyIndex == 16 )
        {
            Instantiate(enemies[enemyIndex], execSpawner.transform.position, execSpawner.transform.rotation);
            
           
        }
        //boss
        else if (enemyIndex == 14)
        {
            Instantiate(enemies[enemyIndex], boss1Spawner.transform.position, boss1Spawner.transform.rotation);

        }
        else if (enemyIndex == 15)
        {
            Instantiate(enemies[enemyIndex], boss2Spawner.transform.position, boss2Spawner.transform.rotation);
        }

        spawnsNumber--;
        spawnedMonstersInThisWave--;
        actualEnemyNumber++;
       

        // After the wave's last entry, the index returns to 0 for the next array, and spawning
        // stops until CheckEndWave sees every kill.
        if (spawnedMonstersInThisWave == 0)
        {
            actualEnemyNumber = 0;
            nextWave = false;
        }
        nextSpawn = true;
    }

    private void BossSceneSystem()
    {

        Instantiate(enemies[14], boss1Spawner.transform.position, boss1Spawner.transform.rotation);


    }


}
