// Stand-in for Odin Inspector (Sirenix.OdinInspector): editor-only attributes and the serialized base class,
// which add nothing at run time.
using System;
using UnityEngine;

namespace Sirenix.OdinInspector
{
	public class SerializedMonoBehaviour : MonoBehaviour
	{
	}

	public enum ButtonSizes { Small }

	[AttributeUsage(AttributeTargets.Method)]
	public class ButtonAttribute : Attribute
	{
		public ButtonAttribute(ButtonSizes buttonSize) { }
	}

	[AttributeUsage(AttributeTargets.All)]
	public class ValidateInputAttribute : Attribute
	{
		public ValidateInputAttribute(string condition, string defaultMessage = null) { }
	}
}
