/*
 * Wraps the TalkingData game analytics SDK behind a lazily created singleton that persists across
 * scenes. GetInstance builds a GameObject carrying this component on its first call. Unity then
 * runs Start, which starts the SDK with a channel label chosen from the app's package identifier
 * and registers an account keyed by the device identifier. The other public methods pass charge,
 * reward, item, mission, level and custom events straight to the SDK, and OnDestroy ends the
 * session. SetLevel needs Start to have run first, since account is only assigned there.
 */
using UnityEngine;
using System.Collections.Generic;

public class TDGManager : MonoBehaviour {
    private TDGAAccount account;
    static TDGManager instance = null;
    public static TDGManager GetInstance() {
        if (instance == null) {
            var obj = new GameObject();
            obj.name = "TDGManager";
            // Start does not run inside this call; Unity runs it later, before the object's first
            // Update, so the SDK is not started when GetInstance returns.
            instance = obj.AddComponent(typeof(TDGManager)) as TDGManager;
        }
        return instance;
    }
    void Start() {
        // Keeps the object, and so the SDK session, alive across scene loads; otherwise the first
        // scene change would destroy it and OnDestroy would end the session.
        DontDestroyOnLoad(gameObject);
        Debug.Log("start...!!!!!!!!!!");
        string pack = Application.identifier;
        print(pack);
        // Any identifier not listed here, such as an editor run or a new build, falls through to
        // the default channel label.
        switch (pack) {
            case "com.brameren.gatgo.nearme.gamecenter":
                TalkingDataGA.OnStart("YOUR_TALKINGDATA_APP_ID", "OPPO");
                break;
            case "com.brameren.gatgo.vivo":
                TalkingDataGA.OnStart("YOUR_TALKINGDATA_APP_ID", "VIVO");
                break;
            case "com.brameren.gatgo.huawei":
                TalkingDataGA.OnStart("YOUR_TALKINGDATA_APP_ID", "华为");
                break;
            case "com.tencent.tmgp.gatgo":
                TalkingDataGA.OnStart("YOUR_TALKINGDATA_APP_ID", "应用宝");
                break;
            case "com.brameren.gatgo.mi":
                TalkingDataGA.OnStart("YOUR_TALKINGDATA_APP_ID", "小米");
                break;
            case "com.brameren.gatgo.ttandroid":
                TalkingDataGA.OnStart("YOUR_TALKINGDATA_APP_ID", "taptap");
                break;
            case "com.brameren.gatgo.m4399":
                TalkingDataGA.OnStart("YOUR_TALKINGDATA_APP_ID", "4399");
                break;
            default:
                TalkingDataGA.OnStart("YOUR_TALKINGDATA_APP_ID", "国内安卓");
                break;
        }
        account = TDGAAccount.SetAccount("User_" + SystemInfo.deviceUniqueIdentifier);
    }
    public void OnChargeRequest(string orderId, string iapId, double currencyAmount, string currencyType, double virtualCurrencyAmount, string paymentType) {
        TDGAVirtualCurrency.OnChargeRequest(orderId, iapId, currencyAmount, currencyType, virtualCurrencyAmount, paymentType);
    }
    //订单支付成功
    public void OnChargeSuccess(string orderId) {
        TDGAVirtualCurrency.OnChargeSuccess(orderId);
    }
    //玩家获得虚拟币
    public void OnReward(double virtualCurrencyAmount, string reason) {
        TDGAVirtualCurrency.OnReward(virtualCurrencyAmount, reason);
    }
    //购买道具
    public void OnPurchase(string item, int itemNumber, double priceInVirtualCurrency) {
        TDGAItem.OnPurchase(item, itemNumber, priceInVirtualCurrency);
    }
    public void OnUse(string item, int itemNumber) {
        TDGAItem.OnUse(item, itemNumber);
    }
    public void OnBegin(string _name) {
        TDGAMission.OnBegin(_name);
    }
    public void OnCompleted(string _name) {
        TDGAMission.OnCompleted(_name);
    }
    public void OnFailed(string _name, string reas) {
        TDGAMission.OnFailed(_name, reas);
    }
    public void SetLevel(int level) {
        account.SetLevel(level);
    }
    /// <summary>
    /// Each event carries one property, IntValue, always set to 1, so repeated calls for the same
    /// name count occurrences.
    /// </summary>
    public void AddEvent(string _name) {
        var pro = new Dictionary<string, object>();
        pro.Add("IntValue", 1);
        TalkingDataGA.OnEvent(_name, pro);
    }
    void OnDestroy() {
        TalkingDataGA.OnEnd();
        Debug.Log("onDestroy");
    }
}
