/*
 * Drives the stage editor's UI: a paged list of unit buttons for one nation, the current
 * selection, and Save/Load fields read from the scene by hierarchy path. MakeCardList fills
 * _uidList with UIDs that pass Check and whose names start with the nation prefix. ShowCurrentPage
 * maps the current page onto the seven TestUnit slots. AddUnit calls from the camera are
 * bounds-checked here before reaching TestLobbyManager, which reports cost totals back through
 * UpdateMoney.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;
using game;

public class TestLobbyUI : SceneSingleton<TestLobbyUI> {

	/// <summary>
	/// Placement bounds on x and z in world units; AddUnit ignores points outside them.
	/// </summary>
	const int 	MIN_Z			= -40;
	const int 	MAX_Z			= 0;
	const int 	MIN_X			= -26;
	const int 	MAX_X			= 26;
	const int 	COUNT_PER_PAGE 	= 7;

	List<UID> 	_uidList 		= new List<UID>();
	int 		_currentPage	= 0;
	int 		_maxPage		= 0;
	UID			_selected		= UID.NONE;

	void Start () {
		MakeCardList( VIEW_CONSTANT.NATION_PREFIXES[0] );
		ShowCurrentPage();

		UpdateMoney(0);
	}

	private void MakeCardList( string nationPrefix ){
		_uidList.Clear();
		foreach (UID uid in System.Enum.GetValues(typeof(UID))) {
			if( !uid.ToString().StartsWith(nationPrefix) )
				continue;

			if( !uid.Check() )
				continue;

			_uidList.Add(uid);
		}
		_uidList.Sort();
		_currentPage = 0;
		// Ceiling of count / 7: 15 units give 2 + 1 = 3 pages, and 14 give exactly 2.
		_maxPage = _uidList.Count/COUNT_PER_PAGE + (_uidList.Count%COUNT_PER_PAGE>0 ? 1 : 0);
	}

	private void ShowCurrentPage() {
		int index = _currentPage*COUNT_PER_PAGE;
		// Slots past the end of the list are hidden; with 15 units, page 2 shows slot 0 and hides
		// slots 1 to 6.
		for (int i = 0; i < COUNT_PER_PAGE; i++) {
			if( index >= _uidList.Count ){
				Show(i, false);
				continue;
			}

			Show(i, true);
			SetUnitButton(i, _uidList[index]);

			index++;
		}
	}

	public void NextPage(){
		_currentPage++;
		if(_currentPage >= _maxPage){
			_currentPage = 0;
		}
		ShowCurrentPage();
	}

	public void PrevPage(){
		_currentPage--;
		if(_currentPage < 0){
			// Wraps from the first page to the last, e.g. -1 + 3 = 2.
			_currentPage = _currentPage + _maxPage;
		}
		ShowCurrentPage();
	}

	public void Select(int no) {
		// no is the slot index on the visible page, so slot 3 on page 1 selects _uidList[10].
		_selected = _uidList[_currentPage*COUNT_PER_PAGE+no];
	}

	public void ClearAll() {
		SceneSingleton<TestLobbyManager>.Instance.ClearAll();
	}

	public void UpdateMoney(int used )
	{
		// The format adds group separators, e.g. 12345 becomes 12,345 where the separator is a
		// comma.
		GameObject.Find("UICanvas/Bottom/BgCenter/SalaryCap").GetComponent<Text>().text = used.ToString("#,##0");
	}

	public void Save()
	{
		string noString = GameObject.Find("UICanvas/TopCanvas/Stage/Text").GetComponent<Text>().text;
		string nation = GameObject.Find("UICanvas/TopCanvas/Dropdown/Label").GetComponent<Text>().text;
		string salary = GameObject.Find("UICanvas/TopCanvas/Salary/Text").GetComponent<Text>().text;

		TestLobbyManager.Instance.Save(System.Convert.ToInt32(noString), nation, System.Convert.ToInt32(salary));
	}

	public void Load()
	{
		// Placed units are cleared first, so an empty stage field only clears the board.
		ClearAll();

		string noString = GameObject.Find("UICanvas/TopCanvas/Stage/Text").GetComponent<Text>().text;
		if(noString.Length == 0)
			return;

		int nation, salary;
		TestLobbyManager.Instance.LoadNationSalary(noString, out nation, out salary);

		var dropDown = GameObject.Find("UICanvas/TopCanvas/Dropdown").GetComponent<Dropdown>();
		// Selects the dropdown option whose text equals the saved nation's enum name, then sets
		// the label text as well.
		for( int i = 0; i < dropDown.options.Count; ++i ){
			var op = dropDown.options[i];
			if( ( (NATION)nation).ToString() == op.text ){
				dropDown.value = i;
				break;
			}
		}
		GameObject.Find("UICanvas/TopCanvas/Dropdown/Label").GetComponent<Text>().text = ((NATION)nation).ToString();
		GameObject.Find("UICanvas/TopCanvas/Salary").GetComponent<InputField>().text = System.Convert.ToString(salary);

		TestLobbyManager.Instance.LoadUnit(noString);
	}

	public UID Selected {
		get { return _selected; }
	}

	private void SetUnitButton(int no, UID uid ) {
		transform.Find("TopCanvas/TestUnit" + no + "/Button").gameObject.GetComponent<TestUnitButton>().Set(uid);
	}

	private void Show(int no, bool active) {
		transform.Find("TopCanvas/TestUnit" + no).gameObject.SetActive(active);
	}

	public void AddUnit(Vector3 pos) {
		if (_selected == UID.NONE) {
			return;
		}

		if( pos.x < MIN_X || pos.x > MAX_X || pos.z < MIN_Z || pos.z > MAX_Z ) {
			return;
		}
		TestLobbyManager.Instance.AddUnit(_selected, pos);
	}

	public void DebugRightString(string msg){
		transform.Find("RightCanvas/Text").gameObject.GetComponent<Text>().text = msg;
	}

	public void Dropdown_IndexChanged(int index){
		MakeCardList( VIEW_CONSTANT.NATION_PREFIXES[index] );
		_currentPage = 0;
		ShowCurrentPage();

		// Changing nation also removes every placed unit.
		TestLobbyManager.Instance.ClearAll();
	}
}
