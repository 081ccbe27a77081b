// Stand-in for the TalkingData game analytics SDK (TalkingDataGA, TDGAAccount, TDGAVirtualCurrency, TDGAItem,
// TDGAMission): each call is recorded in TalkingDataGA.Calls and logged; nothing is sent anywhere.
using System.Collections.Generic;
using UnityEngine;

public static class TalkingDataGA
{
    public static readonly List<string> Calls = new List<string>();

    internal static void Record(string call)
    {
        Calls.Add(call);
        Debug.Log("TalkingData: " + call);
    }

    public static void OnStart(string appId, string channelId) { Record("OnStart " + appId + " " + channelId); }

    public static void OnEvent(string actionId, Dictionary<string, object> parameters)
    {
        string text = "OnEvent " + actionId;
        if (parameters != null)
            foreach (KeyValuePair<string, object> p in parameters) text += " " + p.Key + "=" + p.Value;
        Record(text);
    }

    public static void OnEnd() { Record("OnEnd"); }
}

public class TDGAAccount
{
    string accountId;

    public static TDGAAccount SetAccount(string accountId)
    {
        TalkingDataGA.Record("SetAccount " + accountId);
        return new TDGAAccount { accountId = accountId };
    }

    public void SetLevel(int level) { TalkingDataGA.Record("SetLevel " + accountId + " " + level); }
}

public static class TDGAVirtualCurrency
{
    public static void OnChargeRequest(string orderId, string iapId, double currencyAmount, string currencyType, double virtualCurrencyAmount, string paymentType)
    {
        TalkingDataGA.Record("OnChargeRequest " + orderId + " " + iapId + " " + currencyAmount + " " + currencyType + " " + virtualCurrencyAmount + " " + paymentType);
    }

    public static void OnChargeSuccess(string orderId) { TalkingDataGA.Record("OnChargeSuccess " + orderId); }

    public static void OnReward(double virtualCurrencyAmount, string reason) { TalkingDataGA.Record("OnReward " + virtualCurrencyAmount + " " + reason); }
}

public static class TDGAItem
{
    public static void OnPurchase(string item, int itemNumber, double priceInVirtualCurrency)
    {
        TalkingDataGA.Record("OnPurchase " + item + " " + itemNumber + " " + priceInVirtualCurrency);
    }

    public static void OnUse(string item, int itemNumber) { TalkingDataGA.Record("OnUse " + item + " " + itemNumber); }
}

public static class TDGAMission
{
    public static void OnBegin(string missionId) { TalkingDataGA.Record("OnBegin " + missionId); }

    public static void OnCompleted(string missionId) { TalkingDataGA.Record("OnCompleted " + missionId); }

    public static void OnFailed(string missionId, string cause) { TalkingDataGA.Record("OnFailed " + missionId + " " + cause); }
}
