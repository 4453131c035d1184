using UnityEngine;

/// <summary>
/// Base of the effects an enemy keeps in its hit, move and die lists; the enemy sets the object the
/// effect belongs to.
/// </summary>
public class Effect
{
	public Transform m_attachedObject;

	/// <summary>
	/// True plays the effect, false stops it.
	/// </summary>
	public virtual void PlayEffect(bool l_playing)
	{
	}
}
