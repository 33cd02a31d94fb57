using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using System.Linq;

namespace Cyvatix.UI
{
	/// <summary>
	/// Keeps the configured pages and the list of pages currently open. The static entry points all
	/// go through the instance that ran Awake last.
	/// </summary>
	[DisallowMultipleComponent]
	public class UiController : MonoBehaviour
	{
		[SerializeField]
		List<UiPage> m_pagesList = new List<UiPage>();
		List<OpenPageInfo> m_openPagesList = new List<OpenPageInfo>();

		static UiController instance = null;

		/// <summary>Gets the instance.</summary>
		public static UiController Instance
		{
			get { return instance; }
		}

		/// <summary>
		/// Opens panel with need trigger.
		/// </summary>
		/// <param name="name">Page name.</param>
		/// <param name="trigger">Trigger of animation for panels of page.</param>
		/// <param name="onAfterOpen">Action after opening of page.</param>
		/// <remarks>Method use all panels of page on same trigger.</remarks>
		public static void Open(string name, string trigger, Action<UiPage> onAfterOpen = null)
		{
			// An unknown page name is ignored without error.
			var page = Instance.GetPage(name);
			if (page != null)
			{
				// Every panel gets the same trigger. Panels sharing a name end up as a single
				// entry.
				var dicPanels = new Dictionary<string, string>();
				foreach (var panel in page.Panels)
				{
					if (!dicPanels.Keys.Contains(panel.name))
					{
						dicPanels.Add(panel.name, trigger);
					}
				}
				Instance.OpenPage(page, dicPanels, onAfterOpen);
			}
		}

		/// <summary>
		/// Opens panel with need trigger.
		/// </summary>
		/// <param name="name">Page name.</param>
		/// <param name="triggers">Dictionary for panels and triggers.</param>
		/// <param name="onAfterOpen">Action after opening of page.</param>
		/// <remarks>Method use all panels of page but from dictionary of triggers. Condition: count of triggers and panels must be equals.</remarks>
		public static void Open(string name, Dictionary<string, string> triggers, Action<UiPage> onAfterOpen = null)
		{
			var page = Instance.GetPage(name);
			if (page != null)
			{
				Instance.OpenPage(page, triggers, onAfterOpen);
			}
		}

		/// <summary>
		/// Opens panel with need trigger in modal window.
		/// </summary>
		/// <param name="name">Page name.</param>
		/// <param name="trigger">Trigger of animation for panels of page.</param>
		/// <param name="onAfterOpen">Action after opening of page.</param>
		/// <remarks>Method use all panels of page on same trigger.</remarks>
		public static void OpenModal(string name, string trigger, Action<UiPage> onAfterOpen = null)
		{
			var page = Instance.GetPage(name);
			if (page != null)
			{
				var dicPanels = new Dictionary<string, string>();
				foreach (var panel in page.Panels)
				{
					if (!dicPanels.Keys.Contains(panel.name))
					{
						dicPanels.Add(panel.name, trigger);
					}
				}
				// Modal: panels of pages already open stop blocking raycasts until this page
				// closes.
				Instance.OpenPage(page, dicPanels, onAfterOpen, true);
			}
		}

		/// <summary>
		/// Opens panel with need trigger in modal window.
		/// </summary>
		/// <param name="name">Page name.</param>
		/// <param name="triggers">Dictionary for panels and triggers.</param>
		/// <param name="onAfterOpen">Action after opening of page.</param>
		/// <remarks>Method use all panels of page but from dictionary of triggers.</remarks>
		public static void OpenModal(string name, Dictionary<string, string> triggers, Action<UiPage> onAfterOpen = null)
		{
			var page = Instance.GetPage(name);
			if (page != null)
			{
				Instance.OpenPage(page, triggers, onAfterOpen, true);
			}
		}

		/// <summary>
		/// Close panel with need trigger.
		/// </summary>
		/// <param name="name">Page name.</param>
		/// <param name="trigger">Trigger of animation for panels of page.</param>
		/// <param name="onBeforeClose">Action after closing of page.</param>
		/// <remarks>Method use all panels of page on same trigger.</remarks>
		public static void Close(string name, string trigger, Action<UiPage> onBeforeClose = null)
		{
			var page = Instance.GetPage(name);
			if (page != null)
			{
				var dicPanels = new Dictionary<string, string>();
				foreach (var panel in page.Panels)
				{
					if (!dicPanels.Keys.Contains(panel.name))
					{
						dicPanels.Add(panel.name, trigger);
					}
				}
				Instance.ClosePage(page, dicPanels, onBeforeClose);
			}
		}

		/// <summary>
		/// Close panel with need trigger.
		/// </summary>
		/// <param name="name">Page name.</param>
		/// <param name="triggers">Dictionary for panels and triggers.</param>
		/// <param name="onBeforeClose">Action after closing of page.</param>
		/// <remarks>Method use all panels of page but from dictionary of triggers.</remarks>
		public static void Close(string name, Dictionary<string, string> triggers, Action<UiPage> onBeforeClose = null)
		{
			var page = Instance.GetPage(name);
			if (page != null)
			{
				Instance.ClosePage(page, triggers, onBeforeClose);
			}
		}

		/// <summary>
		/// Gets the opened state of the page.
		/// </summary>
		/// <param name="name">Page name.</param>
		public static bool IsOpen(string name)
		{
			UiPage page = Instance.GetPage(name);

			// An unknown page name reports closed.
			return page != null ? page.IsOpen : false;
		}

		/// <summary>
		/// Checks the page name.
		/// </summary>
		/// <param name="name">Name.</param>
		/// <returns>TRUE if name is unique;otherwise FALSE</returns>
		/// <remarks>
		/// Not empty and single.
		/// </remarks>
		public bool CheckValidName(string name)
		{
			// A name found once counts as valid, so a page already in the list can check its own
			// name. Null, empty or repeated names fail.
			if (string.IsNullOrEmpty(name) || m_pagesList.Count(x => x.Name == name) > 1)
			{
				return false;
			}
			return true;
		}

		void Awake()
		{
			// Static methods depend on this having run first.
			instance = this;
		}

		void DeleteFromOpens(UiPage page)
		{
			// Pages are matched by name, so pages sharing a name are treated as one.
			if (Instance.m_openPagesList.Any(x => x.Page.Name == page.Name))
			{
				Instance.m_openPagesList.RemoveAll(x => x.Page.Name == page.Name);
			}
		}

		void AddToOpens(UiPage page, bool isModal = false)
		{
			// Opening a page already in the list keeps its original modal flag.
			if (!Instance.m_openPagesList.Any(x => x.Page.Name == page.Name))
			{
				Instance.m_openPagesList.Add(new OpenPageInfo { Page = page, IsModal = isModal });
			}
		}

		/// <summary>
		/// Sets the interactive opened pages.
		/// </summary>
		/// <param name="isActive">if set to <c>true</c> [is active].</param>
		void SetInteractiveOpenedPages(bool isActive)
		{
			foreach (var page in this.m_openPagesList)
			{
				foreach (var panel in page.Page.Panels)
				{
					panel.SetInteractive(isActive);
				}
			}
		}

		/// <summary>
		/// page.IsOpen turns true only after all its panels finish showing, so a repeat call during
		/// the opening animation is not filtered here.
		/// </summary>
		void OpenPage(UiPage page, Dictionary<string, string> triggers, Action<UiPage> onAfterOpen = null, bool isModal = false)
		{
			if (!page.IsOpen)
			{
				if (isModal)
				{
					// Pages already open are disabled before the modal page is added, so the modal
					// page's own panels keep receiving input.
					Instance.SetInteractiveOpenedPages(false);
				}

				Instance.AddToOpens(page, isModal);
				page.Open(triggers);

				// onAfterOpen runs on the first frame the page reports open.
				StartCoroutine(Wait(true, page, onAfterOpen));
			}
		}

		void ClosePage(UiPage page, Dictionary<string, string> triggers, Action<UiPage> onBeforeClose = null)
		{
			if (page.IsOpen)
			{
				// The modal flag is read before the entry is removed below.
				var isModal = Instance.m_openPagesList.FirstOrDefault(x => x.Page.Name == page.Name).IsModal;
				if (isModal)
				{
					// Closing a modal page re-enables raycasts on every page still open.
					Instance.SetInteractiveOpenedPages(true);
				}
				Instance.DeleteFromOpens(page);
				page.Close(triggers);

				// This callback runs after the page reports closed, despite its name.
				StartCoroutine(Wait(false, page, onBeforeClose));
			}
		}

		UiPage GetPage(string name)
		{
			return Instance.m_pagesList.FirstOrDefault(x => x.Name == name);
		}

		/// <summary>
		/// Polls once per frame and never finishes if the page does not reach the expected state.
		/// </summary>
		IEnumerator Wait(bool expectedState, UiPage page, Action<UiPage> action)
		{
			while (page.IsOpen != expectedState)
			{
				yield return null;
			}

			if (action != null)
			{
				action(page);
			}
		}
	}

	class OpenPageInfo
	{
		public bool IsModal
		{
			get;
			set;
		}
		public UiPage Page
		{
			get;
			set;
		}
	}
}
