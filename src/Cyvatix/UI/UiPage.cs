using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using System.Linq;

namespace Cyvatix.UI
{
	/// <summary>
	/// Class page.
	/// </summary>
	[Serializable]
	public class UiPage
	{
		[SerializeField]
		public string Name;
		[SerializeField]
		UiPanelInfo[] m_panelsInfoList;

		/// <summary>
		/// Names of panels that were already showing when the page opened, such as panels shared
		/// with another page. Close leaves these visible.
		/// </summary>
		IList<string> m_panelsNameList = new List<string>();

		/// <summary> Indicates that the window is open. </summary>
		public bool IsOpen { get; protected set; }

		/// <summary>Gets the array of panels.</summary>
		/// <value>The panels.</value>
		public UiPanel[] Panels
		{
			// Built fresh from m_panelsInfoList on every access.
			get { return this.m_panelsInfoList.Select(x => x.Panel).ToArray(); }
		}

		/// <summary> Update information about visible panels. </summary>
		public void UpdateInfoPanels()
		{
			// Narrows the info list to panels showing right now, so hidden panels drop out of
			// Panels afterwards. It also snapshots raycast and interactable flags for later
			// restore.
			var panels = Panels.Where(x => x.IsShowed);
			this.m_panelsInfoList = new UiPanelInfo[panels.Count()];

			// Проинициализируем массив з данными панели
			int i = 0;
			foreach (var panel in panels)
			{
				this.m_panelsInfoList[i] = FillPanelInfo(panel);
				i++;
			}
		}

		/// <summary> Set the previous value blocksRaycasts for all panels. </summary>
		public void SetPreviousStatePanels()
		{
			foreach (var panel in Panels)
			{
				var info = this.m_panelsInfoList.FirstOrDefault(x => x.Panel.name == panel.name);
				if (info != null)
				{
					panel.CanvasGroup.interactable = info.PreviousValueIntrectable;
					panel.CanvasGroup.blocksRaycasts = info.PreviousValueBlocksRaycasts;
				}
			}
		}

		/// <summary>
		/// Open the page.
		/// </summary>
		/// <param name="triggers"></param>
		public void Open(Dictionary<string, string> triggers)
		{
			// The waiter expects as many showing panels as there are triggers for this page's
			// panels. It is started before any panel is shown.
			UiController.Instance.StartCoroutine(WaitAllShowing(triggers.Count(x => Panels.Any(p => p.name == x.Key))));

			foreach (var l_trigger in triggers)
			{
				var panel = Panels.FirstOrDefault(x => x.name == l_trigger.Key);
				if (panel != null)
				{
					// An already-showing panel is not animated again. It is recorded so that Close
					// leaves it up.
					if (panel.IsShowed)
					{
						if (!this.m_panelsNameList.Contains(panel.name))
						{
							this.m_panelsNameList.Add(panel.name);
						}
						panel.SetInteractive(true);
					}
					else
					{
						panel.Show(l_trigger.Value);
					}
				}
			}

		}

		/// <summary> Close the page. </summary>
		/// <param name="triggers"> The triggers. </param>
		public void Close(Dictionary<string, string> triggers)
		{
			// Expected hidden count: triggers for this page's panels whose panel was not already
			// showing when the page opened.
			UiController.Instance.StartCoroutine(WaitAllUnshowing(triggers.Count(x => Panels.Any(p => p.name == x.Key) && this.m_panelsNameList.FirstOrDefault(y => y == x.Key) == null)));

			foreach (var l_trigger in triggers)
			{
				var l_panel = Panels.FirstOrDefault(x => x.name == l_trigger.Key);
				if (l_panel == null)
				{
					// An unknown panel name is passed over.
					continue;
				}

				if (this.m_panelsNameList.Contains(l_panel.name))
				{
					UiPanelInfo info = this.m_panelsInfoList.FirstOrDefault(x => x.Panel.name == l_panel.name);
					if (info != null)
					{
						// A panel kept from before the page opened stays visible with its
						// snapshotted raycast value.
						l_panel.SetInteractive(info.PreviousValueBlocksRaycasts);
						this.m_panelsNameList.Remove(l_panel.name);
					}
					else
					{
						l_panel.CanvasGroup.blocksRaycasts = false;
						l_panel.Hide(l_trigger.Value);
					}
				}
				else
				{
					// Raycasts are turned off before the hide animation, so the panel takes no
					// clicks while closing.
					l_panel.CanvasGroup.blocksRaycasts = false;
					l_panel.Hide(l_trigger.Value);
				}
			}
		}

		/// <summary> Gets information about the panel. </summary>
		/// <param name="panel"> The panel. </param>
		/// <returns> Infromation about panel</returns>
		UiPanelInfo FillPanelInfo(UiPanel panel)
		{
			var info = new UiPanelInfo();
			info.Panel = panel;
			if (panel.CanvasGroup != null)
			{
				info.PreviousValueBlocksRaycasts = panel.CanvasGroup.blocksRaycasts;
				info.PreviousValueIntrectable = panel.CanvasGroup.interactable;
			}
			info.IsOpen = panel.IsShowed;

			return info;
		}

		IEnumerator WaitAllShowing(int countPanels)
		{
			while (Panels.Count(x => x.IsShowed) != countPanels)
			{
				yield return null;
			}

			var panels = Panels.Where
			(
				x => x.IsShowed
			);

			foreach (var panel in panels)
			{
				panel.SetInteractive(true);
			}

			// The snapshot is taken after interaction is enabled, so the restored values are the
			// open-state ones.
			UpdateInfoPanels();
			IsOpen = true;
		}

		IEnumerator WaitAllUnshowing(int countPanels)
		{
			while (Panels.Count(x => !x.IsShowed) != countPanels)
			{
				yield return null;
			}

			IsOpen = false;
		}
	}

	[Serializable]
	public class UiPanelInfo
	{
		public UiPanel Panel;
		public bool IsOpen;
		public bool PreviousValueIntrectable;
		public bool PreviousValueBlocksRaycasts;
	}
}
