using System.Collections.Generic;
using game;

/// <summary>
/// One (key, val) row of the stats screen.
/// </summary>
public class StatDisplay
{
	public string key;
	public string val;

	public StatDisplay(string key, string val)
	{
		this.key = key;
		this.val = val;
	}

	/// <summary>
	/// The 12 rows of a unit's Props that StatUI shows, in display order.
	/// </summary>
	public static List<StatDisplay> Get(UID uid)
	{
		Props p = Stat.Get(uid);
		List<StatDisplay> list = new List<StatDisplay>();
		list.Add(new StatDisplay("Type", p._type.ToString()));
		list.Add(new StatDisplay("HP", p._hp.ToString()));
		list.Add(new StatDisplay("Damage", p._damage.ToString()));
		list.Add(new StatDisplay("Attack", p._attackType.ToString()));
		list.Add(new StatDisplay("Speed", p._speed.ToString()));
		list.Add(new StatDisplay("Rotate", p._rotateSpeed.ToString()));
		// Ranges are in hundredths of a unit, like positions.
		list.Add(new StatDisplay("Range", (p._minRange / 100) + "~" + (p._maxRange / 100)));
		list.Add(new StatDisplay("Cool Time", p._attackCoolFrame.ToString()));
		list.Add(new StatDisplay("Multi Fire", p._multiFireSize.ToString()));
		list.Add(new StatDisplay("Accuracy", p._accuracy.ToString()));
		list.Add(new StatDisplay("Critical", p._criticalRatio + "%"));
		list.Add(new StatDisplay("Coin", p._coin.ToString("#,##0")));
		return list;
	}
}
