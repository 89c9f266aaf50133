using System;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

/// <summary>
/// Scene builders of the tests for jobs 16-29.
/// </summary>
public abstract class Part2Scene : SceneTest
{
	/// <summary>Puts back the language, which some tests change for the whole process.</summary>
	public override void Dispose()
	{
		I2.Loc.LocalizationManager.CurrentLanguage = "English";
		base.Dispose();
	}

	protected static T New<T>(string name) where T : Component => Make(name, typeof(T)).GetComponent<T>();

	protected static float Scrap => GameBalance.Instance.ScrapBalance.Amount;
	protected static float Parts => GameBalance.Instance.PartsBalance.Amount;

	protected static T Asset<T>(params object[] fields) where T : ScriptableObject =>
		With(ScriptableObject.CreateInstance<T>(), fields);

	protected static GameObject Child(GameObject parent, string name, params Type[] components)
	{
		var go = Make(name, components);
		go.transform.SetParent(parent.transform);
		return go;
	}

	protected static AudioClip Clip(string name, float seconds) =>
		AudioClip.Create(name, (int)(44100 * seconds), 1, 44100, false);

	protected static VariableSound Sound(params AudioClip[] clips) => Asset<VariableSound>("sourceClips", clips);

	protected static void Near(Vector3 expected, Vector3 actual) =>
		Assert.True(Vector3.Distance(expected, actual) < 1e-3f, $"expected {expected}, got {actual}");

	protected static void Near(Color expected, Color actual) =>
		Assert.True(Math.Abs(expected.r - actual.r) + Math.Abs(expected.g - actual.g) + Math.Abs(expected.b - actual.b)
			+ Math.Abs(expected.a - actual.a) < 1e-3f, $"expected {expected}, got {actual}");

	/// <summary>
	/// The game scene's wave manager and one survivor per name, spawned by a SurvivorSpawner at the
	/// point from a prefab carrying the given handlers (dress adds more to the prefab), after one frame.
	/// </summary>
	protected static CharacterBehaviour[] Survivors(int count, Vector3 at, Type[] handlers, Action<GameObject> dress = null)
	{
		Make("Game", typeof(RAGameManager));
		With(New<GameSettingsFactory>("Settings"),
			"survivorNames", Enumerable.Range(1, count).Select(i => "S" + i).ToArray());
		GameObject prefab = Host.CreatePrefab("Survivor");
		prefab.AddComponent<CircleCollider2D>();
		prefab.AddComponent<AIPathDD>();
		With(prefab.AddComponent<CharacterBehaviour>(), "targetLayers", (LayerMask)1);
		foreach (Type h in handlers) prefab.AddComponent(h);
		dress?.Invoke(prefab);
		var point = new GameObject("Spawn point");
		point.transform.position = at;
		var spawner = With(New<SurvivorSpawner>("Spawner"),
			"characterPrefab", prefab, "spawnpoints", new[] { point.transform });
		spawner.SpawnSurvivors();
		Host.Frame();
		return spawner.SpawnedSurvivors;
	}

	/// <summary>A one-request HTTP server on 127.0.0.1 answering with the status line and body; gives its URL.</summary>
	protected static Task Serve(string status, string body, out string url)
	{
		var listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		url = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/order.json";
		return Task.Run(async () =>
		{
			using var timeout = new CancellationTokenSource(TimeSpan.FromSeconds(10));
			try
			{
				using TcpClient client = await listener.AcceptTcpClientAsync(timeout.Token);
				NetworkStream stream = client.GetStream();
				var request = new StringBuilder();
				var buffer = new byte[1024];
				while (!request.ToString().Contains("\r\n\r\n"))
					request.Append(Encoding.ASCII.GetString(buffer, 0, await stream.ReadAsync(buffer, timeout.Token)));
				byte[] content = Encoding.UTF8.GetBytes(body);
				byte[] head = Encoding.ASCII.GetBytes($"HTTP/1.1 {status}\r\nContent-Type: application/json\r\nContent-Length: {content.Length}\r\nConnection: close\r\n\r\n");
				await stream.WriteAsync(head, timeout.Token);
				await stream.WriteAsync(content, timeout.Token);
			}
			finally
			{
				listener.Stop();
			}
		});
	}

	/// <summary>Runs frames (with a little real time between them) until the condition holds, at most 10 s.</summary>
	protected static void FramesUntil(Func<bool> done)
	{
		for (var clock = Stopwatch.StartNew(); !done() && clock.Elapsed < TimeSpan.FromSeconds(10);)
		{
			Host.Frame();
			Thread.Sleep(5);
		}
		Assert.True(done(), "timed out");
	}
}
