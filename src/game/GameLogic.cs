using System.Collections.Generic;
using UnityEngine;
using d2;

namespace game
{
	/// <summary>
	/// The match: frame counter, unit creation, side lists and messages. One match at a time.
	/// </summary>
	public static class GameLogic
	{
		private static int _frame;
		private static int _nextId;
		private static Queue<CreateUnitRequest> _createReqs = new Queue<CreateUnitRequest>();
		private static List<KeyValuePair<MESSAGE_TYPE, IReceiver>> _receivers = new List<KeyValuePair<MESSAGE_TYPE, IReceiver>>();
		private static UnitsBySide _unitsBySide = new UnitsBySide();

		public static int Frame {
			get { return _frame; }
		}

		/// <summary>
		/// Starts a new match: empty world, frame 0, ids from 1, Rand seeded.
		/// </summary>
		public static void Init(int seed)
		{
			_frame = 0;
			_nextId = 1;
			_createReqs.Clear();
			_receivers.Clear();
			d2.Physics.Init();
			Rand.Init(seed);
			_unitsBySide.Init();
		}

		public static void EnqueueCreateUnit(UID uid, SIDE side, Props props, Vector pos)
		{
			_createReqs.Enqueue(new CreateUnitRequest(uid, side, props, pos));
		}

		/// <summary>
		/// Creates the queued units in order, each with its prefab's view from MyPool.
		/// </summary>
		public static void ProcessCreateUnitReqs()
		{
			while(_createReqs.Count > 0) {
				CreateUnitRequest req = _createReqs.Dequeue();
				BaseUnit unit = CreateUnit(req._uid);
				GameObject obj = MyPool.Instantiate(Res.GetPrefab(req._uid));
				IUnitView view = obj.GetComponent<UnitController>();
				unit.Init(_nextId++, req._pos, req._side, req._props, view);
				if(req._uid.Check()) {
					_unitsBySide.Add(unit);
				}
				unit.PostInit();
			}
		}

		private static BaseUnit CreateUnit(UID uid)
		{
			if(uid == UID.U_Mortar) {
				return BallisticSpawnerUnit.Create();
			}
			if(uid.Check()) {
				return Pool<BaseUnit>.Instantiate();
			}
			// The straight shells come first among the shells in UID.
			if(uid <= UID.RocketProjectile) {
				return ProjectileUnit.Create();
			}
			return BallisticUnit.Create();
		}

		public static int GetUnitCount(SIDE side)
		{
			return _unitsBySide.GetUnitCount(side);
		}

		public static List<BaseUnit> GetUnitList(SIDE side)
		{
			return _unitsBySide.GetUnitList(side);
		}

		/// <summary>
		/// startStates: up side first, then down.
		/// </summary>
		public static void Start(BaseUnit.STATE[] startStates)
		{
			_unitsBySide.Start(startStates);
		}

		/// <summary>
		/// One logic frame: creates the queued units, then steps the world.
		/// </summary>
		public static void Update()
		{
			++_frame;
			ProcessCreateUnitReqs();
			d2.Physics.Update();
		}

		public static void AddReceiver(MESSAGE_TYPE messageType, IReceiver receiver)
		{
			_receivers.Add(new KeyValuePair<MESSAGE_TYPE, IReceiver>(messageType, receiver));
		}

		public static void SendMessage(MESSAGE_TYPE messageType, System.Object obj)
		{
			for(int i=0;i<_receivers.Count;++i) {
				if(_receivers[i].Key == messageType) {
					_receivers[i].Value.OnMessage(messageType, obj);
				}
			}
		}
	}
}
