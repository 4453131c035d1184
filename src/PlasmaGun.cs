/*
 * Configures a hitscan plasma gun whose beam mesh is stretched along y to reach the hit point and
 * collapsed again once shooting stops. Shoot resets an idle timer that Update advances.
 */
using UnityEngine;

public class PlasmaGun : GunBase
{
    Transform fireEffect;
    float isShootingTimer = 0f;
    public PlasmaGun(Transform obj) : base(obj)
	{
        //Plasma gun initialization
        m_AttackDamage = 20;
        m_AttackRate = 0.1f;
        gunName = "PlasmaGun";
        if (m_gun.parent.parent.tag == "Player")
        {
            GameObject gun_object = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/gunsMesh/PlasmaGun"));
            m_gunMesh = gun_object.transform;
            m_gunMesh.transform.parent = GunsParrentObj;
            m_gunMesh.localPosition = Vector3.zero;
            m_gunMesh.localRotation = Quaternion.identity;
            m_gunShootEffect = m_gunMesh.Search("gunFire").GetComponent<ParticleSystem>();
            gunShootAudio = m_gunMesh.GetComponent<AudioSource>();
            fireEffect = gun_object.transform.Search("fireEffect");
            // A y scale of 0 hides the beam until a hit stretches it.
            fireEffect.localScale = new Vector3(1f, 0f, 1f);
        }
    }
	
	public override void Shoot()
	{
        if (m_attachedObject == null || m_gun == null || counterBetweenAttacks < m_AttackRate)
        {
            return;
        }
        isShootingTimer = 0f;
        base.Shoot();

        if (Persistence.currentProfiles.user.optionsConfiguration == 1
        && null != m_attachedObject.GetComponent<PlayerHealth>())
        {
            m_gun.LookAt(PlayerShooting.hitTouchPoint);
        }        
        
        shootRay.origin = m_gun.position;
        shootRay.direction = m_gun.forward;
        if (Physics.Raycast(shootRay, out m_shootHit, m_range, shootableMask))
        {
            
            Rigidbody rbody = m_shootHit.collider.GetComponent<Rigidbody>();
            if (null != rbody)
            {
                Vector3 forceDir = (m_gun.transform.position - rbody.transform.position);
                // This is the same push-away force as the other hitscan guns, but with magnitude
                // 1000.
                rbody.AddForceAtPosition(-forceDir.normalized * 1000, m_shootHit.point);
            }
            DoDamage(m_shootHit.collider, m_shootHit.point);


            if (null != fireEffect)
            {
                // Beam length is the distance divided by 5: a hit 10 units from the beam origin
                // gives a y scale of 2. On a miss the previous scale stays.
                float distance = Vector3.Distance(fireEffect.position, m_shootHit.point);
                fireEffect.localScale = new Vector3(1f, distance/5f, 1f);
            }
        }
        counterBetweenAttacks = 0.0f;
	}

    public override void Update()
    {
        base.Update();

        isShootingTimer += 0.05f;
        // At 0.05 per call, about 20 Update calls without a shot pass before the beam collapses
        // and the sound stops. The fireEffect check keeps enemy-held guns, which have no beam, out
        // of this branch.
        if (isShootingTimer > 1.0f && null != fireEffect)
        {
            fireEffect.localScale = new Vector3(1f, 0f, 1f);
            gunShootAudio.Stop();
        }
    }
}
