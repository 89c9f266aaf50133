// Stand-in for UnityEngine (Unity engine): JsonUtility, reading and writing public fields (of nested [Serializable]
// classes and arrays too) with System.Text.Json.
using System.Text.Json;

namespace UnityEngine
{
	public static class JsonUtility
	{
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

		public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }

		public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), options); }
	}
}
