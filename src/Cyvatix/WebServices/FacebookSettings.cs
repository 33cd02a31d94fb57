/*
 * Serialized asset holding the Facebook app ID and permission list; the getter returns the stored
 * list itself, so callers can change it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Cyvatix.WebServices
{
	public class FacebookSettings : ScriptableObject
	{

		[SerializeField] private string m_appID = string.Empty;
		public string AppID { get { return m_appID; } }

		[SerializeField] private List<string> m_permissions = new List<string>();
		public List<string> Permissions { get { return m_permissions; } }

	}
}
