// Stand-ins for small plug-ins: Photon's Hashtable, Boo.Lang.ICallable, UnityScript.Lang.Array, ShareSDK's
// namespace, the Android bridge (AndroidJavaClass/Object: calls do nothing) and TalkingData analytics (no-ops).
using System;
using System.Collections;

namespace ExitGames.Client.Photon
{
	public class Hashtable : System.Collections.Hashtable { }
}

namespace Boo.Lang
{
	public interface ICallable { object Call(object[] args); }
}

namespace UnityScript.Lang
{
	public class Array : ArrayList
	{
		public Array() { }
		public System.Array ToBuiltin(Type type) { return ToArray(type); }
	}
}

namespace cn.sharesdk.unity3d
{
	public class ShareSDK : UnityEngine.MonoBehaviour { }
}

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string class_name, params object[] args) { }
		public void Call(string method, params object[] args) { }
		public T Call<T>(string method, params object[] args) { return default(T); }
		public void CallStatic(string method, params object[] args) { }
		public T CallStatic<T>(string method, params object[] args) { return default(T); }
		public T Get<T>(string field) { return default(T); }
		/// <summary>
		/// Unity returns the Java field's value. Here, asking for an AndroidJavaObject gives a new
		/// blank one, so chained calls land on the no-op methods, and any other type gives its
		/// default.
		/// </summary>
		public T GetStatic<T>(string field) { return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject("") : default(T); }
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string class_name) : base(class_name) { }
	}
}

// TalkingData analytics: no-ops
public class TDGAAccount
{
	public static TDGAAccount SetAccount(string account_id) { return new TDGAAccount(); }
	public void SetAccountName(string name) { }
	public void SetLevel(int level) { }
}

public static class TDGAMission
{
	public static void OnBegin(string mission_id) { }
	public static void OnCompleted(string mission_id) { }
	public static void OnFailed(string mission_id, string cause) { }
}

public static class TDGAVirtualCurrency
{
	public static void OnChargeRequest(string order_id, string iap_id, double amount, string currency, double virtual_amount, string payment_type) { }
	public static void OnChargeSuccess(string order_id) { }
}

public static class TalkingDataGA
{
	public static void OnStart(string app_id, string channel_id) { }
	public static void OnEnd() { }
}
