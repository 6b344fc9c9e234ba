using System.Collections.Generic;
using game;

/// <summary>
/// Tier-E units granted for the current lobby visit; a granted unit is unlocked there without a
/// purchase. Nothing grants one yet, so after Clear every Check is false.
/// </summary>
public static class RandomEpic
{
	private static HashSet<UID> _granted = new HashSet<UID>();

	public static void Clear()
	{
		_granted.Clear();
	}

	public static bool Check(UID uid)
	{
		return _granted.Contains(uid);
	}
}
