/*
 * Runs a match. Start spawns both sides' units from MatchInfo, fills in the score and sets the
 * main-loop delegate to a countdown. After the countdown, each Update runs one game-logic step
 * timed by a stopwatch, then updates sound and score. When a side runs out of units, End shows the
 * result. Update must not run before Start, because the delegate is unset until then. Subclasses
 * override End to show their own result text. The level and custom modes also post a GameTaskEnd,
 * which tells the game manager the match is over.
 */
using game;
using System;
using System.Diagnostics;
using UnityEngine;

public class GameBase
{
    protected readonly string[] _introStrings = new string[]{"Start !", "1", "2" };

    private int _introFrame = 0;

    protected SIDE _winSide = SIDE.NONE;

    protected bool _matchEnd = false;

    protected Stopwatch _sw = new Stopwatch();

    protected int _upCount = 0;

    protected int _downCount = 0;

    private MAIN_LOOP _mainLoop;

    private const int INTRO_FRAME = 75;

    public delegate void MAIN_LOOP();

    public SIDE WinSide {
        get { return _winSide; }
    }

    public long ElapsedMilliseconds {
        get { return _sw.ElapsedMilliseconds; }
    }

    public virtual void Start()
    {
        var downUnitInfos = MatchInfo.Down._unitInfos;
        var upUnitInfos = MatchInfo.Up._unitInfos;
        int maxCount = Math.Max(downUnitInfos.Count, upUnitInfos.Count);
        d2.Vector upPos = new d2.Vector();
        // Units are queued by index, taking one from each side in turn, so creation alternates
        // while both lists still have entries.
        for (int i = 0; i < maxCount; i++)
        {
            if (i < downUnitInfos.Count)
                game.GameLogic.EnqueueCreateUnit(downUnitInfos[i].uid, SIDE.DOWN, game.Stat.Get(downUnitInfos[i].uid), downUnitInfos[i].pos);
            if (i < upUnitInfos.Count)
            {
                // Up-side positions are mirrored through the origin, so (3, -5) becomes (-3, 5).
                upPos.Set(-upUnitInfos[i].pos._x, -upUnitInfos[i].pos._y);
                game.GameLogic.EnqueueCreateUnit(upUnitInfos[i].uid, SIDE.UP, game.Stat.Get(upUnitInfos[i].uid), upPos);
            }
        }
        // Queued units are created here, before the counts below are read, so the first score
        // includes them.
        game.GameLogic.ProcessCreateUnitReqs();

        _introFrame = GameBase.INTRO_FRAME;
        SetMainLoop(IntroLoop);

        GameUI.Instance.SetNation(MatchInfo.Down._nation, MatchInfo.Up._nation);
        int cntUp = game.GameLogic.GetUnitCount(SIDE.UP);
        int cntDown = game.GameLogic.GetUnitCount(SIDE.DOWN);
        _upCount = cntUp;
        _downCount = cntDown;
        GameUI.Instance.SetScore(cntDown, cntUp);
    }

    public virtual void Update()
    {
        _mainLoop();
    }

    public virtual void End()
    {
        _matchEnd = true;
        GameObject.Find("GameManager").GetComponent<Ricimi.PopupOpener>().OpenPopup();
        switch (_winSide)
        {
            case game.SIDE.DOWN:
                GameUI.Instance.End("DOWN WIN");
                break;

            case game.SIDE.UP:
                GameUI.Instance.End("UP WIN");
                break;

            case game.SIDE.NONE:
                GameUI.Instance.End("DRAW");
                break;
        }
    }

    public virtual void OnMessageDie(int unitId)
    {
    }

    protected void SetMainLoop(MAIN_LOOP mainLoop)
    {
        _mainLoop = mainLoop;
    }

    /// <summary>
    /// Units of a side with INPUT player mode start in STOP_ONLY; all other modes start moving.
    /// </summary>
    game.BaseUnit.STATE GetStartState(PLAYER_MODE playerMode)
    {
        if (playerMode == PLAYER_MODE.INPUT)
            return game.BaseUnit.STATE.STOP_ONLY;
        return game.BaseUnit.STATE.MOVE;
    }

    protected void IntroLoop()
    {
        _introFrame--;
        // The text index counts down after the decrement: frames 74–50 show "2", 49–25 show "1",
        // and 24–0 show "Start !". When the counter reaches 0, the message is hidden.
        GameUI.Instance.ShowMessage(_introStrings[_introFrame / 25]);
        if (_introFrame == 0)
        {
            GameUI.Instance.HideMessage();
            SetMainLoop(MainLoop);
            // The start states are passed Up side first, then Down side.
            game.GameLogic.Start(new BaseUnit.STATE[] { GetStartState(MatchInfo.Up._playerMode), GetStartState(MatchInfo.Down._playerMode) });
        }
    }

    protected void MainLoop()
    {
        // The stopwatch times only the logic step, so ElapsedMilliseconds reports the most recent
        // step.
        _sw.Reset();
        _sw.Start();
        game.GameLogic.Update();
        _sw.Stop();

        GameManager.Instance.DebugElapsedMs();

        SoundManager.Update();

        UpdateScore();
    }

    protected void UpdateScore()
    {
        var cntUp = game.GameLogic.GetUnitCount(SIDE.UP);
        var cntDown = game.GameLogic.GetUnitCount(SIDE.DOWN);
        // The UI is refreshed only when a count has changed.
        if (_upCount != cntUp || _downCount != cntDown)
        {
            _upCount = cntUp;
            _downCount = cntDown;
            GameUI.Instance.SetScore(cntDown, cntUp);
        }

        // This flag, which End sets, makes sure End runs only once.
        if (!_matchEnd)
        {
            if (cntUp == 0 || cntDown == 0)
            {
                // If both sides reach zero together, the result stays a draw; otherwise the side
                // with units left wins.
                _winSide = SIDE.NONE;
                if (cntUp > cntDown)
                {
                    _winSide = game.SIDE.UP;
                }
                else if (cntUp < cntDown)
                {
                    _winSide = game.SIDE.DOWN;
                }
                End();
            }
        }
    }

}

public class GameReplay : GameBase
{
}

public class GamePvP : GameBase
{
    public override void End()
    {
        base.End();
    }

    public override void OnMessageDie(int unitId)
    {
    }
}

public class GameLevel : GameBase
{
    public override void End()
    {
        _matchEnd = true;
        GameObject.Find("GameManager").GetComponent<Ricimi.PopupOpener>().OpenPopup();
        switch (_winSide)
        {
            case game.SIDE.DOWN:
                GameUI.Instance.End("YOU WIN");
                // The unlock count goes up only when the current level is the latest unlocked one,
                // so replaying an earlier level unlocks nothing new.
                if (GameData.GetCurrentLevel() == GameData.GetLastLevel())
                    GameData.SetLastLevel(GameData.GetLastLevel() + 1);
                break;

            case game.SIDE.UP:
                GameUI.Instance.End("YOU LOSE");
                break;

            case game.SIDE.NONE:
                GameUI.Instance.End("DRAW");
                break;
        }
        GameManager.Instance.PostGameTask(new GameTaskEnd());
    }
}

public class GameCustom : GameBase
{
    public override void End()
    {
        _matchEnd = true;
        GameObject.Find("GameManager").GetComponent<Ricimi.PopupOpener>().OpenPopup();
        switch (_winSide)
        {
            case game.SIDE.DOWN:
                // In this mode the DOWN side is shown as left and the UP side as right.
                GameUI.Instance.End("LEFT WIN");
                break;

            case game.SIDE.UP:
                GameUI.Instance.End("RIGHT WIN");
                break;

            case game.SIDE.NONE:
                GameUI.Instance.End("DRAW");
                break;
        }
        GameManager.Instance.PostGameTask(new GameTaskEnd());
    }
}

public class GameTactics : GameLevel
{
    public override void Start()
    {
        // TacticsMap.Init runs after the base setup, that is, after units are created and the
        // countdown is started.
        base.Start();
        TacticsMap.Init();
    }
}


public class GameTaskEnd : IGameTask
{
    public void Do()
    {
        // The game manager runs this task when it handles posted tasks; the task only marks the
        // match as ended.
        GameManager.Instance.SetMatchEnd();
    }
}
