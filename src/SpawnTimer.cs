/*
 * Reveals each object in a list once its own time has passed. Awake hides them all; Update,
 * roughly once a second, adds the elapsed time to a running total and activates every object whose
 * threshold that total has reached.
 */
using UnityEngine;

public class SpawnTimer : MonoBehaviour
{

    public GameObject[] gameObjects;
    public float[] spawnTimers;
    private bool[] spawned;
    private float currentTimer;
    private float checkTimer;
    private bool allSpawned;

    // Use this for initialization
    void Awake()
    {
        if (gameObjects.Length != spawnTimers.Length)
        {
            Debug.LogError("gameObjects need to have the same number of objects as spawnTimers");
        }

        spawned = new bool[gameObjects.Length];

        for (int i = 0; i < gameObjects.Length; i++)
        {
            gameObjects[i].SetActive(false);
            spawned[i] = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Checks run only after more than a second has built up, so an object can appear up to
        // about a second after its threshold; once every one is shown the checks stop.
        if(!allSpawned && checkTimer > 1.0f)
        {
            currentTimer += checkTimer;
            checkTimer = 0.0f;
            
            allSpawned = true;

            // Only pairs are checked, so with arrays of different lengths, which Awake logs, the
            // longer one's extra entries are left out.
            for(int i = 0; i < Mathf.Min(spawnTimers.Length, gameObjects.Length); i++)
            {
                if(!spawned[i])
                {
                    if(currentTimer >= spawnTimers[i])
                    {
                        gameObjects[i].SetActive(true);
                        spawned[i] = true;
                    }
                    else
                    {
                        allSpawned = false;
                    }
                }
            }

            if (allSpawned)
            {
                Debug.Log("All spawned");
            }
        }

        checkTimer += Time.deltaTime;

    }
}
