using UnityEngine;
using UnityEngine.UI;

namespace Cyvatix.UI
{
	/// <summary> Grid layout group spacing control. </summary>

	[ExecuteInEditMode]
	[RequireComponent (typeof (GridLayoutGroup))]
	public class GridLayoutGroupAutoSpacing : MonoBehaviour
	{
		RectTransform m_rectTransform;

		/// <summary>
		/// Fraction of a cell left visible at each side edge. 0.5 shows half of each neighbour.
		/// </summary>
		[SerializeField, Range(0.0f, 1.0f)]
		float m_percent = 0.5f;

		[HideInInspector, SerializeField]
		int m_showSides = 1; // значения: 0 - не показываем, видны только крайние объекты; 1 - вид сбоку видно 1 объект с краю; 2 - вид сбоку видно 2 объекта с краю.

		/// <summary> Amount of displayed objects at the sides. </summary>
		public int ShowSides
		{
			// Negative values are ignored, so m_showSides stays at 0 or above. Setting it does not
			// recompute spacing; that only happens in Awake.
			set
			{
				if (value >= 0)
					m_showSides = value;
			}
		}

		// Get RectTransform
		RectTransform MyRectTransform
		{
			get
			{
				if (m_rectTransform == null)
				{
					m_rectTransform = transform as RectTransform;
					if (m_rectTransform == null)
						m_rectTransform = gameObject.AddComponent<RectTransform>();
				}

				return m_rectTransform;
			}
		}

		/// <summary>
		/// Runs once per Awake, also in edit mode. Later changes to percent, sides or child count
		/// need another Awake to take effect.
		/// </summary>
		void Awake()
		{
			MakeAutoSpacing();
		}
        
		/// <summary> Start auto spacing. </summary>
		void MakeAutoSpacing()
		{
			var group = GetComponent<GridLayoutGroup>();
			int objectsBetween;
			float sidesScale;

			if (m_showSides == 0)
			{
				objectsBetween = 1;
				sidesScale = 0;
			}
			else
			{
				// Spacing = (display - cell * (2 * percent + objectsBetween)) / (objectsBetween +
				// 1). Example: display 1000, cell 400, percent 0.5, sides 1 gives (1000 - 400 * 2)
				// / 2 = 100, so one centred cell and half of each neighbour fill the view.
				objectsBetween = (2 * m_showSides - 1);
				sidesScale = 2 * m_percent;
			}

			// Cell width sum
			// Сумма целых ширин всех элементов, если бы они не обрезались и были полностью видны (скрыты позже)
			var cellWidthSum = group.cellSize.x;

			// Width of the display
			// Ширина видимой области
			var displayWidth = GetDisplayWidth();

			var spacing = displayWidth - (cellWidthSum * (sidesScale + objectsBetween));
			spacing /= objectsBetween + 1;

			var groupSelfSpacings = group.spacing;
			groupSelfSpacings.x = spacing;
			group.spacing = groupSelfSpacings;

			// ListRect
			var listRect = MyRectTransform.sizeDelta;
			RectOffset listPadding = group.padding;
			int childrenCount = transform.childCount;
			// Content width fits every child and gap, e.g. 5 children of 400 with spacing 100
			// gives 2400, plus padding.
			float currentFullWidth = childrenCount * cellWidthSum + (childrenCount - 1) * spacing;
			currentFullWidth += listPadding.right + listPadding.left;
			listRect.x = currentFullWidth;
			listRect.y = group.cellSize.y + listPadding.top + listPadding.bottom;

			// Uses the field that MyRectTransform set above, so that getter must run first.
			m_rectTransform.sizeDelta = listRect;
		}

		/// <summary> Get the width of the parent area with action. </summary>

		/// <returns> Width of the displayed area. </returns>
		float GetDisplayWidth()
		{
			Transform parentTransform = transform.parent;

			if (parentTransform == null)
				return Screen.width;

			// Найти родительский обьект, size которого будет определять длину ViewPort'a
			// Т.е. родительское меню рамер которого не выходит за пределы canvas'а
			RectTransform parent = parentTransform.GetComponentInParent<RectTransform>();
			// A Canvas parent means the viewport is the whole screen.
			if (parent == null || parent.GetComponent<Canvas>() != null)
				return Screen.width;

			return GetWidth(parent);
		}

		/// <summary>
		/// Determine the size of the area of rect.
		/// </summary>
		/// <remarks> Maybe recursion.</remarks>
		float GetWidth(RectTransform rectTransform)
		{
			if (rectTransform.GetComponent<Canvas>())
				return Screen.width;

			var size = rectTransform.rect.width;
			// A negative rect width comes from stretched anchors. It is resolved against the next
			// ancestor's width, recursing until it is positive or a Canvas is reached.
			if (size < 0)
				size = GetWidth(rectTransform.parent.GetComponentInParent<RectTransform>()) + size;

			return size;
		}
	}
}
