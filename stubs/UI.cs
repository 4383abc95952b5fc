// Stand-in for Unity's UI (Unity is not rebuilt here): the host clicks buttons and toggles by name.
using System;

namespace UnityEngine.UI
{
	public class Slider : Component
	{
		public float minValue, maxValue = 1;
		float current;
		public float value { get { return current; } set { current = Math.Clamp(value, minValue, maxValue); } }
		public override string ToString() { return FormattableString.Invariant($"Slider {current:0.##}/{maxValue}"); }
	}

	public class Toggle : Component
	{
		public bool isOn;
		public Action onValueChanged;
		public void Click() { isOn = !isOn; if (onValueChanged != null) onValueChanged(); }
		public override string ToString() { return "Toggle " + (isOn ? "on" : "off"); }
	}

	public class Button : Component
	{
		public bool interactable = true;
		public Action onClick;
		/// <summary>As Unity's UI: a button that is not interactable ignores the click.</summary>
		public void Click() { if (interactable) onClick(); }
		public override string ToString() { return "Button " + (interactable ? "on" : "off"); }
	}
}
