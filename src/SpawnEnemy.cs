/*
 * Spawner that creates one enemy per validChoices entry in Awake, parents each at its own position
 * and holds it back by setting its EnemyActivation range to 0. While the player is within
 * distanceToActivate, a frame-based timer releases the first queued enemy each time it reaches
 * spawnTime. A release raises that enemy's range to 20, shows the Quad child and plays the spawn
 * sound; both are hidden and stopped once the timer passes 2.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpawnEnemy : MonoBehaviour
{
    Transform Quad;
    public ENEMYTYPE[] validChoices;
    public float spawnTime = 5;
    public float distanceToActivate = 10;
    List<GameObject> enemyes = new List<GameObject>();
    float timerTillSpawn;
    GameObject m_player;
    AudioSource spawnAudio;
    void Awake()
    {
        Quad = transform.Search("Quad");
        Quad.gameObject.SetActive(false);
        m_player = GameObject.FindGameObjectWithTag("Player");
        spawnAudio = transform.GetComponent<AudioSource>();
        foreach (ENEMYTYPE type in validChoices)
        {
            GameObject enemyPref = SpawnEnemy.createEnemy(type);
            enemyPref.transform.parent = this.transform;
            enemyPref.transform.localPosition = Vector3.zero;
            // Each prefab needs EnemyActivation on its root; with range 0 the enemy child stays
            // off unless the player is at distance exactly 0.
            enemyPref.GetComponent<EnemyActivation>().distanceToActivate = 0;
            enemyes.Add(enemyPref);
        }
    }

    void Update()
    {
        // Grows 0.01 per frame even while the player is far, so the default spawnTime 5 means 500
        // frames, and a spawn can happen as soon as the player comes within range.
        timerTillSpawn += 0.01f;
        float distance = Vector3.Distance(transform.position, m_player.transform.position);
        if (distance > distanceToActivate)
        {
            return;
        }
        if (timerTillSpawn >= spawnTime)
        {
            Spawn();
        }
        // The Quad and sound stay on for 200 frames after a spawn.
        if (timerTillSpawn >= 2)
        {
            Quad.gameObject.SetActive(false);
            spawnAudio.Stop();
        }

    }

    void Spawn()
    {
        timerTillSpawn = 0;
        if (enemyes.Count > 0)
        {
            Quad.gameObject.SetActive(true);
            spawnAudio.Stop();
            spawnAudio.Play();
            // Range 20 lets EnemyActivation switch the enemy on once the player is within 20;
            // removing the list head makes each enemy spawn once, and with an empty list only the
            // timer resets.
            enemyes[0].GetComponent<EnemyActivation>().distanceToActivate = 20;
            enemyes[0].transform.localPosition = Vector3.zero;
            enemyes.RemoveAt(0);
        }
    }

    public static GameObject createEnemy(ENEMYTYPE type)
    {
        switch (type)
        {
            case ENEMYTYPE.STORMTROOPER:
                return (GameObject)Instantiate(Resources.Load("Prefabs/enemy/meleEnemy1_container"));
            case ENEMYTYPE.JELLYENEMY:
                return (GameObject)Instantiate(Resources.Load("Prefabs/enemy/JellyEnemy"));
            case ENEMYTYPE.SHIP:
                return (GameObject)Instantiate(Resources.Load("Prefabs/enemy/CommonShip1Enemy"));
            case ENEMYTYPE.DROITEKA:
                return (GameObject)Instantiate(Resources.Load("Prefabs/enemy/DroitekaEnemyContainer"));
            case ENEMYTYPE.TIVFIGHTER:
                return (GameObject)Instantiate(Resources.Load("Prefabs/enemy/rangeEnemy1_container"));
        }
        // Any other value returns null.
        return null;
    }
}
