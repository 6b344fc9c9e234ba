/*
 * Reports gameplay and purchase milestones to Unity Analytics. Each public method packs its
 * arguments into a new dictionary under fixed snake_case keys and passes it to
 * Analytics.CustomEvent under one fixed event name. The methods hold no state and can be called in
 * any order. Nothing here ties a start event to its cancel or end event; that pairing comes only
 * from the order in which callers invoke them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public static class AnalyticsCustomEvent {

	public static void LevelStart(string nation, int current, int last, bool ad, int remainGold) {
		// The key strings, not the parameter names, are what gets recorded. Renaming a key here
		// changes the recorded field while callers still compile unchanged.
		var parameters = new Dictionary<string, object> {
			{"current", current},
			{"last", last},
			{"nation", nation},
			{"ad", ad},
			{"remain_gold", remainGold}
		};
		Analytics.CustomEvent("level_start", parameters);
	}
	
	public static void LevelCancel(string nation, int current, int last, bool ad, int duration) {
		var parameters = new Dictionary<string, object> {
			{"current", current},
			{"last", last},
			{"nation", nation},
			{"ad", ad},
			{"duration", duration}
		};
		Analytics.CustomEvent("level_cancel", parameters);
	}
	
	/// <summary>
	/// Unlike the other level events, this one carries no nation, and the nextButton argument is
	/// stored under the key next.
	/// </summary>
	public static void LevelEnd(int current, int last, bool win, bool ad, string nextButton) {
		var parameters = new Dictionary<string, object> {
			{"current", current},
			{"last", last},
			{"win", win},
			{"next", nextButton},
			{"ad", ad}
		};
		Analytics.CustomEvent("level_end", parameters);
	}

	public static void CustomStart(string leftNation, int leftGold, string rightNation, int rightGold, bool adMovie) {
		var parameters = new Dictionary<string, object> {
			{"left_nation", leftNation},
			{"left_gold", leftGold},
			{"right_nation", rightNation},
			{"right_gold", rightGold},
			{"ad", adMovie}
		};
		Analytics.CustomEvent("custom_start", parameters);
	}
	
	public static void CustomEnd(string leftNation, int leftGold, string rightNation, int rightGold, bool leftWin) {
		var parameters = new Dictionary<string, object> {
			{"left_nation", leftNation},
			{"left_gold", leftGold},
			{"right_nation", rightNation},
			{"right_gold", rightGold},
			{"left_win", leftWin},
		};
		Analytics.CustomEvent("custom_end", parameters);
	}

	/// <summary>
	/// Parameter order differs from CustomStart and CustomEnd because duration comes first, so
	/// callers passing positional arguments must follow this order.
	/// </summary>
	public static void CustomCancel(int duration, string leftNation, int leftGold, string rightNation, int rightGold) {
		var parameters = new Dictionary<string, object>
		{
			{"duration", duration},
			{"left_nation", leftNation},
			{"left_gold", leftGold},
			{"right_nation", rightNation},
			{"right_gold", rightGold}
		};
		Analytics.CustomEvent("custom_cancel", parameters);
	}
	
	public static void ViewStat(int duration) {
	}

	public static void PurchaseEpic(string id, int gem) {
		var parameters = new Dictionary<string, object>
		{
			{"id", id},
			{"gem", gem}
		};
		Analytics.CustomEvent("purchase_epic", parameters);
	}

}
