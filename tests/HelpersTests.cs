using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Analytics;
using Xunit;

public class NotificationReceiver : MonoBehaviour
{
	public List<string> got = new List<string>();

	void OnNotification(Notification n)
	{
		got.Add(n.message);
	}
}

public class HelpersTests
{
	[Fact]
	public void NotificationCenterDispatchesByMessageAndSender()
	{
		Host.Boot();
		NotificationCenter center = new GameObject("Center").AddComponent<NotificationCenter>();
		GameObject sender = new GameObject("Sender");
		List<string> got = new List<string>();
		NotificationCenter.Observer late = n => got.Add("late");
		// The lower number runs first, whatever the order of adding, so "early" comes before
		// "late".
		center.AddObserver(late, "M", null, 5);
		center.AddObserver(n => got.Add("early"), "M", null, 1);
		// An observer with no message hears every message, but only from its sender; "M" is sent
		// without one, so it reaches only the others.
		center.AddObserver(n => got.Add("sender:" + n.message), null, sender);

		center.SendNotification("M");
		center.SendNotification("X", sender);
		Assert.Equal(new[] { "early", "late", "sender:X" }, got);

		got.Clear();
		center.RemoveObserver(late);
		// Posted with a delay of 0.1 s: not yet delivered after 2 frames, delivered within 7.
		center.PostNotification("M", 0.1f);
		Host.Step(2);
		Assert.Empty(got);
		Host.Step(5);
		Assert.Equal(new[] { "early" }, got);

		center.PostNotification("M", 0.1f);
		// Purging drops the queued post, so the count stays at one.
		center.PurgeAllNotifications();
		Host.Step(10);
		Assert.Single(got);
	}

	[Fact]
	public void ObserverForwardsOnNotification()
	{
		Host.Boot();
		NotificationCenter center = new GameObject("Center").AddComponent<NotificationCenter>();
		GameObject obj = new GameObject("Observer");
		// Kept inactive so message is set before the observer wakes; Unity runs Awake on an
		// inactive object only once it is activated.
		obj.SetActive(false);
		obj.AddComponent<NotificationObserver>().message = "Hello";
		NotificationReceiver receiver = obj.AddComponent<NotificationReceiver>();
		obj.SetActive(true);
		center.SendNotification("Hello");
		center.SendNotification("Other");
		Assert.Equal(new[] { "Hello" }, receiver.got);

		// Destroy takes effect at the end of the frame, hence the step before sending again.
		Object.Destroy(obj);
		Host.Step();
		center.SendNotification("Hello");
		Assert.Single(receiver.got);
	}

	[Fact]
	public void LangReadsTheLanguageColumn()
	{
		// "Korean" is no column of the header, so Init fails.
		Assert.False(Lang.Init("Korean", "Key\tEnglish\nA\tB"));
		Assert.True(Lang.Init("English", "Key\tDeutsch\tEnglish\nA\tAa\tAe\nShort\tS"));
		Assert.Equal("Ae", Lang.Get("A"));
		// A row shorter than the language's column gives null.
		Assert.Null(Lang.Get("Short"));
		Lang.Init("English", Resources.Load<TextAsset>("Data/Lang").text);
		Assert.Equal("M4 Sherman", Lang.Get("UNIT_U_Sherman"));
	}

	[Fact]
	public void AnalyticsEventsReachTheRecorder()
	{
		Host.Boot();
		AnalyticsCustomEvent.LevelEnd(2, 3, true, false, "next");
		AnalyticsCustomEvent.CustomCancel(40, "USA", 100, "GER", 200);
		Assert.Equal(new[] { "level_end", "custom_cancel" }, Analytics.Sent.Select(s => s.name));
		Assert.Equal("next", Analytics.Sent[0].data["next"]);
		Assert.Equal(40, Analytics.Sent[1].data["duration"]);
	}

	// Each click is pressed one frame and released the next.
	static void Click(int times)
	{
		for (int i = 0; i < times; i++)
		{
			Input.SetMouse(Vector3.zero, true);
			Host.Step();
			Input.SetMouse(Vector3.zero, false);
			Host.Step();
		}
	}

	[Fact]
	public void TestersAnswerOneFrameClicksAndKeys()
	{
		Host.Boot();
		new GameObject("RagdollTester").AddComponent<RagdollTester>();
		Click(3);
		Host.Step(3);
		string[] dolls = { "G_RagdollA", "G_RagdollB", "U_RagdollA", "U_RagdollB" };
		// Three clicks spawn three ragdolls; the fourth is not spawned.
		Assert.Equal(new[] { true, true, true, false }, dolls.Select(d => LobbyTests.Clone(d) != null));
		Host.Step(300);
		Assert.All(dolls, d => Assert.Null(LobbyTests.Clone(d)));

		GameObject sherman = Object.Instantiate(Resources.Load<GameObject>("Prefabs/U_Sherman"));
		Transform turret = sherman.transform.Find("Turret");
		new GameObject("ReboundTester").AddComponent<ReboundTester>().obj = sherman;
		Click(1);
		// A click knocks the turret back; 25 frames bring it home.
		Assert.True(turret.localPosition.z < 0);
		Host.Step(25);
		Assert.Equal(Vector3.zero, turret.localPosition);

		GameObject explosion = Object.Instantiate(Resources.Load<GameObject>("Prefabs/Effects/" + Str.VehicleExplosion));
		ParticleSystem particle = explosion.GetComponent<ParticleSystem>();
		new GameObject("IconManager").AddComponent<IconManager>()._explosion = explosion;
		Input.SetKeys("a");
		Host.Step();
		Assert.False(particle.isStopped);
		// Held down, the key plays it only on its first frame.
		particle.Stop();
		Host.Step();
		Assert.True(particle.isStopped);
	}

	[Fact]
	public void MultiKeyDictionaryAddsOnIndexOnly()
	{
		var dict = new MultiKeyDictionary<string, int, string>();
		Assert.False(dict.ContainsKey("a", 1));
		Assert.Empty(dict);
		// Reading an unknown first key adds an empty inner dictionary; ContainsKey adds nothing.
		dict["a"][1] = "x";
		Assert.True(dict.ContainsKey("a", 1));
		Assert.False(dict.ContainsKey("a", 2));
		Assert.Empty(dict["b"]);
		// Count counts first keys: "a" and "b", the latter added just by reading dict["b"].
		Assert.Equal(2, dict.Count);
	}
}
