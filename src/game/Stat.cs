/*
 * Loads unit properties from the binary asset Data/Stat and serves them by UID. Init unpacks the
 * asset into stat.Stats rows and turns each row into a Props keyed by its parsed uid, and Get
 * reads that table, so Init must run before any Get.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace game
{
	/// <summary>
	/// Unit properties by UID, read from Data/Stat (stat.Stats rows).
	/// </summary>
	public static class Stat
	{
		private static Dictionary<UID, Props> _props = new Dictionary<UID, Props>();

		public static void Init()
		{
			stat.Stats stats = new stat.Stats();
			stats.Unpack(new BinaryReader(new MemoryStream(Resources.Load<TextAsset>("Data/Stat").bytes)));

			// Clearing first makes a second Init a reload rather than a merge, and a uid repeated
			// in the rows keeps its last row.
			_props.Clear();
			foreach(stat.Stat s in stats.stats) {
				UID uid = Parse<UID>(s.uid);
				_props[uid] = new Props(uid, Parse<UNIT_TYPE>(s.type), Parse<ATTACK_TYPE>(s.attackType), s.width, s.hp, s.damage, s.speed,
					s.rotateSpeed, s.minRange, s.maxRange, s.attackCoolFrame, s.attackStartFrame,
					s.multiFireCoolFrame, s.multiFireSize, s.destroyDelayFrame, s.radius, s.coin, s.weight,
					s.firePosX, s.firePosY, s.firePosHeight, s.muzzleVelocity, s.scatter, s.accuracy,
					s.turret != 0, s.physics != 0, Parse<UID>(s.deploy), Parse<UID>(s.arm2uid), s.arm2count, Parse<TIER>(s.tier),
					s.criticalRatio, s.criticalDamage, s.gem, Util.GetNation(uid));
			}
		}

		/// <summary>
		/// A uid with no row throws KeyNotFoundException.
		/// </summary>
		public static Props Get(UID uid)
		{
			return _props[uid];
		}

		private static T Parse<T>(string name) where T : struct
		{
			// Enum.Parse matches names case-sensitively and throws ArgumentException for a name
			// that is no member, which stops Init partway.
			return (T)Enum.Parse(typeof(T), name);
		}
	}
}
