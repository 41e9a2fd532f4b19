// Stand-in for the TalkingData Game Analytics SDK: its server can't be had here, so each event is written to the log.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public enum AccountType { ANONYMOUS }

public static class TalkingDataGA
{
	public static void OnStart(string appID, string channelId) { Debug.Log("TalkingData start: " + appID + " " + channelId); }
	public static void OnEnd() { Debug.Log("TalkingData end"); }
	/// <summary>
	/// Gives this computer's name, where the SDK gives its own device ID.
	/// </summary>
	public static string GetDeviceId() { return System.Environment.MachineName; }
	public static void OnEvent(string actionId, Dictionary<string, object> parameters)
	{
		string data = parameters == null ? "" : " " + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value));
		Debug.Log("TalkingData event: " + actionId + data);
	}
}

public class TDGAAccount
{
	private string accountId;
	public static TDGAAccount SetAccount(string accountId)
	{
		Debug.Log("TalkingData account: " + accountId);
		return new TDGAAccount { accountId = accountId };
	}
	public void SetAccountType(AccountType type) { Debug.Log("TalkingData account type: " + accountId + " " + type); }
	public void SetLevel(int level) { Debug.Log("TalkingData account level: " + accountId + " " + level); }
}

public static class TDGAMission
{
	public static void OnBegin(string missionId) { Debug.Log("TalkingData mission begin: " + missionId); }
	public static void OnCompleted(string missionId) { Debug.Log("TalkingData mission completed: " + missionId); }
	public static void OnFailed(string missionId, string cause) { Debug.Log("TalkingData mission failed: " + missionId + " " + cause); }
}

public static class TDGAVirtualCurrency
{
	public static void OnReward(double amount, string reason) { Debug.Log("TalkingData reward: " + amount + " " + reason); }
	public static void OnChargeRequest(string orderId, string iapId, double amount, string currency, double virtualAmount, string paymentType)
	{
		Debug.Log("TalkingData charge request: " + iapId + " " + amount + " " + currency + " " + virtualAmount);
	}
	public static void OnChargeSuccess(string orderId) { Debug.Log("TalkingData charge success"); }
}

public static class TDGAItem
{
	public static void OnPurchase(string item, int number, double price) { Debug.Log("TalkingData item purchase: " + item + " x" + number + " " + price); }
}
