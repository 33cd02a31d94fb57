/*
 * Holds four events that a UiPanel on the same object invokes, passing itself, before and after
 * its show and hide animations.
 */
using UnityEngine;
using System;
using UnityEngine.Events;

namespace Cyvatix.UI
{
	public class UiPanelEvents : MonoBehaviour
	{
		public EventPanel OnBeforeOpen = new EventPanel();
		public EventPanel OnAfterOpen = new EventPanel();
		public EventPanel OnBeforeClose = new EventPanel();
		public EventPanel OnAfterClose = new EventPanel();
	}

	/// <summary>
	/// Concrete non-generic subclass, so Unity can serialize these events and show them in the
	/// Inspector.
	/// </summary>
	[Serializable]
	public class EventPanel : UnityEvent<UiPanel>
	{
	}
}
