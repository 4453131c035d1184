/*
 * Moves a particle system named HitParticle under the attached object to m_hitPoint and starts or
 * stops it, finding it on first use and caching it.
 */
using UnityEngine;
public class HitEffect : Effect
{
	public Vector3 m_hitPoint;

	private ParticleSystem l_part;

	public override void PlayEffect(bool l_playing)
	{
		// The lookup is retried on each call until it succeeds; until then the call does nothing.
		if (null == l_part && null != m_attachedObject)
		{
			Transform hitT = m_attachedObject.Search("HitParticle");
			
			if (null != hitT)
			{
				l_part = hitT.GetComponent<ParticleSystem>();
			}
		}
		
		if (null == l_part)
			return;
			
		l_part.transform.position = m_hitPoint;
		
		if (l_playing)
			l_part.Play();
		else
			l_part.Stop();
	}
}
