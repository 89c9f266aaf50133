// Stand-in for UnityEngine (Unity engine): UnityEngine.SceneManagement and AsyncOperation. There are no scene
// files: the host hands over a builder per scene name (Host.SetScene). Loading a scene destroys every object
// not kept with DontDestroyOnLoad on the next frame, builds the scene's objects (their Awake and OnEnable
// run; a scene with no builder loads empty), then raises sceneLoaded.
using System;
using System.Collections;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class AsyncOperation : CustomYieldInstruction
	{
		public bool isDone { get; internal set; }

		public override bool keepWaiting => !isDone;
	}

	// Runs the stand-ins' next-frame work (scene loads, store answers) on a hidden object kept over scene loads.
	internal sealed class StandInRunner : MonoBehaviour
	{
		static StandInRunner instance;

		internal static void NextFrame(Action action)
		{
			if (instance == null)
			{
				var runner = new GameObject("StandInRunner");
				DontDestroyOnLoad(runner);
				instance = runner.AddComponent<StandInRunner>();
			}
			instance.StartCoroutine(Later(action));
		}

		static IEnumerator Later(Action action)
		{
			yield return null;
			action();
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single,
		Additive
	}

	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		static SceneManager() { Host.Resetting += () => sceneLoaded = null; }

		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			var operation = new AsyncOperation();
			StandInRunner.NextFrame(() =>
			{
				Host.DestroySceneObjects();
				Host.BuildScene(sceneName);
				operation.isDone = true;
				sceneLoaded?.Invoke(new Scene { name = sceneName }, LoadSceneMode.Single);
			});
			return operation;
		}
	}
}
