/*
 * Runs the level-10 boss on top of bug_enemy, which follows the player and, while within 20 units,
 * alternates two attacks driven by a step counter in FixedUpdate. One attack spawns minions from a
 * pool of 30 inactive bugs. The other fires a combo prefab when its animation ends. After death it
 * waits 8 seconds and then shows the end-level object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Level10Bos : bug_enemy {

    float timeToSpawn;
    public Transform endLevel;
    List<GameObject> bugs = new List<GameObject>();
    bool showEndLevelMenuCoroutine;
    /// <summary>
    /// Starts at 700, so the first in-range step raises it to 701, which passes the &gt;700 check
    /// and starts the spawn attack at once.
    /// </summary>
    float timeToFireCombo = 700;
    public override void Awake()
    {
        base.Awake();
        m_attackDamage = gameConfigFile.BosLevel10EnemyDamage;
        m_startingHealth = gameConfigFile.BosLevel10EnemyLife;
        m_currentHealth = gameConfigFile.BosLevel10EnemyLife;
        m_enemyMoveSpeed = gameConfigFile.BosLevel10EnemySpeed;
        m_moveType = MOVETYPE.followPlayer;
        attackDistance = 2.4f;
        m_die_explosion.startSize = 3;
        m_die_explosion.startLifetime = 4;
        m_die_explosion.startSpeed = 0.1f;

        // Pre-instantiates 30 inactive bugs; each is removed from the list when it is used, so at
        // most 30 are ever released.
        for (int i = 0; i < 30; i++)
        {
            GameObject bug = (GameObject)Instantiate(Resources.Load("Prefabs/enemy/bugMeleEnemyActivated"), transform.position, transform.rotation);
            bug.SetActive(false);
            bugs.Add(bug);
        }
    }

    IEnumerator showEndLevelMenu()
    {
        showEndLevelMenuCoroutine = true;
        yield return new WaitForSeconds(8);
        endLevel.gameObject.SetActive(true);
    }
	
	public void FixedUpdate ()
    {
        if (m_isDead)
        {
            // The flag is set inside the coroutine, which blocks a second start on later steps.
            if (!showEndLevelMenuCoroutine)
            {
                StartCoroutine(showEndLevelMenu());
            }
            return;
        }

        // Kept hidden every step while the boss is alive, so only the death coroutine can reveal
        // it.
        endLevel.gameObject.SetActive(false);

        if (m_playerDistance > 20)
        {
            return;
        }

        // Counts fixed steps only while the player is within 20 units, because the return above
        // skips it.
        timeToFireCombo++;

        // The cycle is: reset to 0 when the spawn attack starts and again when it ends, count up
        // to exactly 150 to start the combo, then keep counting past 700 to spawn again.
        if (timeToFireCombo == 150)
        {
            if (!m_animator.GetCurrentAnimatorStateInfo(0).IsName("FireCombo"))
            {
                m_moveType = MOVETYPE.static_enemy;
                m_animator.SetInteger("attack", 2);
            }
        }
        if (m_animator.GetCurrentAnimatorStateInfo(0).IsName("FireCombo"))
        {
            // Once the combo animation has played through and is not in transition, the combo
            // prefab is spawned at the boss and movement resumes.
            if (m_animator.GetCurrentAnimatorStateInfo(0).normalizedTime > 1 && !m_animator.IsInTransition(0))
            {
                Instantiate(Resources.Load("Prefabs/enemy/bossLevel10Combo"), transform.position, transform.rotation);
                m_animator.SetInteger("attack", 0);
                m_moveType = MOVETYPE.followPlayer;
            }
        }

        if (timeToFireCombo > 700)
        {
            if (!m_animator.GetCurrentAnimatorStateInfo(0).IsName("SpawnEnemyes"))
            {
                
                m_moveType = MOVETYPE.static_enemy;
                m_animator.SetInteger("attack", 3);
                timeToFireCombo = 0;
            }
        }
        if (m_animator.GetCurrentAnimatorStateInfo(0).IsName("SpawnEnemyes"))
        {
            timeToSpawn++;

            // While the spawn animation plays, one pooled bug is placed 3 units ahead at ground
            // height (y 0) every 81 steps.
            if (timeToSpawn > 80)
            {
                Vector3 spawnPosition = transform.position + transform.forward * 3;
                spawnPosition = new Vector3(spawnPosition.x, 0, spawnPosition.z);
                if (bugs.Count > 0)
                {
                    bugs[0].transform.position = spawnPosition;
                    bugs[0].transform.rotation = transform.rotation;
                    bugs[0].SetActive(true);
                    bugs.RemoveAt(0);
                }
                timeToSpawn = 0;
            }
        }

        if (m_animator.GetCurrentAnimatorStateInfo(0).IsName("SpawnEnemyes"))
        {
            if (m_animator.GetCurrentAnimatorStateInfo(0).normalizedTime > 1 && !m_animator.IsInTransition(0))
            {
                // Resetting here, while the spawn state is still active, means the 150-step wait
                // for the combo starts from the end of the spawn animation.
                timeToFireCombo = 0;
                m_animator.SetInteger("attack", 0);
                m_moveType = MOVETYPE.followPlayer;
            }
        }
    }
}
