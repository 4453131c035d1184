/*
 * Defines two weapons that share GunBase's call-counted cooldown: a rapid hitscan gun that replays
 * its muzzle and bullet particles and finds hits with its own ray cast, and a disk launcher that
 * fires pooled physics projectiles. Shoot takes disks from the pool and launches them by force.
 * Update bounces them when their collider script reports contact, and resetAmmo returns them after
 * a lifetime counted in Update calls.
 */
using UnityEngine;

public class GatlingGun : GunBase
{
    [HideInInspector]
    public ParticleSystem m_gunShootEffectBullet;

    public GatlingGun(Transform obj) : base(obj)
	{
        //Gatling gun initialization
        m_AttackDamage = 10;
        m_AttackRate = 0.15f;
        gunName = "GatlingGun";

        // Mesh, effects and audio exist only for a gun whose grandparent is tagged Player;
        // enemy-held guns keep them null.
        if (m_gun.parent.parent.tag == "Player")
        {
            GameObject gun_object = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/gunsMesh/GatlingGun"));
            m_gunMesh = gun_object.transform;
            m_gunMesh.transform.parent = GunsParrentObj;
            m_gunMesh.localPosition = new Vector3(0.38f, 0.77f, 0.48f);
            m_gunMesh.localRotation = Quaternion.identity;

            m_gunShootEffect = m_gunMesh.Search("gunFire").GetComponent<ParticleSystem>();
            m_gunHitEffect = m_gunMesh.Search("gunHitEffect").GetComponent<ParticleSystem>();
            m_gunShootEffectBullet = m_gunMesh.Search("gunBulets").GetComponent<ParticleSystem>();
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

        
        // Stop then Play restarts the bullet particles on every shot.
        if (null != m_gunShootEffectBullet)
        {
            m_gunShootEffectBullet.Stop();
            m_gunShootEffectBullet.Play();
        }

        // In option 1 a player-owned gun turns toward the touched point before the ray is built,
        // so the ray follows that aim; otherwise the gun's current forward is used.
        if (Persistence.currentProfiles.user.optionsConfiguration == 1 
        && null != m_attachedObject.GetComponent<PlayerHealth>() )
        {
            m_gun.LookAt(PlayerShooting.hitTouchPoint);
        }

        //Since the effect is particle object, the hitPoint should be calculated seperately
        shootRay.origin = m_gun.position;
        shootRay.direction = m_gun.forward;
        // The ray reaches at most m_range, 20 units, and only hits colliders on the Shootable
        // layer.
        if (Physics.Raycast(shootRay, out m_shootHit, m_range, shootableMask))
        {

            Rigidbody rbody = m_shootHit.collider.GetComponent<Rigidbody>();
            if (null != rbody)
            {
                // forceDir points from the hit body to the gun, so its negation pushes the body
                // away from the gun with magnitude 5000, applied at the hit point.
                Vector3 forceDir = (m_gun.transform.position - rbody.transform.position);
                rbody.AddForceAtPosition(-forceDir.normalized * 5000, m_shootHit.point);
            }
            DoDamage(m_shootHit.collider, m_shootHit.point);
        }
        
        counterBetweenAttacks = 0.0f;
	}



}

public class DiskGun : GunBase
{
    Vector3 startPoint;


    public DiskGun(Transform obj) : base(obj)
    {
        //Disk gun initialization
        m_AttackDamage = 50;
        m_AttackRate = 0.3f;
        m_ammoDataPool = new GunAmmoDataPool("Prefabs/ammo/disk", 5);


        gunName = "DiskGun";



        if (m_gun.parent.parent.tag == "Player")
        {
            GameObject gun_object = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/gunsMesh/DiskGun"));
            m_gunMesh = gun_object.transform;
            m_gunMesh.transform.parent = GunsParrentObj;
            m_gunMesh.localPosition = new Vector3(0.383f, 0.619f, 0.121f);
            m_gunMesh.localRotation = Quaternion.identity;
            m_gunShootEffect = m_gunMesh.Search("gunFire").GetComponent<ParticleSystem>();
            gunShootAudio = m_gunMesh.GetComponent<AudioSource>();
        }
    }

    public override void Shoot()
    {

        if (m_attachedObject == null || m_gun == null || counterBetweenAttacks < m_AttackRate)
        {
            return;
        }
        // A null result means no disk is free; nothing fires and the cooldown is not reset, so the
        // next call may try again.
        Ammo_st diskData = m_ammoDataPool.getAvailableAmmo();
        if (diskData != null)
        {
            // base.Shoot only plays audio that is not already playing, so stopping it first
            // restarts the sound for each disk.
            gunShootAudio.Stop();
            base.Shoot();
            diskData.ammo.transform.position = m_gun.position;
            // Option 0 launches along the gun's orientation, while option 1 aims the disk body at
            // the touched point instead. Both make the rigidbody non-kinematic so the force moves
            // it.
            if (Persistence.currentProfiles.user.optionsConfiguration == 0)
            {
                diskData.ammo_body.transform.position = m_gun.position;
                diskData.ammo_body.transform.rotation = m_gun.rotation;
                diskData.direction = m_gun.forward;
                Rigidbody body = diskData.ammo.transform.GetComponentInChildren<Rigidbody>();
                // disable kinetic and add force
                body.isKinematic = false; 
                body.AddForce(diskData.direction * 50); 
            }

            if (Persistence.currentProfiles.user.optionsConfiguration == 1)
            {
                diskData.ammo_body.transform.LookAt(PlayerShooting.hitTouchPoint);
                diskData.direction = diskData.ammo_body.transform.forward;
                Rigidbody body = diskData.ammo.transform.GetComponentInChildren<Rigidbody>();
                // disable kinetic and add force
                body.isKinematic = false;
                body.AddForce(diskData.direction * 50);
            }
            counterBetweenAttacks = 0.0f;

        }
    }

    public override void Update()
    {
       
        base.Update();

        for (int i = 0; i< m_ammoDataPool.ammoList.Count; i++)
        {
            Ammo_st diskAmmoData = m_ammoDataPool.ammoList[i];
            if (!diskAmmoData.available)
            {
                // Lifetime grows by 0.1 per Update call, not by seconds.
                diskAmmoData.shootedTimer += 0.1f;
            }
        }
        for (int i = 0; i < m_ammoDataPool.ammoList.Count; i++)
        {
            Ammo_st diskAmmoData = m_ammoDataPool.ammoList[i];
            if (diskAmmoData.ammoScript.m_colided == true)
            {
                diskAmmoData.hit_effect.Stop();
                diskAmmoData.hit_effect.Play();
                AudioSource audioS = diskAmmoData.ammo_mesh.gameObject.GetComponent<AudioSource>();
                audioS.Stop();
                audioS.Play();
                DoDamage(diskAmmoData.ammoScript.m_collider, Vector3.zero);
                Rigidbody body = diskAmmoData.ammo.transform.GetComponentInChildren<Rigidbody>();
                // Vector3.Reflect treats m_contactPoint as the surface normal: direction (0,0,1)
                // against (0,0,-1) reflects to (0,0,-1), and VelocityChange then adds half of it,
                // 0.5 units of speed. Storing the reflected direction makes the next bounce start
                // from it.
                Vector3 reflect = Vector3.Reflect(diskAmmoData.direction, diskAmmoData.ammoScript.m_contactPoint);
                body.AddForce(reflect / 2, ForceMode.VelocityChange);
                diskAmmoData.direction = reflect;
                diskAmmoData.ammoScript.m_colided = false;
            }
            else
            {
                // Past 40, about 400 Update calls after launch, a disk that is not colliding this
                // tick goes back to the pool.
                if (diskAmmoData.shootedTimer > 40.0f)
                {
                    resetAmmo(diskAmmoData);
                }
            }
        }

    }
    /// <summary>
    /// Making the body kinematic first stops physics from moving the disk while it is snapped to
    /// its local origin. The disk is then marked available with timer and direction cleared,
    /// counted back into ammoLeft and hidden.
    /// </summary>
    public void resetAmmo(Ammo_st disk_st)
    {
        Rigidbody body = disk_st.ammo.transform.GetComponentInChildren<Rigidbody>();
        // enable kinetic
        body.isKinematic = true;
        disk_st.ammo_mesh.localPosition = Vector3.zero;
        disk_st.ammo_mesh.localRotation = Quaternion.identity;
        disk_st.available = true;
        disk_st.shootedTimer = 0.0f;
        disk_st.direction = Vector3.zero;
        if (null != disk_st.trail_effect)
        {
            disk_st.trail_effect.Stop();
        }
        m_ammoDataPool.ammoLeft++;
        InGameUIController.UpdateActiveGun();
        disk_st.ammo_mesh.gameObject.SetActive(false);
        if (null != disk_st.trail_effect)
        {
            disk_st.trail_effect.gameObject.SetActive(false);
        }
    }
}
