/*
 * Implements every service interface with empty methods and fixed answers, so code written against
 * these interfaces runs without a backing service. No method invokes its onResult callback, so a
 * caller that waits for one gets no answer. Each state query reports true, and UserName returns a
 * fixed name.
 */
using System;
using System.Collections.Generic;
using Cyvatix.Core;

namespace Cyvatix.WebServices
{
	public class DummyWrapper : IAchievements, IAnalytics, IAuthenticate, IBanners, IConnection, IDatabase, IInitialization, IInterstitials, ILeaderboards, IOfferwall, IPurchase
	{

		#region IAchievements
		public void LockAchievement(string alias, Action<bool> onResult = null) { }

		public void UnlockAchievement(string alias, Action<bool> onResult = null) { }

		public void UpdateAchievementProgress(string alias, float progress, Action<bool> onResult = null) { }

		public void ShowAchievements(Action<bool> onResult = null) { }
		#endregion

		#region IAnalytics
		public void LogEvent(string category, string action, Action<bool> onResult = null) { }

		public void LogEvent(string category, string action, Dictionary<string, string> parameters, Action<bool> onResult = null) { }
		#endregion

		#region IAuthenticate
		/// <summary>
		/// Always true, as are IsConnected, IsInitialized, IsBannerShowed and IsInterstitialLoaded,
		/// so callers that check state first go straight on to calls that do nothing.
		/// </summary>
		public bool IsAuthenticated { get { return true; } }

		public string UserName { get { return "DummyUser"; } }

		/// <summary>
		/// Sign-up and sign-in ignore the credentials and leave IsAuthenticated true regardless.
		/// </summary>
		public void SignUp(string userName, string password, Action<bool> onResult = null) { }

		public void SignIn(string userName, string password, Action<bool> onResult = null) { }

		public void SignOut(Action<bool> onResult = null) { }
		#endregion

		#region IBanners
		public bool IsBannerShowed(string alias) { return true; }

		public void ShowBanner(string alias, Action<bool> onResult = null) { }

		public void HideBanner(string alias, Action<bool> onResult = null) { }
		#endregion

		#region IConnection
		public bool IsConnected { get { return true; } }

		public void Connect(Action<bool> onResult = null) { }

		public void Disconnect(Action<bool> onResult = null) { }
		#endregion

		#region IDatabase
		public void InsertRows(object requestData, Action<bool> onResult = null) { }

		public void UpdateRows(object requestData, Action<bool> onResult = null) { }

		public void DeleteRows(object requestData, Action<bool> onResult = null) { }

		/// <summary>
		/// The callback is never called, so no rows or result object ever reach the caller.
		/// </summary>
		public void SelectRows(object requestData, Action<bool, object> onResult = null) { }
		#endregion

		#region IInitialization
		public bool IsInitialized { get { return true; } }

		/// <summary>
		/// Settings are ignored; IsInitialized is true even before this is called.
		/// </summary>
		public void Initialize(UnityEngine.ScriptableObject settings, Action<bool> onResult = null) { }

		public void Release(Action<bool> onResult = null) { }
		#endregion

		#region IInterstitials
		public bool IsInterstitialLoaded(string alias) { return true; }

		public void LoadInterstitial(string alias, Action<bool> onResult = null) { }

		public void ShowInterstitial(string alias, Action<bool> onResult = null) { }
		#endregion

		#region ILeaderboards
		public void ReportLeaderboardPoints(string alias, uint points, Action<bool> onResult = null) { }

		public void ShowLeaderboard(string alias, Action<bool> onResult = null) { }
		#endregion

		#region IOfferwall
		public void ShowOfferwall(Action<bool> onResult = null) { }
		#endregion

		#region IPurchase
		/// <summary>
		/// Neither product query calls back, so no product set is ever returned.
		/// </summary>
		public void RequestProducts(Action<bool, HashSet<string>> onResult = null) { }

		public void PurchaseProduct(string alias, Action<bool> onResult = null) { }

		public void ConsumeProduct(string alias, Action<bool> onResult = null) { }

		public void RestorePurchases(Action<bool, HashSet<string>> onResult = null) { }
		#endregion

		#region Instance
		/// <summary>
		/// Shared instance from Singleton; the class holds no state, so any instance behaves the
		/// same.
		/// </summary>
		public static DummyWrapper Instance { get { return Singleton<DummyWrapper>.Instance; } }
		#endregion

	}
}
