/*
 * Runs the pre-battle lobby, where the player places units against a stage's fixed opponent.
 * GetLevel loads the stage file for the current level, takes its salary as the budget, spawns the
 * opponent models at negated positions and picks the map. AddUnit places or removes the player's
 * units on taps, and UpdateMoney rebuilds the spent total from the placed list and pushes it to
 * LobbyUI. StartPvE turns both sides into MatchInfo entries and loads the Game scene, so it relies
 * on GetLevel having filled _stageData and _oppNation.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class LobbyManager : SceneSingleton<LobbyManager>
{
    public const float AdMovieMoney = 0.3f;

    /// <summary>
    /// Placement bounds in world units: x from -26 to 26 and z from -40 to 0, edges included.
    /// </summary>
    private const int MIN_Z = -40;
    private const int MAX_Z = 0;
    private const int MIN_X = -26;
    private const int MAX_X = 26;

    /// <summary>
    /// Coins spent on placed units; UpdateMoney always recomputes this from the list rather than
    /// adjusting it in place.
    /// </summary>
    private int _curUsed;
    private int _maxCoin;
    
    private List<UnitInfoObj> _myUnitInfoObj = new List<UnitInfoObj>();
    private List<GameObject> _oppUnitInfoObj = new List<GameObject>();
    
    private game.NATION _oppNation;
    stage.StageData _stageData;

    private bool _adMovieFlag;

    void Awake()
    {
        Initializer.Awake();
        Initializer.Init();

        MatchInfo.ClearAnalyticsData();
        RandomEpic.Clear();

        _curUsed = 0;
        _myUnitInfoObj.Clear();
        GetLevel(GameData.GetCurrentLevel());
    }

    void Start()
    {
        Util.DrawDownGrid(2, 2);
    }

    public void AddUnit(Vector3 pos)
    {
        // 레벨키가 해금되었는지 여부 체크
        if (!SceneSingleton<LobbyUI>.Instance.CheckLevel())
        {
            return;
        }

        // 선택된 유닛 없음.
        game.UID uid = SceneSingleton<LobbyUI>.Instance.Selected;
        if (uid == game.UID.None)
        {
            return;
        }

        // 맵 범위를 초과.
        if (pos.x < MIN_X || pos.x > MAX_X || pos.z < MIN_Z || pos.z > MAX_Z)
        {
            return;
        }
        
        // 기존의 것과 겹치는 지 검사.
        for (int i = 0; i < _myUnitInfoObj.Count; ++i)
        {
            // A tap inside an existing unit's square removes that unit instead of placing a new
            // one; returning at once keeps the loop index valid, and UpdateMoney refunds the cost.
            if (_myUnitInfoObj[i].CheckInRect(pos))
            {
                Destroy(_myUnitInfoObj[i].obj);
                _myUnitInfoObj.RemoveAt(i);
                UpdateMoney();
                return;
            }
        }

        // 돈이 충분한지 검사.
        int coin = game.Stat.Get(uid)._coin;
        // Example: with a 100 coin budget and 80 already used, a 30 coin unit totals 110 and is
        // refused.
        if (coin + _curUsed > _maxCoin)
        {
            SceneSingleton<LobbyUI>.Instance.ShowPopupMessage("Not enough money");
            return;
        }

        GameObject prefab = Res.GetPrefab(uid);
        GameObject obj = Instantiate(prefab, pos, Util.ToQuaternion(game.BaseUnit.GetRotationBySide (game.SIDE.DOWN)));
        obj.GetComponent<UnitController>().enabled = false;	// 로직 때문에 넣어놓은 컴포넌트를 비활성화.
        obj.layer = 9;
        
        Util.AddCollider(obj, uid);
        
        // The stored 2D form of the tap point is what CheckInRect and GetMyUnitInfos later read
        // back.
        _myUnitInfoObj.Add(new UnitInfoObj(uid, Util.ToD2Vector(pos), obj));
        UpdateMoney();
    }

    public void AddOppUnit(game.UID uid, Vector3 pos)
    {
        GameObject prefab = Res.GetPrefab(uid);
        // Opponent models face the UP side and are kept only for display and for later removal by
        // ClearOpponent.
        GameObject obj = Instantiate(prefab, pos, Util.ToQuaternion(game.BaseUnit.GetRotationBySide (game.SIDE.UP)));
        obj.GetComponent<UnitController>().enabled = false;	// 로직 때문에 넣어놓은 컴포넌트를 비활성화.
        
        _oppUnitInfoObj.Add(obj);
    }

    public void ClearAll()
    {
        for (int i = 0; i < _myUnitInfoObj.Count; ++i)
        {
            Destroy(_myUnitInfoObj[i].obj);
        }

        _myUnitInfoObj.Clear();

        UpdateMoney();
    }

    public void ClearOpponent()
    {
        foreach (GameObject obj in _oppUnitInfoObj)
        {
            Destroy(obj);
        }

        _oppUnitInfoObj.Clear();
    }

    public int GetMyUnitCount()
    {
        return _myUnitInfoObj.Count;
    }

    public int CurrentMoney
    {
        // Remaining budget; together with the spent amount it always adds up to _maxCoin.
        get { return _maxCoin - _curUsed;}
    }

    public int MaxMoney
    {
        get { return _maxCoin; }
    }

    // 광고 보기 결과.
    public bool AdMovie
    {
        get { return _adMovieFlag; }
        set
        {
            // The bonus raises the budget by 30 percent, for example 100 coins becomes 130, and
            // LobbyUI is refreshed with the unchanged spent amount.
            if (_adMovieFlag)   // 한번만...
            {
                return;
            }
            _adMovieFlag = value;
            _maxCoin += Convert.ToInt32(_maxCoin * AdMovieMoney);
            SceneSingleton<LobbyUI>.Instance.UpdateMoney(_curUsed);
        }
    }

    public void StartPvE(game.NATION myNation)
    {
        List<UnitInfo> myUnitInfo = GetMyUnitInfos();
        List<UnitInfo> oppUnitInfo = GetOpponentUnitInfos();
        
        // Both sides are set up as AI players, with the player's units on DOWN and the stage's
        // units on UP.
        MatchInfo.Down.Init(PLAYER_MODE.AI, 0, "name1", 10, myNation, myUnitInfo);
        MatchInfo.Up.Init(PLAYER_MODE.AI, 1, "name2", 10, _oppNation, oppUnitInfo);
        MatchInfo.Setting(GAME_MODE.LEVEL, game.SIDE.DOWN);
        MatchInfo.AdMovie = _adMovieFlag;
        
        AnalyticsCustomEvent.LevelStart(myNation.ToString(), GameData.GetCurrentLevel(), GameData.GetLastLevel(), _adMovieFlag, _maxCoin - _curUsed);

        SceneManager.LoadScene("Game");        
    }

    void UpdateMoney()
    {
        // Sums the coin cost of every placed unit, so the total stays correct after any add,
        // remove or clear.
        int value = 0;

        for (int i = 0; i < _myUnitInfoObj.Count; ++i)
        {
            value += game.Stat.Get(_myUnitInfoObj[i].uid)._coin;
        }
        
        SceneSingleton<LobbyUI>.Instance.UpdateMoney(value);
        _curUsed = value;
    }

    List<UnitInfo> GetMyUnitInfos()
    {
        List<UnitInfo> list = new List<UnitInfo>();

        for (int i = 0; i < _myUnitInfoObj.Count; ++i)
        {
            list.Add(new UnitInfo(_myUnitInfoObj[i].uid, _myUnitInfoObj[i].pos));
        }

        return list;
    }

    List<UnitInfo> GetOpponentUnitInfos()
    {
        List<UnitInfo> list = new List<UnitInfo>();

        // These entries carry the stage coordinates as stored, not the negated ones that GetLevel
        // uses for the lobby models.
        d2.Vector pos = new d2.Vector();
        foreach (stage.UnitInfo info in _stageData.unitInfos)
        {
            pos.Set(info.x, info.y);
            list.Add(new UnitInfo((game.UID)info.uid, pos));
        }

        return list;
    }

    // 이름을 잘못지었다.
    public void GetLevel(int level)
    {
        // Loading a level clears the ad bonus flag and removes the previous opponent models before
        // the new data is read.
        _adMovieFlag = false;

        ClearOpponent();
        RandomEpic.Clear();
        
        // The stage is a binary text asset named by the level number under Data/Stage, and
        // stage.StageData unpacks it.
        TextAsset asset = Resources.Load<TextAsset>("Data/Stage/" + Convert.ToString (level));
        MemoryStream ms = new MemoryStream(asset.bytes);
        BinaryReader reader = new BinaryReader(ms);
        _stageData = new stage.StageData();
        _stageData.Unpack(reader);        
        
        reader = null;
        ms = null;

        // The budget is reset from the stage salary, so any ad bonus from the earlier level is
        // dropped.
        _maxCoin = _stageData.salary;

        _oppNation = (game.NATION)_stageData.nation;

        d2.Vector pos = new d2.Vector();
        foreach (stage.UnitInfo info in _stageData.unitInfos)
        {
            // Both axes are negated, so a stage unit at (5, -20) is shown at (-5, 20) in 2D terms.
            pos.Set(-info.x, -info.y);
            AddOppUnit((game.UID)info.uid, Util.ToVector3(pos, 0));
        }
        
        // 맵 설정.
        SceneSingleton<MapLoader>.Instance.Init(GameData.GetCurrentLevel() % SceneSingleton<MapLoader>.Instance.MaxSize);        
    }
}
