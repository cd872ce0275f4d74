// Stand-in for the Tapjoy SDK for Unity: TapjoyUnity.Tapjoy, the front of the SDK. There is no Tapjoy service here:
// Connect answers at the next frame through OnConnectFailure and the SDK stays unconnected, so no placement gets
// content, no video plays and there is no currency to read or spend.
using UnityEngine;

namespace TapjoyUnity
{
	public sealed class Tapjoy
	{
		public delegate void OnConnectSuccessHandler();

		public delegate void OnConnectFailureHandler();

		public delegate void OnVideoStartHandler();

		public delegate void OnVideoErrorHandler(string status);

		public delegate void OnVideoCompleteHandler();

		public delegate void OnGetCurrencyBalanceResponseHandler(string currencyName, int balance);

		public static event OnConnectSuccessHandler OnConnectSuccess;

		public static event OnConnectFailureHandler OnConnectFailure;

		public static event OnVideoStartHandler OnVideoStart;

		public static event OnVideoErrorHandler OnVideoError;

		public static event OnVideoCompleteHandler OnVideoComplete;

		public static event OnGetCurrencyBalanceResponseHandler OnGetCurrencyBalanceResponse;

		public static bool IsConnected { get { return false; } }

		public static void Connect(string sdkKey)
		{
			PlayerLoop.Later(() => { if (OnConnectFailure != null) OnConnectFailure(); });
		}

		public static void SetUserID(string userId) { }

		public static void GetCurrencyBalance() { }

		public static void SpendCurrency(int amount) { }
	}
}
