// Stand-in for UnityEngine (Unity engine): UnityEngine.UI and the UI parts of UnityEngine (Canvas, CanvasGroup,
// RectTransform) and UnityEngine.EventSystems.UIBehaviour. Nothing is drawn or laid out; the values are kept.
// Clicking a button is `button.onClick.Invoke()`.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour
	{
		// Unity's IsActive: enabled and active in the hierarchy.
		public virtual bool IsActive() { return enabled && gameObject.activeInHierarchy; }
	}
}

namespace UnityEngine
{
	public sealed class Canvas : Behaviour
	{
		// Layout is not rebuilt here, so there is nothing pending to bring up to date.
		public static void ForceUpdateCanvases() { }
	}

	public sealed class CanvasGroup : Behaviour
	{
		public float alpha { get; set; } = 1f;
	}

	public sealed class RectTransform : Transform
	{
		public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);

		// Parents have no size here, so the anchor reference point is the parent's origin: the anchored
		// position is the local position in the plane.
		public Vector2 anchoredPosition
		{
			get { return localPosition; }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}
	}
}

namespace UnityEngine.UI
{
	public abstract class Graphic : UIBehaviour
	{
		public virtual Color color { get; set; } = Color.white;
	}

	public abstract class MaskableGraphic : Graphic
	{
	}

	public class Text : MaskableGraphic
	{
		public virtual string text { get; set; } = "";
	}

	public class Image : MaskableGraphic
	{
		float fill = 1f;

		public Sprite sprite { get; set; }

		public float fillAmount
		{
			get { return fill; }
			set { fill = Mathf.Clamp01(value); }
		}
	}

	public class Selectable : UIBehaviour
	{
		public bool interactable { get; set; } = true;

		public Graphic targetGraphic { get; set; }
	}

	public class Button : Selectable
	{
		[Serializable]
		public class ButtonClickedEvent : UnityEvent
		{
		}

		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
	}

	public class Toggle : Selectable
	{
		[Serializable]
		public class ToggleEvent : UnityEvent<bool>
		{
		}

		bool on;
		ToggleGroup toggleGroup;

		public ToggleEvent onValueChanged = new ToggleEvent();

		public ToggleGroup group
		{
			get { return toggleGroup; }
			set
			{
				if (toggleGroup != null) toggleGroup.toggles.Remove(this);
				toggleGroup = value;
				if (value != null) value.toggles.Add(this);
			}
		}

		// Turning one on in a group turns the others off; the last one on stays on unless the group allows
		// switching off (as in Unity, only while the toggle is active).
		public bool isOn
		{
			get { return on; }
			set
			{
				if (on == value) return;
				on = value;
				if (toggleGroup != null && IsActive())
				{
					if (on || (!toggleGroup.AnyTogglesOn() && !toggleGroup.allowSwitchOff))
					{
						on = true;
						toggleGroup.NotifyToggleOn(this);
					}
				}
				onValueChanged.Invoke(on);
			}
		}
	}

	public class ToggleGroup : UIBehaviour
	{
		internal readonly List<Toggle> toggles = new List<Toggle>();

		public bool allowSwitchOff;

		public void NotifyToggleOn(Toggle toggle)
		{
			foreach (Toggle other in toggles.ToArray())
			{
				if (other != toggle) other.isOn = false;
			}
		}

		public bool AnyTogglesOn() { return toggles.Any(t => t.isOn); }

	}

	public class Dropdown : Selectable
	{
		[Serializable]
		public class DropdownEvent : UnityEvent<int>
		{
		}

		public class OptionData
		{
			public string text;

			public OptionData(string text) { this.text = text; }
		}

		int selected;

		public List<OptionData> options { get; set; } = new List<OptionData>();

		public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();

		// Clamped to the options, and listeners hear only a real change.
		public int value
		{
			get { return selected; }
			set
			{
				if (value == selected || options.Count == 0) return;
				selected = Mathf.Clamp(value, 0, options.Count - 1);
				onValueChanged.Invoke(selected);
			}
		}

		public void AddOptions(List<string> options) { this.options.AddRange(options.Select(o => new OptionData(o))); }

		public void ClearOptions()
		{
			options.Clear();
			selected = 0;
		}
	}

	public class ScrollRect : UIBehaviour
	{
		public float verticalNormalizedPosition { get; set; }
	}

	public class CanvasScaler : UIBehaviour
	{
	}

	public class GridLayoutGroup : UIBehaviour
	{
	}
}
