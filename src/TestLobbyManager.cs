/*
 * Holds the units placed in a stage editor and moves them to and from stage data files. AddUnit
 * snaps a point to a cell centre and either removes the unit already there or spawns a new one.
 * LoadUnit spawns at stored positions, and every change ends in UpdateMoney, which pushes the
 * summed unit cost to TestLobbyUI. Save packs the list into StageData bytes under
 * Assets/Resources/Data/Stage, which the load methods read back through Resources.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using game;
using stage;
using d2;

public class TestLobbyManager : SceneSingleton<TestLobbyManager>{

	List<UnitInfoObj> _unitInfoObjs = new List<UnitInfoObj>();

	void Awake() {
		Initializer.Awake();
		Initializer.Init();
	}

	void Start () {
		Util.DrawDownGrid( 1, 1 );
	}

	public void AddUnit(UID uid, Vector3 pos) {
		// Truncation toward zero plus or minus a half gives cell centres: x 3.7 gives 3.5 and x
		// -3.7 gives -3.5. z always shifts down, so z -7.2 gives -7.5.
		float x = (int)pos.x + (pos.x >= 0 ? 0.5f : -0.5f);
		float z = (int)pos.z - 0.5f;
		pos.Set( x, 0, z );

		// When CheckInRect reports the snapped point inside an existing unit, that unit is removed
		// and nothing is added, so placing on a unit toggles it off.
		for (int i = 0; i < _unitInfoObjs.Count; i++) {
			if( _unitInfoObjs[i].CheckInRect( pos ) ) {
				Destroy(_unitInfoObjs[i].obj);
				_unitInfoObjs.RemoveAt(i);
				UpdateMoney();
				return;
			}
		}

		GameObject prefab = Res.GetPrefab(uid);
		GameObject obj = Object.Instantiate(prefab, pos, Quaternion.identity);
		var c = obj.GetComponent<UnitController>();
		// Disabled so the spawned unit's UnitController does not update in the editor.
		c.enabled = false;
		_unitInfoObjs.Add(new UnitInfoObj(uid, Util.ToD2Vector(pos), obj));

		UpdateMoney();
	}

	/// <summary>
	/// Unlike AddUnit, this spawns at the exact position with no snapping or overlap check.
	/// </summary>
	public void LoadUnit(UID uid, Vector3 pos) {
		GameObject prefab = Res.GetPrefab(uid);
		GameObject obj = Object.Instantiate(prefab, pos, Quaternion.identity);
		var c = obj.GetComponent<UnitController>();
		c.enabled = false;
		_unitInfoObjs.Add(new UnitInfoObj(uid, Util.ToD2Vector(pos), obj));

		UpdateMoney();
	}

	public void ClearAll(){
		for (int i = 0; i < _unitInfoObjs.Count; i++) {
			Destroy(_unitInfoObjs[i].obj);
		}
		_unitInfoObjs.Clear();

		UpdateMoney();
	}

	public void Save(int no, string nation, int salary){
		var unitInfos = GetUnitInfos();

		var data = new StageData();
		data.no = no;
		// The nation text is used only if it matches an enum name exactly; otherwise data.nation
		// keeps its default.
		var names = System.Enum.GetNames( typeof(NATION) );
		foreach( string name in names ){
			if( nation == name ){
				data.nation = (int)System.Enum.Parse(typeof(NATION), nation);
				break;
			}
		}
		data.salary = salary;
		foreach(var unitInfo in unitInfos){
			var info = new stage.UnitInfo();
			info.uid = (int)unitInfo.uid;
			info.x = unitInfo.pos._x;
			info.y = unitInfo.pos._y;
			data.unitInfos.Add(info);
		}

		var stream = new MemoryStream();
		var writer = new BinaryWriter(stream);
		data.Pack(writer);
		writer.Flush();
		stream.Flush();

		byte[] bytes = stream.ToArray();

		string dir = Directory.GetCurrentDirectory();
		File.WriteAllBytes(dir + "/Assets/Resources/Data/Stage/" + no + ".bytes", bytes);
		Debug.Log(">>>>> write complete:" + no);
	}

	public void LoadNationSalary(string no, out int nation, out int salary){
		var ta = Resources.Load<TextAsset>("Data/Stage/" + no);
		MemoryStream stream = new MemoryStream(ta.bytes);
		var reader = new BinaryReader(stream);
		var data = new StageData();
		data.Unpack(reader);

		nation = data.nation;
		salary = data.salary;
	}
	public void LoadUnit(string no){
		var ta = Resources.Load<TextAsset>("Data/Stage/" + no);
		MemoryStream stream = new MemoryStream(ta.bytes);
		var reader = new BinaryReader(stream);
		var data = new StageData();
		data.Unpack(reader);

		var pos = new d2.Vector();
		foreach( var unitInfo in data.unitInfos ){
			pos.Set (unitInfo.x, unitInfo.y);
			LoadUnit( (UID)unitInfo.uid, Util.ToVector3(pos) );
		}
	}

	private void UpdateMoney()
	{
		int total = 0;
		for (int i = 0; i < _unitInfoObjs.Count; i++)
		{
			// Every placed unit adds its _coin, so two copies of the same unit cost twice.
			total += Stat.Get(_unitInfoObjs[i].uid)._coin;
		}
		SceneSingleton<TestLobbyUI>.Instance.UpdateMoney(total);
	}
		
	private List<UnitInfo> GetUnitInfos()
	{
		var info = new List<UnitInfo>();

		for (int i = 0; i < _unitInfoObjs.Count; i++)
		{
			info.Add(new UnitInfo(_unitInfoObjs[i].uid, _unitInfoObjs[i].pos));
		}

		return info;
	}
}
