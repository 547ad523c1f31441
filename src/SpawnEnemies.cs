/*
 * Spawns enemies in waves as a per-frame state machine. Update advances the timers, then calls
 * StartWave to open a wave or SpawnEnemy to release the wave's next enemy, and SpawnEnemy calls
 * FinishedWave once the wave's count is reached. Fixed mode reads the amount, cooldownEnemies and
 * cooldownWave tables by wave index. Random mode keeps a one-wave lookahead: RandomWave promotes
 * the prepared next wave to current and rolls a new one from prefab difficulty ratings. Reset
 * seeds that lookahead and, in random mode, the difficulty and speed arrays, so it must run before
 * any wave starts.
 */
using System;
using System.Linq;
using UnityEngine;

public class SpawnEnemies : MonoBehaviour
{
    public bool highlightOn = true;

    /// <summary>
    /// Number of regular waves in random mode; wave indices at or past it are the boss or final
    /// stage.
    /// </summary>
    public int waves = 5;
    /// <summary>
    /// Difficulty budget at wave 0 in random mode; RandomWave interpolates toward endingDifficulty
    /// as currentWave approaches waves.
    /// </summary>
    public int startingDifficulty = 5;
    public int endingDifficulty = 70;
    /// <summary>
    /// Bounds in seconds for a generated wave cooldown; RandomWave centres the cooldown on the
    /// average of these two and clamps it into this range.
    /// </summary>
    public float minWait = 10f;
    public float maxWait = 25f;
    /// <summary>
    /// A prefab is accepted only if maxSpawn + 1 copies exceed the wave budget. At 1 or below every
    /// generated wave has one enemy, and at 0 or below the cost test is skipped.
    /// </summary>
    public int maxSpawn = 40;
    /// <summary>
    /// RandomWave uses the tables when mixedRatio &lt;= Random.value, so 0.3 gives about 70% table
    /// waves and 1.0 almost none.
    /// </summary>
    public float mixedRatio = 1.0f;
    /// <summary>
    /// Health and armour factor for later episodes, applied as episodeMultiplier × episode³; with
    /// 2, episode 2 gives ×16 and episode 3 gives ×54.
    /// </summary>
    public int episodeMultiplier = 2;

    public string enemyName = "None";
    public string nextName = "None";

    /// <summary>
    /// Raised by FinishedWave each time an infinite-mode run wraps around; Reset returns it to 1.
    /// </summary>
    public int episode = 1;

    /// <summary>
    /// When set, Start skips the GameFlow, buy-tower and wave-log lookups and Reset uses zero
    /// cooldowns, so every call into those objects is guarded by this flag.
    /// </summary>
    public bool invisible = false;
    public bool randomMode = false;

    public Transform bossPrefab;
    /// <summary>
    /// Each spawn picks one of these at random, so the array must not be empty.
    /// </summary>
    public Transform[] spawnPoint;
    /// <summary>
    /// Fixed mode indexes this by wave, in parallel with amount, cooldownEnemies and cooldownWave.
    /// Random mode draws from it as a pool, and each prefab needs an EnemyHealth component.
    /// </summary>
    public Transform[] enemyPrefab;

    public int[] amount;
    public float[] cooldownEnemies;
    public float[] cooldownWave;

    /// <summary>
    /// Makes the end of the last wave restart at wave 1 with a higher episode instead of finishing
    /// the mission.
    /// </summary>
    public bool infiniteMode = false;

    private WaypointCircuit circuit;
    private Transform enemies;
    private string towerData = "\n";

    // Check audio
    public GameObject soundZombieWounded;
    public GameObject soundZombiePolice;
    public GameObject soundZombieMechanic;
    public GameObject soundZombieMaid;
    public GameObject soundZombieFireman;
    public GameObject soundZombieFarmer;
    public GameObject soundZombieButcher;
    public GameObject soundZombieBoy;
    public GameObject soundWightScreamer;
    public GameObject soundSkinlessZombie;
    public GameObject soundDireZombie;
    public GameObject soundFrenziedNurse;
    public GameObject soundLeatherZombie;
    public GameObject soundReaperZombie;
    public GameObject soundGeneticZombie;
    public GameObject soundZombieLady;
    public GameObject soundZombieClown;
    public GameObject soundZombieCop;
    public GameObject soundZombieDoctor;
    public GameObject soundZombieGirl;
    public GameObject soundZombieMan;
    public GameObject soundZombieOfficer;
    public GameObject soundZombiePatient;
    public GameObject soundZombiePrisoner;
    public GameObject soundZombieStabbed;
    public GameObject soundZombieSurvivor;
    public GameObject soundZombieWoman;
    public GameObject soundZombieClaw;
    public GameObject soundZombieHulk;
    public GameObject soundZombieParasite;
    public GameObject soundZombieViral;
    public GameObject soundPreservedDead;

    public GameObject soundSlime;
    public GameObject soundGoblin;
    public GameObject soundSkeleton;
    public GameObject soundZombie;
    public GameObject soundSnake;
    public GameObject soundCorpseEater;
    public GameObject soundZombieEater;
    public GameObject soundOrc;
    public GameObject soundSpider;
    public GameObject soundSpiderMother;

    public GameObject soundPowerFist; 
    public GameObject soundGhoul;

    public GameObject soundBloat;

    public GameObject soundBoss;
    public GameObject soundDefault;

    /// <summary>
    /// Estimated seconds until the following wave, refreshed every unpaused frame by CalcNextWave.
    /// </summary>
    public float nextWaveTimer = 0f;

    public int enemyAmount = 0;
    public int nextAmount = 0;


    /// <summary>
    /// Base time limit in minutes; when above zero Reset turns it into duration, scaled by the
    /// squared unlock count, and expiry ends the level.
    /// </summary>
    public float waveDuration = 0f;


    // randomMode intergers
    public int currentWave = 0;
    /// <summary>
    /// Enemies spawned so far in the current wave; SpawnEnemy compares it with the wave's size to
    /// close the wave.
    /// </summary>
    public int currentEnemy = 0;

    /// <summary>
    /// Seconds since the last wave start or spawn; both StartWave and SpawnEnemy zero it, and
    /// Update compares it with the wave or per-enemy cooldown.
    /// </summary>
    public float currentCooldown = 0;
    /// <summary>
    /// Table amounts grow by floor(amount × multiplier); generated budgets and boss health grow by
    /// (1 + multiplier).
    /// </summary>
    public float multiplier = 0f;
    /// <summary>
    /// True from StartWave until FinishedWave; decides whether Update waits for the wave cooldown
    /// or the per-enemy cooldown.
    /// </summary>
    private bool spawningEnemies = false;
    
    private Bank bank;

    /// <summary>
    /// Accumulates unpaused time while spawning is active; nothing in this class resets it.
    /// </summary>
    public float skipWaveCooldown = 0f;

    private ExportData exportData;

    private float bonus = 0f;

    private GameFlow gameFlow;
    
    /// <summary>
    /// Set when the last wave ends outside infinite mode; freezes Update's spawning logic until
    /// Reset.
    /// </summary>
    private bool stopSpawning = false;
    private bool pause = false;

    /// <summary>
    /// Random-mode state for the wave being spawned, promoted from the next* fields by RandomWave.
    /// </summary>
    private int currentEnemyPrefab;
    private int currentEnemyAmount;
    private float currentCooldownEnemies;
    private float currentCooldownWave;

    /// <summary>
    /// Random-mode lookahead for the following wave, rolled by RandomWave and shown in the
    /// next-wave labels.
    /// </summary>
    private int nextEnemyPrefab;
    private int nextEnemyAmount;
    private float nextCooldownEnemies;
    private float nextCooldownWave;

    /// <summary>
    /// Per-prefab cost and speed, built by Reset only in random mode.
    /// </summary>
    private float[] difficulty;
    private float[] speed;

    /// <summary>
    /// Scratch values for RandomWave's selection loop; CheckNextEnemyPrefab reads candidatePrefab,
    /// currentDifficulty and currentPrefabRolls from here, so it only means something inside that
    /// loop.
    /// </summary>
    private float cleanDifficulty;
    private float currentDifficulty;
    private bool prefabChosen;
    private int tries;
    private int currentPrefabRolls;
    private int candidatePrefab;

    private int spawnLocation;

    public TimeSpan duration;

    private BuyTowerMenu buyTowerMenu;

    private int initialStartingDifficulty;
    private int initialEndingDifficulty;

    private WaveLogMenu waveLogMenu;

    /// <summary>
    /// While paused, Update skips both spawning and the countdown of duration.
    /// </summary>
    public void TogglePause(bool p) {
        pause = p;
    }

    private void Start()
    {
        enemies = GameObject.Find("Enemies").transform;

        // Circuit
        circuit = transform.Find("Waypoints").GetComponent<WaypointCircuit>();
        bank = GameObject.Find("Bank").transform.GetComponent<Bank>();
        
        // GameFlow, BuyTowerMenu and WaveLogMenu are fetched only for visible spawners; later
        // calls to them are guarded by invisible.
        if (!invisible)
        {
            gameFlow = GameObject.Find("Game Flow").transform.GetComponent<GameFlow>();
            buyTowerMenu = GameObject.Find("Buy Tower Menu").transform.GetComponent<BuyTowerMenu>();
            waveLogMenu = GameObject.Find("Wave Log Menu").transform.GetComponent<WaveLogMenu>();
        }

        initialStartingDifficulty = startingDifficulty;
        initialEndingDifficulty = endingDifficulty;
        // Unity calls OnEnable before Start, so Reset has already run once; this second run
        // restores the same initial state.
        Reset();

        exportData = GameObject.FindGameObjectWithTag("ExportData").transform.GetComponent<ExportData>();
    }

    // This is to fix a BUG in the game loop
    // During intro, the enemies will start spawning after
    // you restart the level, its hacked out
    void OnEnable()
    {
        Reset();
    }

    /// <summary>
    /// Returns to wave 0 and episode 1 and seeds the lookahead with prefab 0 × 1 and 10-second
    /// cooldowns (0 when invisible). In random mode it also builds the cost tables and calls
    /// RandomWave once, which promotes that seed and prepares a real next wave.
    /// </summary>
    void Reset()
    {
        stopSpawning = false;
        currentWave = 0;
        episode = 1;
        enemyName = "None";
        enemyAmount = 0;
        nextName = "None";
        nextAmount = 0;

        currentEnemyPrefab = 0;
        currentEnemyAmount = 1;

        // Invisible mode cooldown is 0 so we can speed up testing
        if (!invisible)
        {
            currentCooldownEnemies = 10;
            currentCooldownWave = 10;

            nextCooldownEnemies = 10;
            nextCooldownWave = 10;
        }
        else
        {
            currentCooldownEnemies = 0;
            currentCooldownWave = 0;

            nextCooldownEnemies = 0;
            nextCooldownWave = 0;
        }


        nextEnemyPrefab = 0;
        nextEnemyAmount = 1;        

        if (randomMode)
        {
            // Initializing difficulty values
            difficulty = new float[enemyPrefab.Length];
            speed = new float[enemyPrefab.Length];

            for (int i = 0; i <= enemyPrefab.Length - 1; i++)
            {
                EnemyHealth health = enemyPrefab[i].GetComponent<EnemyHealth>();
                // Cost is total hit points weighted by the rating; 100 health, 20 armour and
                // rating 0.5 give 60.
                difficulty[i] = (health.maxHealth + health.maxArmour) * health.difficutlyRating;
                speed[i] = health.speed;
            }

            RandomWave();
        }



        if (waveDuration > 0 && !invisible)
        {
            // Starting at -2 means the first two unlocked or unlockable entries add nothing. With
            // five such entries multiply is 3 and duration is 9 × waveDuration minutes; with two
            // or fewer it is floored to 1.
            int multiply = -2;
            // Reset can run from OnEnable before Start has fetched the menu, so it is looked up
            // here if still missing.
            if (!buyTowerMenu)
            {
                buyTowerMenu = GameObject.Find("Buy Tower Menu").transform.GetComponent<BuyTowerMenu>();
            }
            for (int i = 0; i < buyTowerMenu.unlockable.Length; i++)
            {
                if (buyTowerMenu.unlocked[i] || buyTowerMenu.unlockable[i])
                {
                    multiply++;
                }
            }

            if (multiply <= 0)
            {
                multiply = 1;
            }


            duration = TimeSpan.FromMinutes(waveDuration * multiply * multiply);
        }


    }

    // Update is called once per frame
    void Update()
    {
        // Pause freezes everything, including the duration countdown, which otherwise keeps
        // running after stopSpawning is set.
        if (!pause)
        {
        if (!stopSpawning)
        {
            currentCooldown += Time.deltaTime;
            skipWaveCooldown += Time.deltaTime;
            // Only a timed level (waveDuration set, not invisible) has a duration that runs out.
            bool timedOut = waveDuration > 0 && !invisible && duration <= TimeSpan.Zero;

            if (randomMode)
            {
                #region Random Mode
                // Random mode holds a new wave while 100 or more enemies sit under the Enemies
                // parent and does not test the time limit here; fixed mode allows up to 200.
                if (!spawningEnemies && currentCooldown > currentCooldownWave && enemies.childCount < 100)
                {
                    StartWave();
                    Debug.Log("currentCooldownEnemies[" + currentWave + "]: " + currentCooldownEnemies);
                    Debug.Log("nextCooldownEnemies[" + currentWave + "]: " + nextCooldownEnemies);
                }
                else
                {
                    if (spawningEnemies && currentCooldown > currentCooldownEnemies)
                    {
                        SpawnEnemy();
                    }

                }

                #endregion
            }
            else if (!spawningEnemies && currentCooldown > cooldownWave[currentWave] && enemies.childCount < 200 && !timedOut)
            {
                StartWave();
            }
            else
            {
                // Each enemy after the first waits the wave's per-enemy cooldown, since SpawnEnemy
                // zeros currentCooldown.
                if (spawningEnemies && currentCooldown > cooldownEnemies[currentWave])
                {
                    SpawnEnemy();
                }
                // A timed level whose time ran out between waves ends as FinishedWave ends it.
                else if (!spawningEnemies && !infiniteMode && timedOut)
                {
                    FinishedWave();
                }
            }
            
            CalcNextWave();
        }
        if (waveDuration > 0)
        {
            // Counts down by frame time even after spawning stops; once it reaches zero, the next
            // FinishedWave ends the level.
            duration -= TimeSpan.FromSeconds(Time.deltaTime); 
        }
        }
    }


    /// <summary>
    /// Fills the current and next labels, marks spawning, turns on the wave's sound, spawns the
    /// first enemy at once and reports both waves to the wave log.
    /// </summary>
    private void StartWave()
    {
        currentCooldown = 0;
        currentEnemy = 0;

        if (randomMode)
        {
            RandomWave();
        }
        else
        {

            enemyName = enemyPrefab[currentWave].name;
            enemyAmount = amount[currentWave];

            // Example: amount 10 with multiplier 0.5 gives 10 + 5 = 15.
            enemyAmount += Mathf.FloorToInt(amount[currentWave] * multiplier);
            currentEnemyPrefab = currentWave;
            currentEnemyAmount = enemyAmount;

            // On the last table entry there is no next prefab, so the next label becomes Victory.
            if (currentWave < enemyPrefab.Length - 1)
            {
                nextEnemyPrefab = currentWave + 1;
                nextName = enemyPrefab[currentWave + 1].name;
                nextAmount = amount[currentWave + 1];
                nextAmount += Mathf.FloorToInt(amount[currentWave + 1] * multiplier);
            }
            else
            {
                nextName = "Victory";
                nextAmount = 1;
            }
        }

        spawningEnemies = true;
        // Copied before SpawnEnemy, which may call FinishedWave and advance currentWave, so the
        // log reports the wave that actually started.
        int wave = currentWave;

        // Must run after RandomWave has set enemyName, since the sound chosen depends on it, and
        // before the first enemy, whose spawn can end the wave and switch the sound off.
        SoundControl(true);

        SpawnEnemy();
        
        if (!invisible)
        {
            // At or past the regular wave count with a boss, the boss is the current wave and no
            // next wave is shown.
            if (randomMode && wave >= waves && bossPrefab)
            {
                waveLogMenu.SetNextWave(wave, bossPrefab, currentEnemyAmount, null, nextAmount);
            }
            else
            {
                // Reached in random mode when RandomWave has labelled the following wave as the
                // boss.
                if (nextName == "Boss")
                {
                    waveLogMenu.SetNextWave(wave, enemyPrefab[currentEnemyPrefab], currentEnemyAmount, bossPrefab, nextAmount);
                }
                else
                {
                    // Victory has no prefab, so null is passed for the next wave.
                    waveLogMenu.SetNextWave(wave, enemyPrefab[currentEnemyPrefab], currentEnemyAmount, nextName == "Victory" ? null : enemyPrefab[nextEnemyPrefab], nextAmount);
                }
            }
        }
    }

    /// <summary>
    /// Places one enemy at a random spawn point, joins it to the waypoint circuit and the Enemies
    /// parent, scales it for episode and boss stage, and closes the wave when the count is reached.
    /// </summary>
    private void SpawnEnemy()
    {
        // Random.value can return 1, so the index is capped at the last spawn point.
        spawnLocation = Mathf.Min(Mathf.FloorToInt(UnityEngine.Random.value * spawnPoint.Length), spawnPoint.Length - 1);
        // Zeroing here makes Update wait a full per-enemy cooldown before the next spawn.
        currentCooldown = 0;
        currentEnemy += 1;

        Transform enemy;

        if (randomMode)
        {
            // Past the regular waves the boss prefab replaces the rolled one.
            if (currentWave >= waves && bossPrefab)
            {
                enemy = Instantiate(bossPrefab, spawnPoint[spawnLocation].position, spawnPoint[spawnLocation].rotation) as Transform;
            }
            else
            {
                enemy = Instantiate(enemyPrefab[currentEnemyPrefab], spawnPoint[spawnLocation].position, spawnPoint[spawnLocation].rotation) as Transform;
            }
        }
        else
        {
            enemy = Instantiate(enemyPrefab[currentWave], spawnPoint[spawnLocation].position, spawnPoint[spawnLocation].rotation) as Transform;
        }

        if (enemy)
        {
            WaypointProgressTracker tracker = enemy.GetComponent<WaypointProgressTracker>();
            tracker.SetCircuit(circuit);
            tracker.Reset(0);

            EnemyHealth health = enemy.GetComponent<EnemyHealth>();
            health.SetParent(enemies);

            // Set default episode health modifier
            if (episode > 1)
            {
                    // Maxima are scaled and current values set to them, so the enemy starts at
                    // full strength.
                    health.maxHealth *= episodeMultiplier * episode * episode * episode;
                    health.currentHealth = health.maxHealth;
                    health.maxArmour *= episodeMultiplier * episode * episode * episode;
                    health.currentArmour = health.maxArmour;
            }

            // Boss
            if (currentWave >= waves && bossPrefab)
            {
                // This check ignores randomMode, so fixed-mode waves at or past waves are also
                // scaled and flagged as bosses; multiplier 0.5 gives ×1.5 health and armour.
                health.maxHealth *= (1 + (multiplier));
                health.currentHealth = health.maxHealth;
                health.maxArmour *= (1 + (multiplier));
                health.currentArmour = health.maxArmour;
                health.boss = true;
            }

        }
        // Check to end spawning and wave
        if (randomMode && currentEnemy >= currentEnemyAmount || !randomMode && currentEnemy >= amount[currentWave])
        {
            // Because && binds tighter than ||, this fires when random mode reaches
            // currentEnemyAmount or fixed mode reaches amount[currentWave].
            FinishedWave();
        }
        
        if (!highlightOn && enemy)
        {
            shaderGlow glow = enemy.GetComponent<shaderGlow>();
            glow.enabled = false;
        }
    }

    /// <summary>
    /// Ends the current wave. When time has run out or the last wave is done it also ends the
    /// level: infinite mode wraps to wave 1 of a harder episode, otherwise spawning stops with
    /// Victory labels.
    /// </summary>
    private void FinishedWave()
    {
        spawningEnemies = false;

        // Must come before enemyName changes to Victory, because SoundControl picks the sound to
        // silence by that name.
        SoundControl(false);


        if ((waveDuration > 0 && duration <= TimeSpan.Zero) || (randomMode && currentWave >= waves) || (!randomMode && currentWave >= enemyPrefab.Length - 1))
        {
            // Wrapping goes to wave 1, not 0, so wave 0 is played once per run.
            currentWave = 1;
            if (infiniteMode)
            {
                episode++;
            }
            else
            {
                if (!invisible)
                {
                    gameFlow.FinishedMission();
                }
                stopSpawning = true;

                enemyName = "Victory";
                enemyAmount = 1;
                nextName = "Victory";
                nextAmount = 1;
            }
        }
        else
        {
            currentWave++;
        }
    }


    /// <summary>
    /// Forwards to GameFlow only for visible spawners, the only ones Start gives a GameFlow
    /// reference.
    /// </summary>
    private void AutoSave()
    {
        if (!invisible)
        {
            gameFlow.AutoSave();
        }
    }

    /// <summary>
    /// Switches on or off the sound object matching enemyName. Slime and spider variants share one
    /// object, unmatched names use soundDefault, and Boss calls GameFlow.Boss on both switches.
    /// </summary>
    private void SoundControl(bool turnOn)
    {

        switch (enemyName)
        {
            case "Zombie Wounded":
                soundZombieWounded.gameObject.SetActive(turnOn);
                break;
            case "Zombie Police":
                soundZombiePolice.gameObject.SetActive(turnOn);
                break;
            case "Zombie Mechanic":
                soundZombieMechanic.gameObject.SetActive(turnOn);
                break;
            case "Zombie Maid":
                soundZombieMaid.gameObject.SetActive(turnOn);
                break;
            case "Zombie Fireman":
                soundZombieFireman.gameObject.SetActive(turnOn);
                break;
            case "Zombie Farmer":
                soundZombieFarmer.gameObject.SetActive(turnOn);
                break;
            case "Zombie Butcher":
                soundZombieButcher.gameObject.SetActive(turnOn);
                break;
            case "Zombie Boy":
                soundZombieBoy.gameObject.SetActive(turnOn);
                break;
            case "Zombie Screamer":
                soundWightScreamer.gameObject.SetActive(turnOn);
                break;
            case "Skinless Zombie":
                soundSkinlessZombie.gameObject.SetActive(turnOn);
                break;
            case "Dread Zombie":
                soundDireZombie.gameObject.SetActive(turnOn);
                break;
            case "Frenzied Nurse":
                soundFrenziedNurse.gameObject.SetActive(turnOn);
                break;
            case "Leather Zombie":
                soundLeatherZombie.gameObject.SetActive(turnOn);
                break;
            case "Reaper Zombie":
                soundReaperZombie.gameObject.SetActive(turnOn);
                break;
            case "Genetic Zombie":
                soundGeneticZombie.gameObject.SetActive(turnOn);
                break;
            case "Zombie Lady":
                soundZombieLady.gameObject.SetActive(turnOn);
                break;
            case "Zombie Clown":
                soundZombieClown.gameObject.SetActive(turnOn);
                break;
            case "Zombie Cop":
                soundZombieCop.gameObject.SetActive(turnOn);
                break;
            case "Zombie Doctor":
                soundZombieDoctor.gameObject.SetActive(turnOn);
                break;
            case "Zombie Girl":
                soundZombieGirl.gameObject.SetActive(turnOn);
                break;
            case "Zombie Man":
                soundZombieMan.gameObject.SetActive(turnOn);
                break;
            case "Zombie Officer":
                soundZombieOfficer.gameObject.SetActive(turnOn);
                break;
            case "Zombie Patient":
                soundZombiePatient.gameObject.SetActive(turnOn);
                break;
            case "Zombie Prisoner":
                soundZombiePrisoner.gameObject.SetActive(turnOn);
                break;
            case "Zombie Stabbed":
                soundZombieStabbed.gameObject.SetActive(turnOn);
                break;
            case "Zombie Survivor":
                soundZombieSurvivor.gameObject.SetActive(turnOn);
                break;
            case "Zombie Woman":
                soundZombieWoman.gameObject.SetActive(turnOn);
                break;
            case "Claw Zombie":
                soundZombieClaw.gameObject.SetActive(turnOn);
                break;
            case "Hulk Zombie":
                soundZombieHulk.gameObject.SetActive(turnOn);
                break;
            case "Parasite Zombie":
                soundZombieParasite.gameObject.SetActive(turnOn);
                break;
            case "Viral Zombie":
                soundZombieViral.gameObject.SetActive(turnOn);
                break;
            case "Preserved Dead":
                soundPreservedDead.gameObject.SetActive(turnOn);
                break;
            case "Slime Tiny":
            case "Slime Spawn":
            case "Slime":
            case "Slime Parent":
            case "Slime Big":
            case "Slime Huge":
                soundSlime.gameObject.SetActive(turnOn);
                break;
            case "Goblin":
                soundGoblin.gameObject.SetActive(turnOn);
                break;
            case "Skeleton":
                soundSkeleton.gameObject.SetActive(turnOn);
                break;
            case "Zombie":
                soundZombie.gameObject.SetActive(turnOn);
                break;
            case "Snake Spawn":
                soundSnake.gameObject.SetActive(turnOn);
                break;
            case "Corpse Eater":
                soundCorpseEater.gameObject.SetActive(turnOn);
                break;
            case "Zombie Eater":
                soundZombieEater.gameObject.SetActive(turnOn);
                break;
            case "Orc":
                soundOrc.gameObject.SetActive(turnOn);
                break;
            case "Spider":
            case "Spider Spawn":
                soundSpider.gameObject.SetActive(turnOn);
                break;
            case "Spider Queen":
                soundSpiderMother.gameObject.SetActive(turnOn);
                break;
            case "Ghoul":
                soundGhoul.gameObject.SetActive(turnOn);
                break;
            case "Power Fist":
                soundPowerFist.gameObject.SetActive(turnOn);
                break;
            case "Bloat":
                soundBloat.gameObject.SetActive(turnOn);
                break;
            case "Boss":
                soundBoss.gameObject.SetActive(turnOn);
                if (!invisible)
                {
                    gameFlow.Boss();
                }
                break;
            default:
                soundDefault.gameObject.SetActive(turnOn);
                break;
        }

    }

    /// <summary>
    /// Advances the random-mode lookahead: the prepared next wave becomes current, a new next wave
    /// is read from the tables or generated from a budget, and the labels are rebuilt.
    /// </summary>
    private void RandomWave()
    {
        // "Forced" wave calculations to imitate the 2 waves loades at spawn
        currentEnemyPrefab = nextEnemyPrefab;
        currentEnemyAmount = nextEnemyAmount;
        currentCooldownEnemies = nextCooldownEnemies;
        currentCooldownWave = nextCooldownWave;

        // Check if the wave is the final wave
        if (currentWave >= waves - 1 && bossPrefab)
        {
            // At the last regular wave with a boss, the next slot gets a placeholder of prefab 0 ×
            // 1, since SpawnEnemy and the labels put the boss there.
            nextEnemyPrefab = 0;
            nextEnemyAmount = 1;
            nextCooldownEnemies = 10;
            nextCooldownWave = 10;
        }
        else
        {
            if (mixedRatio <= UnityEngine.Random.value)
            {
                Debug.Log("Using default wave on nextwave(" + (currentWave + 1) + ") because mixedRatio(" + mixedRatio + ") <= random value");
                nextEnemyPrefab = currentWave + 1;
                // Table waves use index currentWave + 1, so the tables must reach that index.
                nextEnemyAmount = amount[currentWave + 1];
                nextEnemyAmount += Mathf.FloorToInt(amount[currentWave + 1] * multiplier);
                nextCooldownEnemies = cooldownEnemies[currentWave + 1];
                nextCooldownWave = cooldownWave[currentWave + 1];
            }
            else
            {
                // Integer arithmetic runs before the float assignment: start 5, end 70, waves 4,
                // wave 1 gives 5 + 65 / 4 = 5 + 16 = 21, not 21.25.
                cleanDifficulty = startingDifficulty + (endingDifficulty - startingDifficulty) * currentWave / waves;

                cleanDifficulty *= (1 + (multiplier));

                // A budget of 1 or less is raised to 5.
                if (cleanDifficulty <= 1)
                {
                    cleanDifficulty = 5;
                }
                
                // Randomises the budget to 75–125% of the base, so 21 becomes anything from 15.75
                // to 26.25.
                currentDifficulty = cleanDifficulty * (0.75f + (0.5f * UnityEngine.Random.value));

                prefabChosen = false;
                tries = 0;
                currentPrefabRolls = 0;

                while (!prefabChosen)
                {
                    // Rounds to the nearest index, so the first and last prefabs get half the
                    // chance of the others; with five prefabs index 0 needs Random.value below
                    // 0.125.
                    candidatePrefab = Mathf.FloorToInt(0.5f + (UnityEngine.Random.value * (enemyPrefab.Length - 1)));
                    if (candidatePrefab == currentEnemyPrefab)
                    {
                        // CheckNextEnemyPrefab allows a repeat of the current prefab only after it
                        // has come up more than enemyPrefab.Length times.
                        currentPrefabRolls++;
                    }
                    if (CheckNextEnemyPrefab())
                    {
                        nextEnemyPrefab = candidatePrefab;
                        prefabChosen = true;
                    }
                    else if (tries > 10 * enemyPrefab.Length)
                    {
                        // After more than 10 × prefab-count rejected rolls, the last candidate is
                        // taken even though it failed the check.
                        nextEnemyPrefab = candidatePrefab;
                        Debug.Log("WARNING: could not randomly select enemy after " + 10 * enemyPrefab.Length + " tries");
                        Debug.Log("at difficulty: " + currentDifficulty + ". " + enemyPrefab[nextEnemyPrefab] + " selected.");
                        prefabChosen = true;
                    }
                    tries++;
                }
                
                if (maxSpawn <= 1)
                {
                    nextEnemyAmount = 1;
                }
                else
                {
                // One more than the number of whole costs in the budget: budget 30 and cost 8 give
                // 3 + 1 = 4. For a prefab that passed the check this lies between 2 and maxSpawn +
                // 1. The per-enemy cooldown below follows from it: speed 1.5, four enemies and
                // Random.value 0.5 give 0.5 + 0.75 = 1.25 s. The wave cooldown scales the
                // minWait–maxWait midpoint by the roll's 0.75–1.25 factor, so defaults 10 and 25
                // give 13.1–21.9 s.
                nextEnemyAmount = Mathf.FloorToInt(currentDifficulty / difficulty[nextEnemyPrefab]) + 1;
                }

                // base + offset
                nextCooldownEnemies = 0.75f / speed[nextEnemyPrefab] + 6 * UnityEngine.Random.value / nextEnemyAmount;

                // current cooldown grows with number of enemies as well
                nextCooldownWave = Mathf.Min(maxWait, Mathf.Max(minWait, (maxWait + minWait) / 2f * currentDifficulty / cleanDifficulty));
            }
        }

        // StartWave calls SoundControl only after this, so the sound follows the promoted prefab.
        enemyName = enemyPrefab[currentEnemyPrefab].name;
        enemyAmount = currentEnemyAmount;

        // Up to the last regular wave the next label shows Boss or the rolled prefab; beyond it
        // the current wave becomes the boss and the next is Victory.
        if (currentWave <= waves - 1)
        {
            // Boss
            if (currentWave >= waves - 1 && bossPrefab)
            {
                nextName = "Boss";
            }
            else
            {
                nextName = enemyPrefab[nextEnemyPrefab].name;
            }

            nextAmount = nextEnemyAmount;
        }
        else
        {
            nextName = "Victory";
            nextAmount = 1;
            if (bossPrefab)
            {
                enemyName = "Boss";
            }
        }
    }

    /// <summary>
    /// Between waves the estimate is the wave cooldown left. While spawning, or at wave 0, it is
    /// remaining enemies × per-enemy cooldown plus wave cooldown minus elapsed time; 4 left at 2 s,
    /// a 15 s wave cooldown and 0.5 s elapsed give 8 + 14.5 = 22.5.
    /// </summary>
    private void CalcNextWave()
    {
        // If it cannot spawn yet don't give a clock
        if (!spawningEnemies && currentWave > 0)
        {
            if (randomMode)
            {
                nextWaveTimer = currentCooldownWave - currentCooldown;
            }
            else
            {
                nextWaveTimer = cooldownWave[currentWave] - currentCooldown;
            }
        }
        else
        {
            if (randomMode)
            {
                nextWaveTimer = (currentEnemyAmount - currentEnemy);
                nextWaveTimer *= currentCooldownEnemies;
                nextWaveTimer += (currentCooldownWave - currentCooldown);
            }
            else
            {
                nextWaveTimer = (amount[currentWave] - currentEnemy);
                nextWaveTimer *= cooldownEnemies[currentWave];
                nextWaveTimer += (cooldownWave[currentWave] - currentCooldown);
            }
        }
    }

    /// <summary>
    /// Accepts candidatePrefab when its cost is below the budget and above budget / (maxSpawn + 1),
    /// so one to maxSpawn + 1 copies fit; maxSpawn 0 or below skips the cost test. Either way the
    /// current prefab is refused until it has been rolled more than enemyPrefab.Length times.
    /// </summary>
    private bool CheckNextEnemyPrefab()
    {
        return ((maxSpawn <= 0 
                || (enemyPrefab[candidatePrefab]
                    && difficulty[candidatePrefab] < currentDifficulty
                    && (maxSpawn + 1) * difficulty[candidatePrefab] > currentDifficulty))
                && (candidatePrefab != currentEnemyPrefab || currentPrefabRolls > enemyPrefab.Length));
    }
}
