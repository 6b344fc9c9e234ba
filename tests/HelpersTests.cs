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
		center.AddObserver(late, "M", null, 5);
		center.AddObserver(n => got.Add("early"), "M", null, 1);
		center.AddObserver(n => got.Add("sender:" + n.message), null, sender);

		center.SendNotification("M");
		center.SendNotification("X", sender);
		Assert.Equal(new[] { "early", "late", "sender:X" }, got);

		got.Clear();
		center.RemoveObserver(late);
		center.PostNotification("M", 0.1f);
		Host.Step(2);
		Assert.Empty(got);
		Host.Step(5);
		Assert.Equal(new[] { "early" }, got);

		center.PostNotification("M", 0.1f);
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
		obj.SetActive(false);
		obj.AddComponent<NotificationObserver>().message = "Hello";
		NotificationReceiver receiver = obj.AddComponent<NotificationReceiver>();
		obj.SetActive(true);
		center.SendNotification("Hello");
		center.SendNotification("Other");
		Assert.Equal(new[] { "Hello" }, receiver.got);

		Object.Destroy(obj);
		Host.Step();
		center.SendNotification("Hello");
		Assert.Single(receiver.got);
	}

	[Fact]
	public void LangReadsTheLanguageColumn()
	{
		Assert.False(Lang.Init("Korean", "Key\tEnglish\nA\tB"));
		Assert.True(Lang.Init("English", "Key\tDeutsch\tEnglish\nA\tAa\tAe\nShort\tS"));
		Assert.Equal("Ae", Lang.Get("A"));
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

	[Fact]
	public void MultiKeyDictionaryAddsOnIndexOnly()
	{
		var dict = new MultiKeyDictionary<string, int, string>();
		Assert.False(dict.ContainsKey("a", 1));
		Assert.Empty(dict);
		dict["a"][1] = "x";
		Assert.True(dict.ContainsKey("a", 1));
		Assert.False(dict.ContainsKey("a", 2));
		Assert.Empty(dict["b"]);
		Assert.Equal(2, dict.Count);
	}
}
