/*
 * Pre-builds a fixed pool of ammo objects from a Resources prefab and hands them out one at a
 * time. Each Ammo_st slot bundles the spawned object, its body and mesh transforms, its optional
 * trail and hit particle effects, and its Ammo collision script. A slot is handed out only when it
 * is available and its hit effect has stopped. Handing a slot out marks it unavailable and lowers
 * ammoLeft.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Ammo_st
{
    public GameObject   ammo;
    public Transform    ammo_body;
    public Transform    ammo_mesh;
    public ParticleSystem trail_effect;
	public ParticleSystem hit_effect;
	public Ammo ammoScript;

    public float        shootedTimer;
    public bool         available;
    public Vector3      direction;
   
    /// <summary>
    /// Fields not set here, such as the transforms, effects and script, stay null until the pool
    /// fills them.
    /// </summary>
    public Ammo_st( )
    {
        ammo = null;
        shootedTimer  = 0;
        available = false;
        direction = Vector3.zero;
    }
}

public class GunAmmoDataPool
{
    public List<Ammo_st>    ammoList;
    public int              availableAmmo;
    public int              ammoLeft;
	
    public GunAmmoDataPool( string prefab, int maxAmmo )
    {
        availableAmmo = maxAmmo;
        ammoLeft = availableAmmo;
        ammoList = new List<Ammo_st>();
        // Instantiates maxAmmo copies up front, with meshes hidden until they are handed out;
        // maxAmmo 0 gives an empty pool.
        for ( int i = 0; i < availableAmmo; i++ )
        {
            GameObject ammo = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(prefab));
            Ammo_st     ammoData = new Ammo_st();
            ammoData.ammo = ammo;
            ammoData.available = true;
			// The body is looked up with FindChild and everything else with Search; trail and hit
			// effects are optional and may stay null.
			ammoData.ammo_body = ammo.transform.FindChild("body");
            ammoData.ammo_mesh = ammo.transform.Search("mesh");
            ammoData.ammo_mesh.gameObject.SetActive(false);
            ammoData.ammoScript = ammoData.ammo_mesh.gameObject.GetComponent<Ammo>();

            Transform trailEffect = ammoData.ammo_body.Search("trail_effect");
            if (null != trailEffect)
            {
                ammoData.trail_effect = trailEffect.GetComponent<ParticleSystem>();
            }

			Transform hitEffect = ammoData.ammo_body.Search("hit_effect");
			if (null != hitEffect)
			{
				ammoData.hit_effect = hitEffect.GetComponent<ParticleSystem>();
			}
			
            ammoList.Add(ammoData);
        }
    }

	public Ammo_st getAvailableAmmo()
    {
        foreach ( Ammo_st ammoData in ammoList )
        {
            // Returns the first slot in list order that is free and whose hit effect, if it has
            // one, is not playing. For example, in a pool of 3 with two slots taken and the
            // third's hit effect still playing, it returns null.
            if (ammoData.available && (null == ammoData.hit_effect || !ammoData.hit_effect.isPlaying))
            {
                ammoData.ammo_mesh.gameObject.SetActive(true);
                if (null != ammoData.trail_effect)
                {
                    ammoData.trail_effect.gameObject.SetActive(true);
                }
               
                ammoData.shootedTimer = 0;
                ammoData.direction = Vector3.zero;
                // ammoLeft is lowered and the in-game UI is refreshed for every slot handed out;
                // nothing in this class raises ammoLeft again.
                ammoLeft--;
                InGameUIController.UpdateActiveGun();
				if (null != ammoData.trail_effect)
				{
					ammoData.trail_effect.Stop();
					ammoData.trail_effect.Play();
				}
				
				if (null != ammoData.hit_effect)
				{
					ammoData.hit_effect.Stop();
				}

                // Marks the slot taken; getAvailableAmmo never sets it back to true.
                ammoData.available = false;
                return ammoData;
            }
        }
        return null;
    }
}
