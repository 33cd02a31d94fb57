/*
 * Stub social-network service. IsInitialized, IsSupported, IsSNConnected and IsSNLoggedIn all
 * return false, every method is empty and never calls onResult, and the user data properties keep
 * their initial values.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;
using Cyvatix.Core;

namespace Cyvatix.WebServices
{

	[ComVisible(false)]
	public class FacebookWrapper : IInitialization, ISocialNetwork
	{
		#region Static filed

		/// <summary>
		/// Shared instance from Singleton; it holds no state that any method changes.
		/// </summary>
		public static FacebookWrapper Instance { get { return Singleton<FacebookWrapper>.Instance; } }

		#endregion

		#region Private fields

		#region Constants

		private const string INIT_METHOD_KEY = "Initialize";
		private const string LOGIN_METHOD_KEY = "SNLogin";
		private const string REQUEST_NAME_METHOD_KEY = "SNRequestUserName";
		private const string REQUEST_PHOTO_METHOD_KEY = "SNRequestUserPhoto";
		private const string REQUEST_FRIENDS_METHOD_KEY = "SNRequestUserFriendsInfo";
		private const string SEND_POST_METHOD_KEY = "SNSendPost";
		private const string SHARE_LINK_METHOD_KEY = "SNShareLink";

		#endregion

		#region Fields

		/// <summary>
		/// These fields are never assigned in this class, so UserName stays empty and UserPhoto and
		/// UserFriends stay null.
		/// </summary>
		private string m_userName = string.Empty;
		private Texture2D m_userPhoto;
		private List<Dictionary<string, string>> m_friendsDictionary;

		#endregion

		#endregion

		#region Properties

		public string UserName { get { return m_userName; } }
		public Texture2D UserPhoto { get { return m_userPhoto; } }
		public List<Dictionary<string, string>> UserFriends { get { return m_friendsDictionary; } }

		#endregion

		public bool IsInitialized { get { return false; } }

		/// <summary>
		/// Static, unlike the other status properties, so it can be read without the singleton.
		/// </summary>
		public static bool IsSupported { get { return false; } }

		public bool IsSNConnected { get { return false; } }

		public bool IsSNLoggedIn { get { return false; } }

		/// <summary>
		/// Settings are ignored and IsInitialized stays false after this call.
		/// </summary>
		public void Initialize(UnityEngine.ScriptableObject settings, Action<bool> onResult = null) { }

		public void Release(Action<bool> onResult = null) { }

		public void SNLogin(Action<bool> onResult = null) { }

		public void SNLogout(Action<bool> onResult = null) { }

		public void SNRequestUserName(Action<bool> onResult = null) { }

		public void SNRequestUserPhoto(Action<bool> onResult = null) { }

		public void SNRequestUserFriendsInfo(Action<bool> onResult = null) { }

		/// <summary>
		/// The message, picture and link arguments are discarded; no post or share is made.
		/// </summary>
		public void SNSendPost(string message, Texture2D picture, Action<bool> onResult = null) { }

		public void SNShareLink(Uri urlLink, string title, string description, Uri urlPicture, Action<bool> onResult = null) { }

	}

}
