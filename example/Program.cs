// The example: plays the levels as a player would, from the lobby to the result, with the host
// doing the engine's part.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	// Ten minutes of game time at the host's 50 frames a second.
	private const int MAX_FRAMES = 30000;

	public static void Main(string[] args)
	{
		Host.Boot();
		// A level unlocks only by winning the one before it, so the levels up to the one asked
		// for are played in order.
		int level = args.Length > 0 ? Convert.ToInt32(args[0]) : GameData.GetCurrentLevel();
		for (int i = 1; i <= level; i++)
		{
			GameData.SetCurrentLevel(i);
			string result = Play(i);
			Console.WriteLine("gems: " + GameData.GetGemStr() + ", last level: " + GameData.GetLastLevel());
			if (result != "YOU WIN")
			{
				break;
			}
		}
	}

	private static string Play(int level)
	{
		Host.Load("Lobby");
		LobbyManager lobby = LobbyManager.Instance;
		LobbyUI ui = LobbyUI.Instance;
		Console.WriteLine("Level " + level + ", budget " + lobby.MaxMoney);

		// Clicks each of the player's cards in turn and taps a free spot of its zone, as long as a
		// card is neither locked nor greyed out for want of money.
		float x = -12.0f;
		for (bool placed = true; placed; )
		{
			placed = false;
			for (int i = 0; GameObject.Find("LobbyUI/Unit" + i) != null; i++)
			{
				Host.Step();
				Transform card = GameObject.Find("LobbyUI/Unit" + i).transform;
				Button button = card.Find("Button").GetComponent<Button>();
				if (!button.interactable || card.Find("Lock").gameObject.activeSelf)
				{
					continue;
				}
				button.onClick.Invoke();
				lobby.AddUnit(new Vector3(x, 0.0f, -8.0f));
				Console.WriteLine("placed " + ui.Selected + " at x " + x + ", money left " + lobby.CurrentMoney);
				x += 6.0f;
				placed = true;
			}
		}

		ui.StartGame();
		Host.Step();

		string message = null, score = null;
		Text end = GameObject.Find("Canvas/EndText").GetComponent<Text>();
		Host.RunUntil(() => {
			Text m = GameObject.Find("Canvas/Message").GetComponent<Text>();
			string s = GameObject.Find("Canvas/Score").GetComponent<Text>().text;
			if (m.enabled && m.text != message)
			{
				message = m.text;
				Console.WriteLine(message);
			}
			if (s != score)
			{
				score = s;
				Console.WriteLine("score (down : up) " + score);
			}
			return end.enabled;
		}, MAX_FRAMES);
		// The result popup pays its reward on its first frame.
		Host.Step(2);
		Console.WriteLine(end.enabled ? end.text : "no result within " + MAX_FRAMES + " frames");
		return end.text;
	}
}
