using UnityEngine;

/// <summary>
/// Plays the enemy's "MoveParticle" child while it moves; an enemy without one shows nothing.
/// </summary>
public class MoveEffect : Effect
{
	private ParticleSystem l_part;

	public override void PlayEffect(bool l_playing)
	{
		if (null == l_part && null != m_attachedObject)
		{
			Transform moveT = m_attachedObject.Search("MoveParticle");

			if (null != moveT)
			{
				l_part = moveT.GetComponent<ParticleSystem>();
			}
		}

		if (null == l_part)
			return;

		if (l_playing)
			l_part.Play();
		else
			l_part.Stop();
	}
}
