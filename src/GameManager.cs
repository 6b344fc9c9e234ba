using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The Game scene's driver: makes the GameBase of MatchInfo's mode, runs it at 25 logic frames
/// a second of game time, and runs the tasks posted to it on the next frame.
/// </summary>
public class GameManager : SceneSingleton<GameManager>
{
	private const int FPS = 25;
	private const float FRAME_TIME = 1.0f / FPS;
	// Every match starts from the same seed, so a match plays the same way each time.
	private const int SEED = 1;

	private GameBase _game;
	private bool _matchEnd = false;
	private float _time = 0.0f;
	private Queue<IGameTask> _tasks = new Queue<IGameTask>();

	// Measured logic frames a second, and the simulation step's times.
	private float _fps = 0.0f;
	private int _fpsFrames = 0;
	private float _fpsStart = 0.0f;
	private long _elapsedMs = 0;
	private long _maxElapsedMs = 0;

	void Awake()
	{
		Initializer.Awake();
		Initializer.Init();

		switch (MatchInfo._gameMode)
		{
			case GAME_MODE.LEVEL: _game = new GameLevel(); break;
			case GAME_MODE.CUSTOM: _game = new GameCustom(); break;
			case GAME_MODE.PVP: _game = new GamePvP(); break;
			case GAME_MODE.REPLAY: _game = new GameReplay(); break;
			case GAME_MODE.TACTICS: _game = new GameTactics(); break;
		}
	}

	/// <summary>
	/// Runs once every scene object is awake: the match needs GameUI and MapLoader.
	/// </summary>
	void Start()
	{
		game.GameLogic.Init(SEED);
		_game.Start();
		_fpsStart = Time.time;
	}

	void Update()
	{
		while (_tasks.Count > 0)
			_tasks.Dequeue().Do();

		_time += Time.deltaTime;
		while (!_matchEnd && _time >= FRAME_TIME)
		{
			_time -= FRAME_TIME;
			_game.Update();
			_fpsFrames++;
		}

		if (Time.time - _fpsStart >= 1.0f)
		{
			_fps = _fpsFrames / (Time.time - _fpsStart);
			_fpsFrames = 0;
			_fpsStart = Time.time;
		}
	}

	public void PostGameTask(IGameTask task)
	{
		_tasks.Enqueue(task);
	}

	/// <summary>
	/// Stops the match loop; posted tasks still run.
	/// </summary>
	public void SetMatchEnd()
	{
		_matchEnd = true;
	}

	public float GetFps()
	{
		return _fps;
	}

	/// <summary>
	/// Takes the time of the last simulation step.
	/// </summary>
	public void DebugElapsedMs()
	{
		_elapsedMs = _game.ElapsedMilliseconds;
		if (_elapsedMs > _maxElapsedMs)
			_maxElapsedMs = _elapsedMs;
	}

	public string DebugGetObjCountString()
	{
		return string.Format("units {0} : {1}  logic {2} ms (max {3} ms)",
			game.GameLogic.GetUnitCount(game.SIDE.DOWN), game.GameLogic.GetUnitCount(game.SIDE.UP), _elapsedMs, _maxElapsedMs);
	}
}
