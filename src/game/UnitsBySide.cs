using System;
using System.Collections.Generic;
using UnityEngine;
using d2;
/////////////////////////////////////////////////////////////////
// { 편 별 유닛 객체

namespace game
{
	public class UnitsBySide : IReceiver
	{
		// ---<static>---
		private static List<BaseUnit>[]	_units = new List<BaseUnit>[] {
			new List<BaseUnit>(),
			new List<BaseUnit>(),
		};
		// ---</static>---
		public UnitsBySide()
		{
		}
		// ---<Init>---
		public void Init()
		{
			// The lists are static and shared across instances, so Init empties what an earlier
			// game left behind.
			for( int i = 0; i < _units.Length; ++i ) {
				_units[i].Clear();
			}
			// 리시버에 붙인다.
			// 유닛에서 보내려면, _gameLogic._unitsBySide.XXX로 참조하기 복잡하기 때문에
			// unitsBySide 가 MESSAGE_TYPE.ONXXX를 받아서 갱신한다.
			GameLogic.AddReceiver( MESSAGE_TYPE.ON_DIE, this );
		}
		// ---<unit list of side>---
		public void Add( BaseUnit unit )
		{
			// Only DOWN and UP have lists; units of any other side are never tracked here.
			if( unit.Side == SIDE.DOWN || unit.Side == SIDE.UP ) {
				_units[(int)unit.Side].Add( unit );
			}
		}
		public List<BaseUnit> GetUnitList( SIDE side )
		{
			return( _units[(int)side] );
		}
		public int GetUnitCount( SIDE side )
		{
			return( _units[(int)side].Count );
		}
		// ---<on message>---
		// unitsBySide는 this로 리시버에 붙어있다.
		public void OnMessage( MESSAGE_TYPE message_type, System.Object obj )
		{
			// The ON_DIE payload is an int array of unit id then side index; the side index must
			// be 0 or 1.
			int[] onDieParam = (int[])obj;
			// Removes every entry with that id, so a duplicate add is also cleared.
			_units[onDieParam[1]].RemoveAll( x => x._id.Equals(onDieParam[0]) );
		}
		// ---<start>---
		public void Start( BaseUnit.STATE[] startStates )
		{
			// startStates must have one entry per side, indexed the same as the lists.
			for( int i = 0; i < _units.Length; ++i ) {
				for( int j = 0; j < _units[i].Count; ++j ) {
					_units[i][j].OnStart( startStates[i] );
				}
			}
		}
	}
}
// } 편 별 유닛 객체
/////////////////////////////////////////////////////////////////
