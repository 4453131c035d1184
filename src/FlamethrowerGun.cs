/*
 * Configures a short-range flame weapon whose damage comes from a collision flag raised by a
 * particle collider component on its flame effect, not from a ray cast. Shoot only restarts the
 * effects, and Update turns each reported collision into damage.
 */
using UnityEngine;

public class FlamethrowerGun : GunBase
{
    ParticleSystemColider m_gunShootEffectScript;
    public FlamethrowerGun(Transform obj) : base(obj)
	{
		//Flamethrower initialization
        m_AttackDamage = 2;
        m_AttackRate = 0.05f;
        gunName = "Flamethrower";

        // Mesh, effect and collider script are built only when the gun's grandparent is tagged
        // Player.
        if (m_gun.parent.parent.tag == "Player")
        {
            GameObject gun_object = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/gunsMesh/Flamethrower"));
            m_gunMesh = gun_object.transform;
            m_gunMesh.transform.parent = GunsParrentObj;
            m_gunMesh.localPosition = Vector3.zero;
            m_gunMesh.localRotation = Quaternion.identity;
            m_gunShootEffect = m_gunMesh.Search("flame_effect").GetComponent<ParticleSystem>();
            m_gunShootEffectScript = m_gunShootEffect.GetComponent<ParticleSystemColider>();
            gunShootAudio = m_gunMesh.GetComponent<AudioSource>();
        }
    }
	
	public override void Shoot()
    {

        if (m_attachedObject == null || m_gun == null || counterBetweenAttacks < m_AttackRate)
        {
            return;
        }

        base.Shoot();        
        counterBetweenAttacks = 0.0f;
    }

    public override void Update()
    {
        base.Update();
        if(m_gunShootEffectScript.m_colided == true)
        {
            DoDamage(m_gunShootEffectScript.m_collider, Vector3.zero);
            // Clearing the flag makes each reported collision count once.
            m_gunShootEffectScript.m_colided = false;
        }
    }
}
