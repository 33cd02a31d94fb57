using System.Collections;
using UnityEngine;

namespace Cyvatix.UI
{
	[DisallowMultipleComponent]
	[RequireComponent(typeof(CanvasGroup))]
	[RequireComponent(typeof(Animator))]
	public class UiPanel : MonoBehaviour, IUiPanel
	{
		/// <summary>The name of the state object animator, then window got to same state.</summary>
		public string EntryPointState;
		/// <summary>The name of the state object animator, which represents open window.</summary>
		public string OpenState;

		CanvasGroup m_canvasGroup;
		Animator m_animator;
		UiPanelEvents m_events;
		/// <summary>Gets the <see cref="CanvasGroup"/> panel.</summary>
		/// <value>The current <see cref="CanvasGroup"/>.</value>
		public CanvasGroup CanvasGroup
		{
			get
			{
				if (m_canvasGroup == null)
				{
					m_canvasGroup = gameObject.GetComponent<CanvasGroup>();
				}
				return this.m_canvasGroup;
			}
		}
		/// <summary>Gets a value indicating whether this instance is showed.</summary>
		/// <value><c>true</c> if this instance is showed; otherwise, <c>false</c>.</value>
		public bool IsShowed { get; protected set; }


		/// <summary>This Show and run animation for panel.</summary>
		/// <param name="trigger">The name of the trigger animator.</param>
		/// <remarks>If panel already shown that Show call will be ignored.</remarks>
		public void Show(string trigger)
		{
			if (this.IsShowed) { return; }

			// Activated first so the animator and coroutine can run. An empty trigger leaves the
			// object active with IsShowed still false.
			gameObject.SetActive(true);
			if (string.IsNullOrEmpty(trigger))
			{
				Debug.LogError("Trigger cannot be empty");
			}
			else
			{
				if (this.m_events != null)
				{
					var l_handler = this.m_events.OnBeforeOpen;
					if (l_handler != null)
					{
						l_handler.Invoke(this);
					}
				}

				if (m_animator != null)
				{
					// The animator is required on this object, and Awake fills this field.
					m_animator.SetTrigger(trigger);
				}
				// Moved to last sibling so it draws over other panels under the same parent.
				transform.SetAsLastSibling();
				// IsShowed turns true only once animator layer 0 reaches OpenState, so another
				// Show during the animation passes the guard above.
				StartCoroutine(WaitOpenAnimate());
			}
		}

		/// <summary> Hide panel.</summary>
		/// <param name="trigger">The name of the trigger animator.</param>
		/// <remarks>If panel already hide that Hide call will be ignored.</remarks>
		/// <remarks>After hiding, the panel is deactivated.</remarks>
		public void Hide(string trigger)
		{
			if (!this.IsShowed) { return; }

			if (string.IsNullOrEmpty(trigger))
			{
				Debug.LogError("Trigger cannot be empty");
			}
			else
			{
				if (this.m_events != null)
				{
					var l_handler = this.m_events.OnBeforeClose;
					if (l_handler != null)
					{
						l_handler.Invoke(this);
					}
				}

				if (m_animator != null)
				{
					m_animator.SetTrigger(trigger);
				}

				StartCoroutine(WaitCloseAnimate());
			}
		}

		/// <summary>Sets the interactive for panel.</summary>
		/// <param name="blocksRaycasts">Value of CanvasGroup.blocksRaycasts</param>
		public void SetInteractive(bool blocksRaycasts)
		{
			if (this.CanvasGroup != null)
			{
				this.CanvasGroup.blocksRaycasts = blocksRaycasts;
			}
		}

		/// <summary>Sets the state animator for panel.</summary>
		/// <param name="entryPointState">Entry point state of panel.</param>
		/// <param name="openState">Open state of panel.</param>
		/// <remarks>Using when editing through code only.</remarks>
		public void SetState(string entryPointState, string openState)
		{
			EntryPointState = entryPointState;
			OpenState = openState;
		}

		IEnumerator WaitCloseAnimate()
		{
			// Waits until animator layer 0 is back in EntryPointState. The state names must match
			// the controller exactly.
			while (!m_animator.GetCurrentAnimatorStateInfo(0).IsName(EntryPointState))
			{
				yield return null;
			}

			IsShowed = false;

			if (this.m_events != null)
			{
				var l_handler = this.m_events.OnAfterClose;
				if (l_handler != null)
				{
					l_handler.Invoke(this);
				}
			}

			// Deactivated only after the OnAfterClose handlers run.
			gameObject.SetActive(false);
		}

		IEnumerator WaitOpenAnimate()
		{
			while (!m_animator.GetCurrentAnimatorStateInfo(0).IsName(OpenState))
			{
				yield return null;
			}

			IsShowed = true;

			if (this.m_events != null)
			{
				var l_handler = this.m_events.OnAfterOpen;
				if (l_handler != null)
				{
					l_handler.Invoke(this);
				}
			}
		}

		void Awake()
		{
			m_animator = gameObject.GetComponent<Animator>();
			// The events component is optional; without it no callbacks fire.
			m_events = gameObject.GetComponent<UiPanelEvents>();
			// Panels start out not blocking raycasts until a page enables them.
			SetInteractive(false);
		}
	}
}
