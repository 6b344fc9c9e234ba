// The host's part of the engine (Unity cannot run here): it registers the prefabs, builds the
// objects of each scene it loads, and steps frames. The example and the tests both use it.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public static partial class Host
{
	private static bool _registered;

	public static void Boot()
	{
		Engine.Reset();
		if (!_registered)
		{
			_registered = true;
			RegisterGamePrefabs();
			RegisterLobbyPrefabs();
		}
		SceneManager.sceneLoaded += OnSceneLoaded;
	}

	public static void Load(string scene)
	{
		SceneManager.LoadScene(scene);
		Step();
	}

	public static void Step(int frames = 1)
	{
		for (int i = 0; i < frames; i++)
		{
			Engine.Step(0.02f);
		}
	}

	public static bool RunUntil(Func<bool> done, int maxFrames)
	{
		for (int i = 0; i < maxFrames && !done(); i++)
		{
			Step();
		}
		return done();
	}

	// A scene root, or a child of a prefab or scene object; under an asset it is made part of it
	// before any component is added.
	static GameObject Obj(string name, Transform parent)
	{
		GameObject obj = new GameObject(name);
		if (parent != null)
			obj.transform.SetParent(parent, false);
		return obj;
	}

	private static void OnSceneLoaded(Scene scene, LoadSceneMode mode)
	{
		switch (scene.name)
		{
			case "Game": BuildGame(); break;
			case "Tactics": BuildTactics(); break;
			case "Lobby": BuildLobby(); break;
			case "Stat": BuildStat(); break;
			case "TestLobby": BuildTestLobby(); break;
			case "Level": BuildLevel(); break;
			case "Home": BuildHome(); break;
			case "Shop": BuildShop(); break;
			case "Custom": BuildCustom(); break;
		}
	}

	static partial void RegisterGamePrefabs();
	static partial void RegisterLobbyPrefabs();
	static partial void BuildGame();
	static partial void BuildTactics();
	static partial void BuildLobby();
	static partial void BuildStat();
	static partial void BuildTestLobby();
	static partial void BuildLevel();
	static partial void BuildHome();
	static partial void BuildShop();
	static partial void BuildCustom();
}
