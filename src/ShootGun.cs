/*
 * Configures a burst weapon whose damage comes from a collision flag set by a particle collider
 * script on its pellet effect. Shoot replays the burst, and Update converts each reported
 * collision into damage.
 */
using UnityEngine;

public class ShootGun : GunBase
{
    ParticleSystem m_gunShootBulletsEffect;
    ParticleSystemColider m_gunShootEffectScript;

    public ShootGun(Transform obj) : base(obj)
    {
        //Shoot gun initialization
        m_AttackDamage = 20;
        m_AttackRate = 0.4f;
        gunName = "ShootGun";

        if (m_gun.parent.parent.tag == "Player")
        {
            GameObject gun_object = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/gunsMesh/ShootGun"));
            m_gunMesh = gun_object.transform;
            m_gunMesh.transform.parent = GunsParrentObj;
            m_gunMesh.localPosition = Vector3.zero;
            m_gunMesh.localRotation = Quaternion.Euler(0.0f,-90.0f,0.0f);
            m_gunShootEffect = m_gunMesh.Search("gunFire").GetComponent<ParticleSystem>();
            // The effect found as gunHitEffect serves as the pellet burst and carries the collider
            // script.
            m_gunShootBulletsEffect = m_gunMesh.Search("gunHitEffect").GetComponent<ParticleSystem>();
            m_gunShootEffectScript = m_gunShootBulletsEffect.GetComponent<ParticleSystemColider>();
            gunShootAudio = m_gunMesh.GetComponent<AudioSource>();
        }
    }

    public override void Shoot()
    {
        if (m_attachedObject == null || m_gun == null || counterBetweenAttacks < m_AttackRate)
        {
            return;
        }
        if (null != m_gunShootBulletsEffect)
        {
            m_gunShootBulletsEffect.Stop();
            // Clear removes pellets still alive from the previous burst before the new one plays.
            m_gunShootBulletsEffect.Clear();
            m_gunShootBulletsEffect.Play();
            // Stopping the audio lets base.Shoot restart it for each burst.
            gunShootAudio.Stop();
        }
        base.Shoot();

        counterBetweenAttacks = 0.0f;
    }

    public override void Update()
    {
        base.Update();
        // The null check covers enemy-held guns, which never get the collider script.
        if (null != m_gunShootEffectScript && m_gunShootEffectScript.m_colided == true)
        {
            DoDamage(m_gunShootEffectScript.m_collider, Vector3.zero);
            m_gunShootEffectScript.m_colided = false;
        }
    }
}
