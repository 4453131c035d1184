/*
 * Depth-first search of a transform and its descendants, returning the first whose name matches,
 * else null.
 */
using UnityEngine;

public static class Extensions {
	public static Transform Search(this Transform target, string name) {
		if (target.name == name) 
		{
			return target;
		}
		
		for(var i = 0; i < target.childCount; ++i)
		{
			var result = target.GetChild(i).Search(name);
			if(result != null) 
			{
				return result;
			}
		}
		
		return null;
	}
}
