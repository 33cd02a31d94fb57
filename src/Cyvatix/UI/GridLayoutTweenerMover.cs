using Cyvatix.Core;
using UnityEngine;
using UnityEngine.UI;

namespace Cyvatix.UI
{
	/// <summary> Controls the movement of the grid layout group. </summary>
	[RequireComponent (typeof(GridLayoutGroup))]
	[RequireComponent (typeof(TweenerPosition))]
	public class GridLayoutTweenerMover : MonoBehaviour
	{
		bool m_isMoving;
		int m_objectsTotal;
		int m_currentObject;
		TweenerPosition m_tweener;
		Vector3 m_startPosition;


		/// <summary>Currently item index.</summary>
		public int CurrentItem
		{
			get { return m_currentObject; }
		}

		/// <summary>Is moving.</summary>
		public bool IsMoving
		{
			get { return m_isMoving; }
		}

		/// <summary> Move to Left. </summary>

		/// <returns> true on success, false if failed. </returns>
		public bool MoveLeft()
		{
			return MoveTo(m_currentObject - 1);
		}

		/// <summary> Move to Right. </summary>

		/// <returns> true on success, false if failed. </returns>
		public bool MoveRight()
		{
			return MoveTo(m_currentObject + 1);
		}

		/// <summary> Move to <paramref name="itemIndex"/>. </summary>
		/// <param name="itemIndex"> Index of the item. </param>

		/// <returns> true on success, false if failed. </returns>
		public bool MoveTo(int itemIndex)
		{
			// Item indices are 1-based. Only 1 through the child count move the list; anything
			// else returns false and leaves the current item unchanged.
			if (itemIndex > m_objectsTotal || itemIndex <= 0)
				return false;

			m_currentObject = itemIndex;
			MoveToCurrent();

			return true;
		}

		/// <summary> Move to current item. </summary>
		public void MoveToCurrent()
		{
			// Move
			m_tweener.IsRelative = true;
			// The tween starts from wherever the list is now, so a move requested mid-tween
			// continues from the current spot.
			m_tweener.StartPosition = transform.localPosition;
			transform.localPosition = m_startPosition;

			var endPosition = m_startPosition;
			// The target is the start position shifted by the chosen child's local x.
			endPosition.x += transform.GetChild(m_currentObject - 1).localPosition.x;
			m_tweener.EndPosition = endPosition;

			transform.localPosition = m_tweener.StartPosition;
			m_tweener.Play();

			m_isMoving = true;
		}

		void Awake()
		{
			m_objectsTotal = transform.childCount;
			// Starts on the middle item: 5 children gives 3, 4 gives 2. The child count is taken
			// once, so children added later cannot be reached.
			m_currentObject = Mathf.CeilToInt(0.5f * m_objectsTotal);
			m_tweener = GetComponent<TweenerPosition>();
			m_tweener.OnFinishStep.AddListener(FinishStepHandler);
			m_startPosition = transform.localPosition;
		}

		void FinishStepHandler(TweenerBase tweener)
		{
			// Finish events from any other tweener are ignored.
			if (tweener != m_tweener)
				return;

			m_tweener.Stop();
			m_isMoving = false;
		}

	}
}
