/*
 * Holds plain data for a match player and their unit placements. UnitInfo builds a new d2.Vector
 * from the given one instead of keeping the caller's object. Init keeps the passed list itself, so
 * later changes to that list show through in _unitInfos.
 */
using System.Collections.Generic;

public class UnitInfo
{
    public d2.Vector pos;
    public game.UID uid;

    public UnitInfo(game.UID uid, d2.Vector pos)
    {
        this.uid = uid;
        this.pos = new d2.Vector(pos);
    }
}

public class PlayerInfo
{
    public const long AI_DB_ID = -1;
    public const int DUMMY_ELO = 1000;
    public PLAYER_MODE _playerMode;
    public long _dbid;
    public string _name;
    public int _elo;
    public game.NATION _nation;
    public int _unitCount;
    public List<UnitInfo> _unitInfos;

    public PlayerInfo()
    {
    }

    public void Init(PLAYER_MODE playerMode, long dbid, string name, int elo, game.NATION nation, List<UnitInfo> unitInfos)
    {
        this._playerMode = playerMode;
        this._dbid = dbid;
        this._name = name;
        this._elo = elo;
        this._nation = nation;
        this._unitInfos = unitInfos;
    }
}
