// Stand-in for UnityEngine (Unity engine): the inspector attributes the scripts carry.
using System;

namespace UnityEngine
{
	/// <summary>Marks a private field as saved with the object, so Instantiate copies it.</summary>
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : Attribute
	{
		public readonly float min, max;
		public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class CreateAssetMenuAttribute : Attribute
	{
		public string fileName { get; set; }
		public string menuName { get; set; }
		public int order { get; set; }
	}
}

namespace UnityEngine.Serialization
{
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public sealed class FormerlySerializedAsAttribute : Attribute
	{
		public FormerlySerializedAsAttribute(string oldName) { }
	}
}
