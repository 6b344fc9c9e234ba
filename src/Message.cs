/// <summary>
/// Message names shared as strings by senders and observers of notifications; each value equals its
/// field name.
/// </summary>
public class Message {
	public static string AdsManager_Ads_RequestFinished = "AdsManager_Ads_RequestFinished";
	public static string AdsManager_Ads_WatchFinished = "AdsManager_Ads_WatchFinished";
	public static string Purchaser_Initialized = "Purchaser_Initialized";
	public static string Purchaser_Purchase_Completed = "Purchaser_Purchase_Completed";
}
