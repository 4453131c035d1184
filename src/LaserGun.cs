using UnityEngine;

/// <summary>
/// Hitscan gun drawing a line from muzzle to hit point, or to full range on a miss.
/// </summary>
public class LaserGun : GunBase
{
    LineRenderer gunLine;
    float timer;
    float m_LaserDisplayTime = 0.05f;

    /// <summary>
    /// The player test looks two levels up from "gun"; enemies reuse the audio on the gun's parent
    /// and get no mesh or shoot effect.
    /// </summary>
    public LaserGun(Transform obj):base(obj)
	{
		//Laser Gun initialization
        gunLine = m_gun.GetComponent<LineRenderer>();
        timer = 0;
        m_LaserDisplayTime = 0.05f;
        m_AttackDamage = 30;
        m_AttackRate = 0.2f;
        gunName = "LaserGun";
        m_gunShootEffect = null;

        //if the parent is not the enemy the gun is used by player and we have to create the gun mesh and particle effects
        if (m_gun.parent.parent.tag == "Player")
        {
            GameObject gun_object = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/gunsMesh/LaserGun"));
            m_gunMesh = gun_object.transform;
            m_gunMesh.transform.parent = GunsParrentObj;
            m_gunMesh.localPosition = new Vector3(0.38f, 0.77f, -0.25f);
            m_gunMesh.localRotation = Quaternion.identity;
            gunShootAudio = m_gunMesh.GetComponent<AudioSource>();

            // we can initialize the effects only when the gun is created for the player and not for the enemy user that use the same gun script
            m_gunShootEffect = m_gunMesh.Search("gunFire").GetComponent<ParticleSystem>();
        }
        else
        {
            gunShootAudio = m_gun.parent.GetComponent<AudioSource>();
        }
        
	}
	
	public override void Shoot()
	{
        
        // Returns until the cooldown counter reaches m_AttackRate, which limits the fire rate.
        if (m_attachedObject == null || m_gun == null || gunLine == null || counterBetweenAttacks < m_AttackRate)
        {
            return;
        }

        // Stopping first makes the base class replay the sound on every shot instead of waiting
        // for it to finish.
        gunShootAudio.Stop();
        base.Shoot();

        // Option 1 aims the muzzle at the touch point, only for the player.
        if(Persistence.currentProfiles.user.optionsConfiguration == 1
        && null != m_attachedObject.GetComponent<PlayerHealth>())
        {
            m_gun.LookAt(PlayerShooting.hitTouchPoint);
        }

        gunLine.enabled = true;
        gunLine.SetPosition(0, m_gun.position);
        shootRay.origin = m_gun.position;
        shootRay.direction = m_gun.forward;
        //Since the effect is one object, the hitPoint should be calculated seperately
        if (Physics.Raycast(shootRay, out m_shootHit, m_range, shootableMask))
        {
            gunLine.SetPosition(1, m_shootHit.point);

            //Force things that are hit and have rigid objects to be repulsed
            Rigidbody rbody = m_shootHit.collider.GetComponent<Rigidbody>();
            if (null != rbody)
            {
                // Pushes the body away from the gun along the gun-to-body line, not the ray
                // direction.
                Vector3 forceDir = (m_gun.transform.position - rbody.transform.position);
                rbody.AddForceAtPosition(-forceDir.normalized * 5000, m_shootHit.point);
            }
            DoDamage(m_shootHit.collider, m_shootHit.point);
        }
        else
        {
            gunLine.SetPosition(1, shootRay.origin + shootRay.direction * m_range);
        }
        timer = 0f;

        counterBetweenAttacks = 0.0f;
	}

    public override void DisableEffects()
    {
        base.DisableEffects();
        if (null != gunLine)
        {
            gunLine.enabled = false;
        }
    }

    /// <summary>
    /// The line stays visible while timer is at most 0.05, about 5 calls after a shot.
    /// </summary>
    public override void Update()
    {
        base.Update();
        timer += 0.01f;        
        if (m_LaserDisplayTime < timer)
        {
            DisableEffects();
        }
    }
}
