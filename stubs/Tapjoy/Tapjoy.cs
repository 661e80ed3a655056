// Stand-in for the Tapjoy SDK (TapjoyUnity): it connects and keeps a currency balance; no ad server can be reached, so content requests fail.
using System;
using System.Collections;
using UnityEngine;

// Some events are raised only on answers that cannot come here (no network).
#pragma warning disable 67

namespace TapjoyUnity
{
	public static class Tapjoy
	{
		public static event Action OnConnectSuccess;
		public static event Action OnConnectFailure;
		public static event Action<string, int> OnGetCurrencyBalanceResponse;
		public static event Action<string> OnGetCurrencyBalanceResponseFailure;
		public static event Action<string, int> OnEarnedCurrency;

		public const string CurrencyName = "Gems";
		// The virtual currency balance: earnings raise it, SpendCurrency lowers it.
		public static int balance;

		public static void Connect(string sdkKey)
		{
			TapjoyRunner.Later(() => {
				Debug.Log("Tapjoy: connected");
				if (OnConnectSuccess != null)
					OnConnectSuccess();
			});
		}

		public static void GetCurrencyBalance()
		{
			TapjoyRunner.Later(() => {
				if (OnGetCurrencyBalanceResponse != null)
					OnGetCurrencyBalanceResponse(CurrencyName, balance);
			});
		}

		public static void SpendCurrency(int amount)
		{
			balance -= amount;
		}

		// For tests only: the player earned currency (an offer done); reported on a later frame.
		public static void EarnCurrencyForTest(int amount)
		{
			balance += amount;
			TapjoyRunner.Later(() => {
				if (OnEarnedCurrency != null)
					OnEarnedCurrency(CurrencyName, amount);
			});
		}
	}

	public class TJPlacement
	{
		public static event Action<TJPlacement> OnRequestSuccess;
		public static event Action<TJPlacement, string> OnRequestFailure;
		public static event Action<TJPlacement> OnContentShow;
		public static event Action<TJPlacement> OnContentDismiss;
		public static event Action<TJPlacement, string> OnVideoError;
		public static event Action<TJPlacement> OnVideoComplete;

		string name;

		public static TJPlacement CreatePlacement(string name)
		{
			TJPlacement p = new TJPlacement();
			p.name = name;
			return p;
		}

		public string GetName()
		{
			return name;
		}

		public void RequestContent()
		{
			TapjoyRunner.Later(() => {
				Debug.Log("Tapjoy: no content for " + name + ": no network");
				if (OnRequestFailure != null)
					OnRequestFailure(this, "no network");
			});
		}

		public bool IsContentAvailable()
		{
			return false;
		}

		public bool IsContentReady()
		{
			return false;
		}

		public void ShowContent()
		{
			Debug.Log("Tapjoy: no content to show for " + name);
		}
	}

	// Delivers the SDK's answers on a later frame, as the real SDK answers through engine messages.
	class TapjoyRunner : MonoBehaviour
	{
		static TapjoyRunner instance;

		public static void Later(Action answer)
		{
			if (instance == null) {
				GameObject go = new GameObject("TapjoyRunner");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<TapjoyRunner>();
			}
			instance.StartCoroutine(NextFrame(answer));
		}

		static IEnumerator NextFrame(Action answer)
		{
			yield return null;
			answer();
		}
	}
}
