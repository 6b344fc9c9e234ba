/*
 * Binary format for unit stats. Stats writes an int32 count followed by each Stat, and each Stat
 * writes its fields in one fixed order: strings as an int32 byte length plus UTF-8 bytes, numbers
 * as 4-byte ints. Pack and Unpack must list the fields in the same order, so a new field has to be
 * added at the same spot in both.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace stat
{
	public class Stat
	{
		public string uid;
		public string type;
		public string attackType;
		public int    width;
		public int    hp;
		public int    damage;
		public int    speed;
		public int    rotateSpeed;
		public int    minRange;
		public int    maxRange;
		public int    attackCoolFrame;
		public int    attackStartFrame;
		public int    multiFireCoolFrame;
		public int    multiFireSize;
		public int    destroyDelayFrame;
		public int    radius;
		public int    coin;
		public int    weight;
		public int    firePosX;
		public int    firePosY;
		public int    firePosHeight;
		public int    muzzleVelocity;
		public int    scatter;
		public int    accuracy;
		public int    turret;
		public int    physics;
		public string deploy;
		public string arm2uid;
		public int    arm2count;
		public string tier;
		public int    criticalRatio;
		public int    criticalDamage;
		public int gem;

		public Stat()
		{
		}

		public void Pack(BinaryWriter writer)
		{
			// Encoding.UTF8.GetBytes throws on null, so every string field must be set before
			// Pack. An empty string writes only a zero length, and "ab" writes length 2 then two
			// bytes, 6 bytes in total.
			byte[] uid_u = Encoding.UTF8.GetBytes(uid);
			writer.Write(uid_u.Length);
			// The string goes out as raw bytes after an explicit length, not through
			// BinaryWriter.Write(string), whose length prefix is encoded differently; Unpack reads
			// this same layout.
			writer.Write(uid_u);

			byte[] type_u = Encoding.UTF8.GetBytes(type);
			writer.Write(type_u.Length);
			writer.Write(type_u);

			byte[] attackType_u = Encoding.UTF8.GetBytes(attackType);
			writer.Write(attackType_u.Length);
			writer.Write(attackType_u);

			writer.Write(width);
			writer.Write(hp);
			writer.Write(damage);
			writer.Write(speed);
			writer.Write(rotateSpeed);
			writer.Write(minRange);
			writer.Write(maxRange);
			writer.Write(attackCoolFrame);
			writer.Write(attackStartFrame);
			writer.Write(multiFireCoolFrame);
			writer.Write(multiFireSize);
			writer.Write(destroyDelayFrame);
			writer.Write(radius);
			writer.Write(coin);
			writer.Write(weight);
			writer.Write(firePosX);
			writer.Write(firePosY);
			writer.Write(firePosHeight);
			writer.Write(muzzleVelocity);
			writer.Write(scatter);
			writer.Write(accuracy);
			writer.Write(turret);
			writer.Write(physics);

			byte[] deploy_u = Encoding.UTF8.GetBytes(deploy);
			writer.Write(deploy_u.Length);
			writer.Write(deploy_u);

			byte[] arm2uid_u = Encoding.UTF8.GetBytes(arm2uid);
			writer.Write(arm2uid_u.Length);
			writer.Write(arm2uid_u);

			// arm2count sits between the arm2uid and tier strings, not with the other ints.
			writer.Write(arm2count);

			byte[] tier_u = Encoding.UTF8.GetBytes(tier);
			writer.Write(tier_u.Length);
			writer.Write(tier_u);
			writer.Write(criticalRatio);
			writer.Write(criticalDamage);
			writer.Write(gem);
		}

		public void Unpack(BinaryReader reader)
		{
			// The inner ReadInt32 runs first and gives the count for ReadBytes. On a short stream
			// ReadBytes returns fewer bytes, while ReadInt32 throws EndOfStreamException.
			uid            = Encoding.UTF8.GetString(reader.ReadBytes(reader.ReadInt32()));
			type           = Encoding.UTF8.GetString(reader.ReadBytes(reader.ReadInt32()));
			attackType     = Encoding.UTF8.GetString(reader.ReadBytes(reader.ReadInt32()));
			width          = reader.ReadInt32();
			hp             = reader.ReadInt32();
			damage         = reader.ReadInt32();
			speed          = reader.ReadInt32();
			rotateSpeed    = reader.ReadInt32();
			minRange       = reader.ReadInt32();
			maxRange       = reader.ReadInt32();
			attackCoolFrame      = reader.ReadInt32();
			attackStartFrame = reader.ReadInt32();
			multiFireCoolFrame      = reader.ReadInt32();
			multiFireSize          = reader.ReadInt32();
			destroyDelayFrame = reader.ReadInt32();
			radius         = reader.ReadInt32();
			coin           = reader.ReadInt32();
			weight         = reader.ReadInt32();
			firePosX       = reader.ReadInt32();
			firePosY       = reader.ReadInt32();
			firePosHeight  = reader.ReadInt32();
			muzzleVelocity = reader.ReadInt32();
			scatter        = reader.ReadInt32();
			accuracy       = reader.ReadInt32();
			turret         = reader.ReadInt32();
			physics        = reader.ReadInt32();

			deploy    = Encoding.UTF8.GetString(reader.ReadBytes(reader.ReadInt32()));
			arm2uid   = Encoding.UTF8.GetString(reader.ReadBytes(reader.ReadInt32()));
			arm2count = reader.ReadInt32();

			tier           = Encoding.UTF8.GetString(reader.ReadBytes(reader.ReadInt32()));
			criticalRatio  = reader.ReadInt32();
			criticalDamage = reader.ReadInt32();
			gem            = reader.ReadInt32();
		}
	}

	public class Stats
	{
		public List<Stat> stats = new List<Stat>();

		public Stats()
		{
		}

		public void Pack(BinaryWriter writer)
		{
			// The count is written first so Unpack knows how many Stat records follow.
			writer.Write(stats.Count);
			for(var i=0; i<stats.Count; i++)
			{
				stats[i].Pack(writer);
			}
		}

		public void Unpack(BinaryReader reader)
		{
			// Like Stat, this appends to stats without clearing, so reading twice into one
			// instance duplicates the entries.
			var cnt = reader.ReadInt32();
			for(var i=0; i<cnt; i++)
			{
				Stat stat = new Stat();
				stat.Unpack(reader);
				stats.Add(stat);
			}
		}
	}
}
