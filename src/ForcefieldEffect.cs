using UnityEngine;

/// <summary>
/// Shield shown around the enemy on each hit: the "Forcefield" child at m_forcefieldSize.
/// </summary>
public class ForcefieldEffect : Effect
{
	public Vector3 m_forcefieldSize;

	public override void PlayEffect(bool l_playing)
	{
		if (null == m_attachedObject)
			return;

		Transform forcefield = m_attachedObject.Search("Forcefield");
		if (null == forcefield)
			return;

		if (l_playing)
		{
			forcefield.localScale = m_forcefieldSize;
		}
		forcefield.gameObject.SetActive(l_playing);
	}
}
