/*
 * Shows a slowly spinning display model of one randomly chosen unit under this object. A static
 * list of eligible unit types, those that pass Check and have tier TIER.E, is built once and
 * shared by every viewer. Start picks one at random and parents a scaled copy of its prefab here,
 * and Update turns this transform one degree per frame about y.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using Random = System.Random;
using Debug = UnityEngine.Debug;

public class UnitViewer : MonoBehaviour 
{
	/// <summary>
	/// Being static, the list outlives each instance, and CreateEpicList fills it only the first
	/// time.
	/// </summary>
	private static List<game.UID> _uidList = new List<game.UID>();
	private static Random _rand = new Random();
	private static readonly Vector3 _localScale = new Vector3 (1.2f, 1.2f, 1.2f);
	private Transform _tr;
	private const int ANGLE = 1;
	
	private static void CreateEpicList()
	{
		// 한번만.
		if (_uidList.Count > 0)
		{
			return;
		}
		
		foreach (game.UID uid in Enum.GetValues(typeof(game.UID)))
		{
			if (!uid.Check())
			{
				continue;
			}
			
			game.Props props = game.Stat.Get(uid);
			if (props._tier != game.TIER.E)
			{
				continue;
			}
			
			_uidList.Add(uid);
		}
	}

	void Awake()
	{
		// Awake runs before Start, so these initializer calls happen before CreateEpicList reads
		// game.Stat.
		Initializer.Awake();
		Initializer.Init();
	}
	
	// Use this for initialization
	void Start () 
	{
		CreateEpicList();
		
		_tr = transform;
		int index = _rand.Next(0, _uidList.Count);
		game.UID uid = _uidList[index];

		GameObject obj = Instantiate(Res.GetPrefab(uid));
		obj.GetComponent<UnitController>().enabled = false;	// 로직 때문에 넣어놓은 컴포넌트를 비활성화.
		obj.transform.parent = _tr;
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localEulerAngles = Vector3.zero;
		obj.transform.localScale = _localScale;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Only the y angle changes, and the modulo keeps it below 360: 359 plus 1 becomes 0.
		_tr.localEulerAngles = new Vector3(_tr.localEulerAngles.x, (_tr.localEulerAngles.y + ANGLE) % 360.0f, _tr.localEulerAngles.z);
	}
}
