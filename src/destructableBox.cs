/*
 * A box that loses life through TakeDamage, playing its hit sound on each call. Update breaks it
 * once life is zero or below. The animator's destroyed flag makes the break run once: it plays the
 * item's sound, disables the box collider and shows the item's first child.
 */
using UnityEngine;

public class destructableBox : MonoBehaviour {
    public int life = 40;
    Animator anim;
    AudioSource hitEffect; 
    AudioSource destroyEffect; 
    Transform item;

	void Start () {
        anim = transform.GetComponent<Animator>();
        hitEffect = transform.GetComponent<AudioSource>();

        item = transform.Search("Item");
        destroyEffect = item.GetComponent<AudioSource>();
    }
	
	void Update () {
        if(life <= 0 && !anim.GetBool("destroyed")) {
            anim.SetBool("destroyed", true);
            destroyEffect.Stop();
            destroyEffect.Play();

            transform.GetComponent<BoxCollider>().enabled = false;
            
            item.GetChild(0).gameObject.SetActive(true);
        }
    }

    public void TakeDamage(int AttackDamage) {
        life -= AttackDamage;
        hitEffect.Stop();
        hitEffect.Play();
    }
}
