/*
 * Holds the state and behaviour shared by every gun. It finds the owner's gun transform, the
 * Shootable layer mask and optional particle, light and audio components. It rate-limits shots
 * through a counter that Update raises by 0.01 per call, and routes damage by whether the owner is
 * the player or an enemy. Subclasses check the counter in their Shoot overrides, call base.Shoot
 * for effects, and reset the counter themselves.
 */
using UnityEngine;
public class GunBase    
{
    [HideInInspector]
    public Transform m_attachedObject;
    [HideInInspector]
    public float m_range;
    [HideInInspector]
    public Ray shootRay;                   
    [HideInInspector]
    public int shootableMask;  
    [HideInInspector]
    public ParticleSystem gunParticles;            	
    [HideInInspector]
    public Light gunLight;
    [HideInInspector]
    public Transform m_gun;
    [HideInInspector]
    public RaycastHit m_shootHit;
    [HideInInspector]
    public float m_AttackRate = 1.0f;
    [HideInInspector]
    public int m_AttackDamage = 1;
    [HideInInspector]
    public float counterBetweenAttacks;
    [HideInInspector]
    public GunAmmoDataPool m_ammoDataPool;
    [HideInInspector]
    public string gunName;
    [HideInInspector]
    public ParticleSystem m_gunShootEffect;
    [HideInInspector]
    public ParticleSystem m_gunHitEffect;
    [HideInInspector]
    public Transform m_gunMesh;
    [HideInInspector]
    public Transform GunsParrentObj;
    [HideInInspector]
    public AudioSource gunShootAudio;



    /// <summary>
    /// The owner must have a child found by Search as "gun". The Guns container that player gun
    /// meshes are parented to is searched under that gun's parent.
    /// </summary>
    public GunBase(Transform obj)
    {
        m_attachedObject = obj;
        m_gun = m_attachedObject.Search("gun");
        shootableMask = LayerMask.GetMask("Shootable");
        gunParticles = m_gun.GetComponent<ParticleSystem>();
        gunLight = m_gun.GetComponent<Light>();
        //Gun initialization
        m_range = 20.0f;
        m_shootHit = new RaycastHit();
        m_ammoDataPool = null;
        GunsParrentObj = m_gun.parent.Search("Guns");
        m_gunHitEffect = null;
    }

    public void ActivateGun()
    {
        if (null != m_gunMesh)
        {
            m_gunMesh.gameObject.SetActive(true);

        }

    }

    public void DeactivateGun()
    {
        if (null != m_gunMesh)
        {
            m_gunMesh.gameObject.SetActive(false);

        }
    }

    public virtual void Shoot()
    {   
        // Audio is started only when it is not already playing, so callers that want a fresh sound
        // per shot stop it first.
        if( null != gunShootAudio && false == gunShootAudio.isPlaying)
        {
            gunShootAudio.Play();
        }
        
        if ( null != gunParticles)
        {
            gunParticles.Stop();
            gunParticles.Play();
        }
        
        if (null != gunLight)
        {
            gunLight.enabled = true;
        }              
  
        if (null != m_gunShootEffect)
        {
            m_gunShootEffect.Stop();
            m_gunShootEffect.Play();
        }
      

    }
    /// <summary>
    /// Does nothing for a null collider. Damage goes to enemies, exploding tanks or destructible
    /// boxes when the owner has PlayerHealth, and to the player when the owner has EnemyBase.
    /// </summary>
    public void DoDamage(Collider collider, Vector3 hitPoint)
    {
        if (null == collider)
        {
            return;
        }
        
        if(null != m_gunHitEffect)
        {
            m_gunHitEffect.transform.position = hitPoint;
            m_gunHitEffect.Stop();
            m_gunHitEffect.Play();
        }        

        if (m_attachedObject.GetComponent<PlayerHealth>() != null)
        {
            EnemyBase enemy = collider.GetComponent<EnemyBase>();
            if (null != enemy)
            {
                // The hit position passed on is m_shootHit.point, the last ray cast result, not
                // the hitPoint argument.
                enemy.TakeDamage(m_AttackDamage, m_shootHit.point);
            }
            else
            {
                // The tank and box checks are independent, so a collider carrying both components
                // takes damage twice.
                explodingTank etank = collider.GetComponent<explodingTank>();
                if (null != etank)
                {
                    etank.TakeDamage(m_AttackDamage, m_shootHit.point);
                }

                destructableBox dtbox = collider.GetComponent<destructableBox>();
                if( null != dtbox)
                {
                    dtbox.TakeDamage(m_AttackDamage);
                }
            }
         
        }

        if (m_attachedObject.GetComponent<EnemyBase>() != null)
        {
            PlayerHealth player = collider.GetComponent<PlayerHealth>();
            if (null != player)
            {
                player.TakeDamage(m_AttackDamage);
            }
        }


    }

    public virtual void DisableEffects()
    {
        if (null != gunLight)
        {
            gunLight.enabled = false;
        }

        if (null != gunParticles)
        {
            gunParticles.Stop();
        }
    }

    public virtual void Update()
    {
        // The counter grows by 0.01 per call, not by elapsed time: an attack rate of 0.3 needs
        // about 30 Update calls after a shot.
        counterBetweenAttacks += 0.01f;       
    }
}
