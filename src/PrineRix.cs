/*
 * Bridges game code to the Android activity through one shared object. Every call except the empty
 * StartPay gets the current UnityPlayer activity and calls its Java Operator method with a module
 * name, an action name, a JSON argument string and an empty string. The four device getters return
 * the Java string. The analytics methods build a WyrmTale JSON object, mostly of strings, and
 * ignore the Java result. GetMusicControl turns the Java answer into a MusicManager setting.
 */
using UnityEngine;
using System.Collections.Generic;
using WyrmTale;
using System;

public class PrineRix
{
	/// <summary>
	/// When true, every method except GetMusicControl returns before touching Android, and the
	/// getters return their fixed placeholder strings; it starts false and nothing in the class
	/// changes it.
	/// </summary>
	bool test = false;
	/// <summary>
	/// The single shared object, created lazily by Intance; the private constructor leaves no other
	/// way to make one.
	/// </summary>
	static PrineRix instance;

	private PrineRix ()
	{
	}

	/// <summary>
	/// Returns the same object on every call and builds it only while instance is still null.
	/// </summary>
	public static PrineRix Intance ()
	{
		if (instance == null) {
			instance = new PrineRix ();
		}
		return instance;
	}
	
	/// <summary>
	/// Returns the placeholder only when test is set; otherwise the caller gets whatever Operator
	/// returns for koosysmodule GetImei.
	/// </summary>
	public string GetIMEI ()
	{
		string imei = "pc_test";
        if (test)
        {
            return imei;
        }
		// Each call builds fresh Java proxies for the UnityPlayer class and its currentActivity
		// field and disposes both afterwards, so no Java reference outlives the call.
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
		// The getters leave the third and fourth Operator arguments empty, because the action
		// needs no JSON input.
		imei = jo.Call<string> ("Operator","koosysmodule","GetImei","","");
		jc.Dispose();
		jo.Dispose();
		return imei;
	}
	
	/// <summary>
	/// Same pattern as GetIMEI with the GetImsi action; this placeholder is spelled with a hyphen,
	/// unlike the others.
	/// </summary>
	public string GetIMSI ()
	{
		string imsi = "pc-test";
        if (test)
        {
            return imsi;
        }
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
		imsi = jo.Call<string>("Operator","koosysmodule","GetImsi","","");
		jc.Dispose();
		jo.Dispose();
		return imsi;
	}
	
	/// <summary>
	/// Same pattern with the GetVersion action, returning the fixed version string only when test
	/// is set.
	/// </summary>
	public string GetVersion()
	{
		string version = "V1.0.0";
        if (test)
        {
            return version;
        }
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
		version = jo.Call<string> ("Operator","koosysmodule","GetVersion","","");
		jc.Dispose();
		jo.Dispose();
		return version;
	}
	
	/// <summary>
	/// Same pattern with the GetDevice action.
	/// </summary>
	public string GetDevice()
	{
		string device = "pc_test";
        if (test)
        {
            return device;
        }
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
		device = jo.Call<string> ("Operator","koosysmodule","GetDevice","","");
		jc.Dispose();
		jo.Dispose();
		return device;
	}

    /// <summary>
    /// Sends a charge request to the kootga module. The six arguments become JSON fields of the
    /// same names, and the two amounts go through double.ToString with the invariant culture, so
    /// every value sent is a string.
    /// </summary>
    public void OnChargeRequest(string orderId,string iapId,double currencyAmount,string currencyType,double virtualCurrencyAmount,string paymentType)
    {
        JSON json = new JSON();
        json["orderId"] = orderId;
        json["iapId"] = iapId;
        json["currencyAmount"] = currencyAmount.ToString(System.Globalization.CultureInfo.InvariantCulture);
        json["currencyType"] = currencyType;
        json["virtualCurrencyAmount"] = virtualCurrencyAmount.ToString(System.Globalization.CultureInfo.InvariantCulture);
        json["paymentType"] = paymentType;
        // The JSON is built and serialized before the test check in every analytics method, so
        // serialization still runs when nothing is sent.
        string args = json.serialized;
        if (test)
        {
            return;
        }
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        // The string returned by Operator is discarded; no analytics method reports back to its
        // caller.
        jo.Call<string>("Operator", "kootga", "onchargerequest", args, "");
        jc.Dispose();
        jo.Dispose();
    }

    /// <summary>
    /// Sends only the orderId to onchargesuccess; amounts and payment type travel only through
    /// OnChargeRequest.
    /// </summary>
    public void OnChargeSuccess(string orderId)
    {
        JSON json = new JSON();
        json["orderId"] = orderId;
        string args = json.serialized;
        if (test)
        {
            return;
        }
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call<string>("Operator", "kootga", "onchargesuccess", args, "");
        jc.Dispose();
        jo.Dispose();
    }

    /// <summary>
    /// Reports gold given to the player together with a reason; the int amount is converted to a
    /// string like every other number here.
    /// </summary>
    public void OnReward(int virtualCurrencyAmount, string reason)
    {
        JSON json = new JSON();
        json["virtualCurrencyAmount"] = virtualCurrencyAmount.ToString();
        json["reason"] = reason;
        string args = json.serialized;
        if (test)
        {
            return;
        }
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call<string>("Operator", "kootga", "onreward", args, "");
        jc.Dispose();
        jo.Dispose();
    }

    /// <summary>
    /// StoreManager.LogEventPay calls this with an upgrade tag, a count of 1 and the int price
    /// widened to double; a price of 300 is sent as "300".
    /// </summary>
    public void OnPurchase(string item, int itemNumber, double priceInVirtualCurrency)
    {
        JSON json = new JSON();
        json["item"] = item;
        json["itemNumber"] = itemNumber.ToString();
        json["priceInVirtualCurrency"] = priceInVirtualCurrency.ToString();
        string args = json.serialized;
        if (test)
        {
            return;
        }
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call<string>("Operator", "kootga", "onpurchase", args, "");
        jc.Dispose();
        jo.Dispose();
    }

    /// <summary>
    /// Reports itemNumber units of item used, through the onuse action.
    /// </summary>
    public void OnUse(string item, int itemNumber)
    {
        JSON json = new JSON();
        json["item"] = item;
        json["itemNumber"] = itemNumber.ToString();
        string args = json.serialized;
        if (test)
        {
            return;
        }
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call<string>("Operator", "kootga", "onuse", args, "");
        jc.Dispose();
        jo.Dispose();
    }

    /// <summary>
    /// OnBegin, OnCompleted and OnFailed report a mission's progress by id; only OnFailed adds a
    /// cause field.
    /// </summary>
    public void OnBegin(string missionId)
    {
        JSON json = new JSON();
        json["missionId"] = missionId;
        string args = json.serialized;
        if (test)
        {
            return;
        }
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call<string>("Operator", "kootga", "onbegin", args, "");
        jc.Dispose();
        jo.Dispose();
    }

    public void OnCompleted(string missionId)
    {
        JSON json = new JSON();
        json["missionId"] = missionId;
        string args = json.serialized;
        if (test)
        {
            return;
        }
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call<string>("Operator", "kootga", "oncompleted", args, "");
        jc.Dispose();
        jo.Dispose();
    }

    public void OnFailed(string missionId, string cause)
    {
        JSON json = new JSON();
        json["missionId"] = missionId;
        json["cause"] = cause;
        string args = json.serialized;
        if (test)
        {
            return;
        }
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call<string>("Operator", "kootga", "onfailed", args, "");
        jc.Dispose();
        jo.Dispose();
    }

    /// <summary>
    /// SetLevel and SetAge each send a single number, converted to a string, through setlevel and
    /// setage.
    /// </summary>
    public void SetLevel(int level)
    {
        JSON json = new JSON();
        json["level"] = level.ToString();
        string args = json.serialized;
        if (test)
        {
            return;
        }
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call<string>("Operator", "kootga", "setlevel", args, "");
        jc.Dispose();
        jo.Dispose();
    }

    public void SetAge(int age)
    {
        JSON json = new JSON();
        json["age"] = age.ToString();
        string args = json.serialized;
        if (test)
        {
            return;
        }
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call<string>("Operator", "kootga", "setage", args, "");
        jc.Dispose();
        jo.Dispose();
    }

    /// <summary>
    /// Flattens param into a list of {key, value} JSON objects under Map, in the dictionary's
    /// enumeration order. Unlike the other methods, the values keep their original objects, so
    /// their JSON form depends on how WyrmTale serializes each type.
    /// </summary>
    public void OnEvent(string eventId, Dictionary<string, object> param)
    {
        JSON json = new JSON();
        List<JSON> Map = new List<JSON>();
        foreach (string key in param.Keys)
        {
            JSON mapJson = new JSON();
            mapJson["key"] = key;
            mapJson["value"] = param[key];
            Map.Add(mapJson);
        }
        json["eventId"] = eventId;
        json["Map"] = Map;
        string args = json.serialized;
        if (test)
        {
            return;
        }
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call<string>("Operator", "kootga", "onevent", args, "");
        jc.Dispose();
        jo.Dispose();
    }

    public void StartPay(string PayPoint)
    {
        
    }

    /// <summary>
    /// Sends a koodata event with three free-form fields; StoreManager.LogEventPay fills them with
    /// "gold", an upgrade tag and the price text.
    /// </summary>
    public void TordevikDataOnEvent(string v1, string v2, string v3)
    {
        JSON json = new JSON();
        json["cName"] = v1;
        json["cParams"] = v2;
        json["cParams2"] = v3;
        string args = json.serialized;
        // This method and TordevikDataOnPay log the serialized JSON before the test check, so the
        // log appears even when nothing is sent.
        Debug.Log("args:" + args);
        if (test)
        {
            return;
        }
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call<string>("Operator", "koodata", "onevent", args, "");
        jc.Dispose();
        jo.Dispose();
    }
    /// <summary>
    /// Passes five caller-supplied strings unchanged to the koodata onpay action, with no
    /// conversion or checking.
    /// </summary>
    public void TordevikDataOnPay(string pointid, string price, string result, string payuser, string paymethod)
    {
        JSON json = new JSON();
        json["pointid"] = pointid;
        json["price"] = price;
        json["result"] = result;
        json["payuser"] = payuser;
        json["paymethod"] = paymethod;
        string args = json.serialized;
        Debug.Log("args:" + args);
        if (test)
        {
            return;
        }
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call<string>("Operator", "koodata", "onpay", args, "");
        jc.Dispose();
        jo.Dispose();
    }

    /// <summary>
    /// Asks koosysmodule for getmusiccontrol and applies the answer to MusicManager.Instance before
    /// returning it. This method has no test branch, so it always calls into Android.
    /// </summary>
    public bool GetMusicControl()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        string iscontrol = jo.Call<string>("Operator", "koosysmodule", "getmusiccontrol", "", "");
        jc.Dispose();
        jo.Dispose();
        // Only the exact string "0" turns music off; "1" and any other answer, such as an empty
        // string, turn it on.
        if (iscontrol.Equals("1"))
        {
            Debug.Log("-------------------------true1");
            MusicManager.Instance.SetMusicEnable(true);
            return true;
        }
        else if ((iscontrol.Equals("0")))
        {
            Debug.Log("-------------------------false0");
            MusicManager.Instance.SetMusicEnable(false);
            return false;
        }
        else
        {
            Debug.Log("-------------------------true2");
            MusicManager.Instance.SetMusicEnable(true);
            return true;
        }
    }
}
