/*
 * Configures a launcher that fires pooled rockets moved by code rather than by physics. Shoot
 * claims a free rocket and sets its start point and direction. Update translates every rocket in
 * flight, applies damage on a reported collision, and returns rockets to the pool through
 * resetAmmo on impact or after their lifetime.
 */
using UnityEngine;

public class RocketGun : GunBase
{

    public RocketGun(Transform obj):base(obj)
	{
		//Rocket Gun initialization
        m_AttackDamage = 100;
        m_AttackRate = 0.3f;
        m_ammoDataPool = new GunAmmoDataPool("Prefabs/ammo/Rocket" ,3);
        gunName = "RocketGun";



        if (m_gun.parent.parent.tag == "Player")
        {
            GameObject gun_object = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/gunsMesh/RocketGun"));
            m_gunMesh = gun_object.transform;
            m_gunMesh.transform.parent = GunsParrentObj;
            m_gunMesh.localPosition = new Vector3(0.38f, 0.6f, 0.1f);
            m_gunMesh.localRotation = Quaternion.identity;

            m_gunShootEffect = m_gunMesh.Search("rocketGunFire").GetComponent<ParticleSystem>();
            gunShootAudio = m_gunMesh.GetComponent<AudioSource>();
        }
	}
	
	public override void Shoot()
    {
        if (m_attachedObject == null || m_gun == null || counterBetweenAttacks < m_AttackRate)
        {
            return;
        }
        // With no free rocket nothing fires and the cooldown is not reset.
        Ammo_st rocketData = m_ammoDataPool.getAvailableAmmo();
        if (rocketData != null)
        {
            // Stopping the audio first lets base.Shoot restart the launch sound for every rocket.
            gunShootAudio.Stop();
            base.Shoot();

            rocketData.ammo.transform.position = m_gun.position;
            // Option 0 fires along the gun's orientation; option 1 turns the rocket body toward
            // the touched point and takes its forward as the flight direction.
            if (Persistence.currentProfiles.user.optionsConfiguration == 0)
            {
                rocketData.ammo_body.transform.position = m_gun.position;
                rocketData.ammo_body.transform.rotation = m_gun.rotation;
                rocketData.direction = m_gun.forward;
            }

            //in modern configuration we need to target the shot to a specific point, instead to the fire
            if (Persistence.currentProfiles.user.optionsConfiguration == 1)
            {
                rocketData.ammo_body.transform.LookAt(PlayerShooting.hitTouchPoint);
                rocketData.direction = rocketData.ammo_body.transform.forward;
            }
            counterBetweenAttacks = 0.0f;

        }
    }


    public override void Update()
    {
        base.Update();

        //Update the rocket ammo, check if there is collision and calculate the lifetime
        for (int i = 0; i < m_ammoDataPool.ammoList.Count; i++)
        {
            Ammo_st rocketAmmoData = m_ammoDataPool.ammoList[i];
            if (!rocketAmmoData.available)
            {
                // Movement is direction times 10 units per second; Translate's default Space.Self
                // applies it along the ammo transform's local axes.
                rocketAmmoData.ammo.transform.Translate(rocketAmmoData.direction * 10.0f * Time.deltaTime);
                rocketAmmoData.shootedTimer += 0.1f;
            }
        }
        for (int i = 0; i < m_ammoDataPool.ammoList.Count; i++)
        {
            Ammo_st rocketAmmoData = m_ammoDataPool.ammoList[i];
            if (rocketAmmoData.ammoScript.m_colided == true)
            {
                // The rocket is returned to the pool first, but its hit effect and collider are
                // still read afterwards. Clearing the flag keeps the impact from being handled
                // twice.
                resetAmmo(rocketAmmoData);
                rocketAmmoData.hit_effect.Stop();
                rocketAmmoData.hit_effect.Play();
                DoDamage(rocketAmmoData.ammoScript.m_collider, Vector3.zero);
                rocketAmmoData.ammoScript.m_colided = false;
            }
            else
            {
                // Above 20, about 200 Update calls after launch, a rocket that has not hit
                // anything is recycled.
                if (rocketAmmoData.shootedTimer > 20.0f)
                {
                    resetAmmo(rocketAmmoData);
                }
            }
        }

    }

    //when the Ammo is colliding it should ben reseted to be reused by the pool again
    public void resetAmmo(Ammo_st rocket_st)
    {
        // Marks the slot free, clears timer and direction, counts it back into ammoLeft, notifies
        // the UI controller, and hides the mesh and trail.
        rocket_st.available = true;
        rocket_st.shootedTimer = 0.0f;
        rocket_st.direction = Vector3.zero;
        if (null != rocket_st.trail_effect)
        {
            rocket_st.trail_effect.Stop();
        }
        m_ammoDataPool.ammoLeft++;
        InGameUIController.UpdateActiveGun();
        rocket_st.ammo_mesh.gameObject.SetActive(false);
        if (null != rocket_st.trail_effect)
        {
            rocket_st.trail_effect.gameObject.SetActive(false);
        }
    }

}
