/*
 * Drives the stage editor through its scene objects, public methods and simulated touches,
 * checking card pages, unit placement against the salary cap text, and saving to and loading from
 * a stage file. Each test boots the host and loads the TestLobby scene afresh through Editor.
 * Results are read back by scene path, and touches take effect only on the following Host.Step.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using game;
using Xunit;

public class StageEditorTests
{
	static TestLobbyUI Editor()
	{
		Host.Boot();
		Host.Load("TestLobby");
		return TestLobbyUI.Instance;
	}

	static bool Shown(int card)
	{
		return GameObject.Find("UICanvas/TopCanvas").transform.Find("TestUnit" + card).gameObject.activeSelf;
	}

	static string Cap()
	{
		return LobbyTests.Get<Text>("UICanvas/Bottom/BgCenter/SalaryCap").text;
	}

	/// <summary>
	/// Every fake touch reports Moved, so a tap or drag starts and ends only as a finger appears in
	/// or leaves the list given to Input.SetTouches between steps.
	/// </summary>
	static Touch Finger(int id, float x, float y)
	{
		Touch t = new Touch();
		t.fingerId = id;
		t.position = new Vector2(x, y);
		t.phase = TouchPhase.Moved;
		return t;
	}

	[Fact]
	public void DropdownFillsSevenCardPagesThatWrap()
	{
		TestLobbyUI ui = Editor();
		Assert.True(Shown(2));
		Assert.False(Shown(3));
		LobbyTests.Get<Dropdown>("UICanvas/TopCanvas/Dropdown").value = 1;
		Assert.Equal("GER", LobbyTests.Get<Text>("UICanvas/TopCanvas/Dropdown/Label").text);
		Assert.True(Shown(3));
		Assert.False(Shown(4));
		// The net step is one page back from the first, which wraps round; slot 1 must then hold
		// G_Pak40 at price 200.
		ui.NextPage();
		ui.PrevPage();
		ui.PrevPage();
		LobbyTests.Get<Button>("UICanvas/TopCanvas/TestUnit1/Button").onClick.Invoke();
		Assert.Equal(UID.G_Pak40, ui.Selected);
		Assert.Equal("200", LobbyTests.Get<Text>("UICanvas/TopCanvas/TestUnit1/Image/Price").text);
	}

	[Fact]
	public void TapSnapsTogglesAndSaveLoadRoundTrip()
	{
		TestLobbyUI ui = Editor();
		LobbyTests.Get<Dropdown>("UICanvas/TopCanvas/Dropdown").value = 1;
		ui.Select(1);
		ui.AddUnit(new Vector3(2.7f, 0, -3.2f));
		Assert.Equal("200", Cap());
		// This point lands in the first unit's cell, so it removes that unit and refunds 200; x =
		// 30 lies outside and adds nothing.
		ui.AddUnit(new Vector3(2.1f, 0, -3.9f));
		Assert.Equal("0", Cap());
		ui.AddUnit(new Vector3(30, 0, -3));
		Assert.Equal("0", Cap());
		// Re-adding the cell costs 200 again, and the card 0 unit then adds 50.
		ui.AddUnit(new Vector3(2.7f, 0, -3.2f));
		ui.Select(0);
		ui.AddUnit(new Vector3(-5.2f, 0, -10.6f));
		Assert.Equal("250", Cap());

		LobbyTests.Get<Text>("UICanvas/TopCanvas/Stage/Text").text = "99";
		LobbyTests.Get<Text>("UICanvas/TopCanvas/Salary/Text").text = "600";
		string file = "Assets/Resources/Data/Stage/99.bytes";
		try
		{
			ui.Save();
			stage.StageData data = new stage.StageData();
			data.Unpack(new BinaryReader(new MemoryStream(File.ReadAllBytes(file))));
			Assert.Equal((int)NATION.GER, data.nation);
			Assert.Equal(600, data.salary);
			// The expected ints fit half-unit cell centres scaled by 100: 2.7 and -3.2 give 250
			// and -350.
			Assert.Equal(new[] { 250, -350, -550, -1050 }, new[] { data.unitInfos[0].x, data.unitInfos[0].y, data.unitInfos[1].x, data.unitInfos[1].y });

			LobbyTests.Get<Dropdown>("UICanvas/TopCanvas/Dropdown").value = 0;
			Assert.Equal("0", Cap());
			// Changing nation cleared the units, so only Load can bring the nation, salary and cap
			// back.
			ui.Load();
			Assert.Equal(1, LobbyTests.Get<Dropdown>("UICanvas/TopCanvas/Dropdown").value);
			Assert.Equal("600", LobbyTests.Get<InputField>("UICanvas/TopCanvas/Salary").text);
			Assert.Equal("250", Cap());
		}
		finally
		{
			File.Delete(file);
		}

		// An empty stage number only clears the field.
		LobbyTests.Get<Text>("UICanvas/TopCanvas/Stage/Text").text = "";
		ui.Load();
		Assert.Equal("0", Cap());
	}

	[Fact]
	public void CameraTapPlacesDragPansPinchZooms()
	{
		TestLobbyUI ui = Editor();
		ui.Select(0);
		Camera cam = Camera.main;
		// The screen's centre (1280 x 720) looks at (0, -20).
		Input.SetTouches(Finger(0, 640, 360));
		Host.Step();
		Input.SetTouches();
		Host.Step();
		Assert.Equal("150", Cap());

		Input.SetTouches(Finger(0, 640, 360));
		Host.Step();
		Input.SetTouches(Finger(0, 712, 360));
		Host.Step();
		// 72 pixels of drag move the camera 6 units toward negative x; the far-off touch then
		// shows x and z held at -40 and -57.
		Assert.Equal(-6f, cam.transform.position.x, 3);
		Input.SetTouches(Finger(0, 99000, 99000));
		Host.Step();
		Assert.Equal(-40f, cam.transform.position.x, 3);
		Assert.Equal(-57f, cam.transform.position.z, 3);
		Input.SetTouches();
		Host.Step();
		Assert.Equal("150", Cap());

		Input.SetTouches(Finger(0, 400, 500), Finger(1, 500, 500));
		Host.Step();
		Input.SetTouches(Finger(0, 300, 500), Finger(1, 500, 500));
		Host.Step();
		// Doubling the finger distance halves the size to 15; the drop to 20 pixels would give 150
		// by ratio, yet 30 is expected as the bound.
		Assert.Equal(15f, cam.orthographicSize, 3);
		Input.SetTouches(Finger(0, 480, 500), Finger(1, 500, 500));
		Host.Step();
		Assert.Equal(30f, cam.orthographicSize, 3);
		Input.SetTouches();
		Host.Step();
		Assert.Equal("150", Cap());

		// The first finger of a pinch lifts: the other pans on from where it stands, and a new
		// pinch starts from its own finger distance.
		Input.SetTouches(Finger(0, 600, 500), Finger(1, 500, 500));
		Host.Step();
		Input.SetTouches(Finger(0, 700, 500), Finger(1, 500, 500));
		Host.Step();
		Input.SetTouches(Finger(1, 500, 500));
		Host.Step();
		Assert.Equal(-40f, cam.transform.position.x, 3);
		Input.SetTouches(Finger(1, 500, 500), Finger(2, 600, 500));
		Host.Step();
		Input.SetTouches(Finger(1, 500, 500), Finger(2, 700, 500));
		Host.Step();
		// From 15, this pinch's 100 to 200 pixel spread halves the size again.
		Assert.Equal(7.5f, cam.orthographicSize, 3);
		Input.SetTouches();
		Host.Step();
		Assert.Equal("150", Cap());
	}
}
