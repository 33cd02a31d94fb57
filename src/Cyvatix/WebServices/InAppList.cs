using System.Collections.Generic;
using UnityEngine;

namespace Cyvatix.WebServices
{
	[System.Serializable]
	public class InAppList : ScriptableObject
	{
		[SerializeField]
		List<Data> m_dataList = new List<Data>();

		/// <summary>Gets the keys of all in-app-purchases.</summary>
		public string[] InAppKeys
		{
			get
			{
				int l_length = m_dataList.Count;
				string[] keys = new string[l_length];
				for (int i = 0; i < l_length; i++)
				{
					keys[i] = m_dataList[i].Key;
				}

				return keys;
			}
		}

		public Data[] All
		{
			// Returns a copy of the list. Editing the array does not change the list, but the Data
			// objects are shared.
			get { return this.m_dataList.ToArray(); }
		}

		/// <summary>
		/// Adds the specified in-app-purchase's key and SKU string.
		/// </summary>
		/// <param name="key">In-app-purchase's key.</param>
		/// <param name="sku">In-app-purchase SKU string.</param>
		/// <returns>TRUE if the in-app-purchase successfully added;otherwise FALSE. (Only include unique SKU and key)</returns>
		public bool Add(string key, string sku)
		{
			// Keys and SKUs stay one-to-one: a pair whose key or SKU is already present is
			// rejected.
			if (GetSKU(key) != null || GetKey(sku) != null)
				return false;

			Data data = new Data(key, sku);
			m_dataList.Add(data);
			return true;
		}

		/// <summary>
		/// Adds each valid entry and skips the rest, returning false if anything was skipped.
		/// Entries added earlier stay added. Duplicates within one call are checked against the
		/// growing list, so the second of a pair is rejected.
		/// </summary>
		public bool Add(params Data[] inApps)
		{
			bool valid = true;
			foreach (var inApp in inApps)
			{
				if (inApp == null)
					valid = false;
				else if (!Unique(inApp.Key, inApp.SKU))
					valid = false;
				else
					m_dataList.Add(inApp);
			}

			return valid;
		}

		/// <summary>Gets the SKU string.</summary>
		/// <param name="key">In-app-purchase's key.</param>
		/// <returns>In-app-purchase SKU string.</returns>
		public string GetSKU(string key)
		{
			// Linear search; the first match wins, and an unknown key returns null.
			foreach (var data in m_dataList)
			{
				if (data.Key == key)
					return data.SKU;
			}

			return null;
		}

		/// <summary>Gets the key of in-app-purchase.</summary>
		/// <param name="sku">In-app-purchase SKU string.</param>
		/// <returns>In-app-purchase's key.</returns>
		public string GetKey(string sku)
		{
			foreach (var data in m_dataList)
			{
				if (data.SKU == sku)
					return data.Key;
			}

			return null;
		}

		public Data GetData(string key)
		{
			foreach (var data in m_dataList)
			{
				if (data.Key == key)
					return data;
			}

			return null;
		}

		bool Unique(string key, string sku)
		{
			// A null key or SKU also matches entries stored with null.
			return (GetSKU(key) == null && GetKey(sku) == null);
		}

		[System.Serializable]
		public class Data
		{
			[SerializeField]
			string m_key;
			[SerializeField]
			string m_sku;

			public Data(string key, string sku)
			{
				m_key = key;
				m_sku = sku;
			}

			public string Key
			{
				get { return this.m_key; }
			}

			public string SKU
			{
				get { return this.m_sku; }
			}
		}

	}
}
