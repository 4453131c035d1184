/*
 * Shared state and behaviour that each enemy subclass extends through its virtual Awake, Update,
 * Move, TakeDamage and Death. Awake caches the player, the optional health bar, the mesh, a death
 * explosion and a pool of three inactive coins. Update records whether the enemy moved since the
 * last frame, runs Move, then refreshes m_playerDistance, which subclasses read after calling
 * base.Update. TakeDamage only lowers m_currentHealth and shows the bar; nothing here calls Death,
 * which subclasses call when health runs out and which sets m_isDead, stops effects, fires the
 * explosion and drops the coins.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class EnemyBase : MonoBehaviour
{
    [HideInInspector]
    public float m_AttackRate;
    [HideInInspector]
    public int m_attackDamage;
    [HideInInspector]
    public int m_startingHealth;
    [HideInInspector]
    public int m_currentHealth;
    [HideInInspector]
    public bool m_isDead;
    [HideInInspector]
    public Transform m_mesh;
    [HideInInspector]
    public GameObject m_player;
    [HideInInspector]
    public PlayerHealth m_playerHealth;
    [HideInInspector]
    public List<Effect> m_hitEffectList = new List<Effect>();
    [HideInInspector]
    public List<Effect> m_moveEffectList = new List<Effect>();
    [HideInInspector]
    public List<Effect> m_dieEffectList = new List<Effect>();
    [HideInInspector]
    public Vector3 m_previousEnemyPos;
    [HideInInspector]
    public bool m_isEnemyMooving;
    [HideInInspector]
    public float m_enemyMoveSpeed = 5;
    [HideInInspector]
    public MOVETYPE m_moveType;
    [HideInInspector]
    public float m_playerDistance;
    [HideInInspector]
    public ParticleSystem m_die_explosion;
    [HideInInspector]
    public Rigidbody m_Rigidbody;
    Vector3 m_enemyNewMoveDirectionPoint;
    Vector3 m_enemyMoveDirection;
    Vector3 m_enemyInitialnPoint;
    /// <summary>
    /// Grows by 0.05 per random-move frame, and above 30 a new heading is picked, which is every
    /// 600 frames whatever the frame rate.
    /// </summary>
    float m_enemyTimeTillChangeMoveDirection;
    /// <summary>
    /// True while walking back home; it is set beyond 7 units from home and cleared within 2.
    /// </summary>
    bool m_enemyRotatedToHome;
    GameObject m_runtime_generatedGroup;
    Transform l_healtBarObj;
    HealtBar p_healtBarScript;
    List<GameObject> m_coins = new List<GameObject>();
    [HideInInspector]
    public UnityEngine.NavMeshAgent agent;
    /// <summary>
    /// Yaw offsets in degrees, each at least 100 either way, so a new heading always turns well
    /// away from the old one.
    /// </summary>
    float[] validChoices = { -100f, -120f, -150f, 150f, 120f, 100 };
    public enum MOVETYPE
    {
        static_enemy = 0,
        followPlayer = 1,
        random = 2
    }

    public virtual void Awake()
    {
        // Seeding this avoids reporting movement on the first Update.
        m_previousEnemyPos = gameObject.transform.position;
        m_player = GameObject.FindGameObjectWithTag("Player");
        l_healtBarObj = this.transform.Search("healtBar");
        // The health bar is optional, and when present it stays hidden until the first hit.
        if (null != l_healtBarObj)
        {
            p_healtBarScript = l_healtBarObj.GetComponent<HealtBar>();
            l_healtBarObj.gameObject.SetActive(false);
        }
        m_runtime_generatedGroup = GameObject.FindGameObjectWithTag("runtime_generated");
        // A Player-tagged object must exist before this runs, or this line throws.
        m_playerHealth = m_player.GetComponent<PlayerHealth>();
        m_mesh = gameObject.transform.Search("mesh");
        m_enemyInitialnPoint = gameObject.transform.position;
        Transform dieExplosion = transform.Search("dieExplosion");
        // An existing dieExplosion child is reused; otherwise the prefab is created and given that
        // name under this enemy.
        if (dieExplosion == null)
        {
            GameObject explosionPref = (GameObject)Instantiate(Resources.Load("Prefabs/fire/die_explosion"));
            explosionPref.name = "dieExplosion";
            explosionPref.transform.parent = transform;
            m_die_explosion = explosionPref.GetComponent<ParticleSystem>();
        }
        else
        {
            m_die_explosion = dieExplosion.GetComponent<ParticleSystem>();
        }
        // Coins are parented under the runtime_generated object, so that tagged object must exist
        // here.
        addCoinsAndExposionPref();
        m_Rigidbody = gameObject.GetComponent<Rigidbody>();
        // agent may be null; Update and Move then skip the agent or move the transform directly.
        agent = GetComponent<UnityEngine.NavMeshAgent>();
    }

    public void addCoinsAndExposionPref()
    {
        // The Count check keeps a second Awake call from adding three more coins.
        if (m_coins.Count == 0)
        {
            for (int i = 0; i < 3; i++)
            {
                GameObject goPref = (GameObject)Instantiate(Resources.Load("Prefabs/other/Coin"));
                goPref.transform.parent = m_runtime_generatedGroup.transform;
                Coin coinScript = goPref.GetComponent<Coin>();
                coinScript.isSpawnable = true;
                goPref.SetActive(false);
                m_coins.Add(goPref);
            }
        }
    }

    public virtual void Update()
    {
        // A dead enemy that has an agent is pinned to its own position every frame, which stops
        // the agent's pursuit.
        if (m_isDead)
        {

            if (agent != null)
            {
                agent.destination = this.transform.position;
            }
            return;
        }
        // Any change counts as movement, including pushes from physics; subclasses feed this flag
        // to their animators.
        if (gameObject.transform.position != m_previousEnemyPos)
        {
            m_isEnemyMooving = true;
        }
        else
        {
            m_isEnemyMooving = false;
        }
        m_previousEnemyPos = gameObject.transform.position;
        Move();
        m_playerDistance = Vector3.Distance(this.gameObject.transform.position, m_player.transform.position);
    }

    public virtual void TakeDamage(int amount, Vector3 hitPoint)
    {
        // Hits on a dead enemy are ignored, so health stops changing after Death.
        if (m_isDead)
            return;

        foreach (Effect m_effect in m_hitEffectList)
        {
            m_effect.PlayEffect(true);
        }
        // Health can go below zero, and deciding when to die is left to subclasses.
        m_currentHealth -= amount;
        if (null != l_healtBarObj)
        {
            // Each hit starts its own one-second coroutine, so with hits 0.5 s apart the first
            // coroutine hides the bar 0.5 s after the second hit.
            StartCoroutine(showHealtObj());
        }
    }

    IEnumerator showHealtObj()
    {
        l_healtBarObj.gameObject.SetActive(true);
        if (null != p_healtBarScript)
        {
            p_healtBarScript.initialHealt = m_startingHealth;
            p_healtBarScript.currentHealtLeft = m_currentHealth;
        }

        yield return new WaitForSeconds(1);
        l_healtBarObj.gameObject.SetActive(false);
    }

    public virtual void Death()
    {
        m_isDead = true;
        // The kill is counted in the shared level stats on every call.
        SceneLevelController.mLevelStats.enemyKilled++;
        foreach (Effect m_effect in m_moveEffectList)
        {
            m_effect.PlayEffect(false);
        }
        foreach (Effect m_effect in m_hitEffectList)
        {
            m_effect.PlayEffect(false);
        }
        if (null != m_die_explosion)
        {
            // The explosion is placed at y = 1 under the enemy's x and z.
            m_die_explosion.transform.position = new Vector3(transform.position.x, 1, transform.position.z);
            // Stop before Play restarts the system even if it is still emitting.
            m_die_explosion.Stop();
            m_die_explosion.Play();
        }

        foreach (GameObject coin in m_coins)
        {
            // All three pooled coins appear at the enemy's position.
            coin.transform.position = transform.position;
            coin.SetActive(true);
        }

    }


    public virtual void OnCollisionEnter(Collision collision)
    {
        if (m_isDead)
        {
            return;
        }
        // Any collision while alive turns the enemy, whatever it hit.
        generateNewEnemyMoveDirection();
    }

    public void generateNewEnemyMoveDirection()
    {
        // The int overload of Random.Range excludes its upper bound, so the index runs from 0 to
        // 5.
        float randomChoice = validChoices[UnityEngine.Random.Range(0, validChoices.Length)];
        transform.Rotate(0, randomChoice, 0);
        // Flattens y to 0 and restarts the turn timer, so the next automatic turn is 600 frames
        // away.
        transform.position = new Vector3(transform.position.x, 0, transform.position.z);
        m_enemyTimeTillChangeMoveDirection = 0;
    }

    public virtual void Move()
    {
        if (m_isDead)
        {

            return;
        }
        if (m_moveType == MOVETYPE.static_enemy)
        {
            // Without an agent a static enemy simply does not move.
            if (agent != null)
            {
                agent.destination = this.transform.position;
            }
        }
        else if (m_moveType == MOVETYPE.followPlayer)
        {
            if (agent != null)
            {
                agent.speed = m_enemyMoveSpeed;
                agent.destination = m_player.transform.position;
            }
            else
            {
                // Without an agent the enemy walks straight at the player, ignoring any nav mesh,
                // at m_enemyMoveSpeed units per second.
                gameObject.transform.LookAt(m_player.transform);
                transform.position = Vector3.MoveTowards(transform.position, m_player.transform.position, Time.deltaTime * m_enemyMoveSpeed);
            }
        }
        else if (m_moveType == MOVETYPE.random)
        {
            float distance = Vector3.Distance(gameObject.transform.position, m_enemyInitialnPoint);
            // Example: at 8 units from home it turns back and keeps returning until under 2, and
            // at 5 units it keeps doing whatever it was already doing.
            if (distance > 7)
            {
                m_enemyRotatedToHome = true;
            }
            if (distance < 2)
            {
                m_enemyRotatedToHome = false;
            }
            if (m_enemyRotatedToHome)
            {
                transform.position = Vector3.MoveTowards(transform.position, m_enemyInitialnPoint, Time.deltaTime * m_enemyMoveSpeed);
                transform.LookAt(m_enemyInitialnPoint);
            }
            else
            {
                m_enemyTimeTillChangeMoveDirection += 0.05f;
                // Translate uses local space, so the enemy moves along its current facing.
                transform.Translate(Vector3.forward * Time.deltaTime * m_enemyMoveSpeed);
                if (m_enemyTimeTillChangeMoveDirection > 30)
                {
                    generateNewEnemyMoveDirection();
                }
            }
        }

    }

}
