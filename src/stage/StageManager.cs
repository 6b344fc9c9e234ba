/*
 * Binary format for a stage. StageData writes three int32 header fields and a unit count, then
 * each UnitInfo as three int32s, so two units take 16 + 24 = 40 bytes.
 */
using System.Collections.Generic;
using System.IO;

namespace stage
{
	public class UnitInfo
	{
		public int uid;
		public int x;
		public int y;

		public UnitInfo()
		{
		}

		/// <summary>
		/// The field order here must match Unpack exactly.
		/// </summary>
		public void Pack(BinaryWriter writer)
		{
			writer.Write(uid);
			writer.Write(x);
			writer.Write(y);
		}

		public void Unpack(BinaryReader reader)
		{
			uid = reader.ReadInt32();
			x = reader.ReadInt32();
			y = reader.ReadInt32();
		}
	}

	public class StageData
	{
		public int no;
		public int nation;
		public int salary;
		public List<UnitInfo> unitInfos = new List<UnitInfo>();

		public StageData()
		{
		}

		public void Pack(BinaryWriter writer)
		{
			writer.Write(no);
			writer.Write(nation);
			writer.Write(salary);
			writer.Write(unitInfos.Count);
			for(var i=0; i<unitInfos.Count; i++)
			{
				unitInfos[i].Pack(writer);
			}
		}

		public void Unpack(BinaryReader reader)
		{
			no = reader.ReadInt32();
			nation = reader.ReadInt32();
			salary = reader.ReadInt32();
			// Unpack appends to unitInfos without clearing it, so reading into a used instance
			// keeps the old entries.
			var cnt = reader.ReadInt32();
			for(var i=0; i<cnt; i++)
			{
				UnitInfo unitinfo = new UnitInfo();
				unitinfo.Unpack(reader);
				unitInfos.Add(unitinfo);
			}
		}
	}
}
