// Stand-in for UnityEngine (Unity engine): Camera and Screen. Nothing is rendered; the camera maps screen
// pixels to the world with an orthographic projection on a 1920 x 1080 screen.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width => 1920;

		public static int height => 1080;
	}

	public sealed class Camera : Behaviour
	{
		// The first live, active and enabled camera.
		public static Camera main => FindObjectOfType<Camera>();

		public float orthographicSize { get; set; } = 5f;

		// orthographicSize is half the view's height in world units; z is the distance in front of the camera.
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float x = (position.x / Screen.width * 2f - 1f) * orthographicSize * Screen.width / Screen.height;
			float y = (position.y / Screen.height * 2f - 1f) * orthographicSize;
			return transform.position + transform.rotation * new Vector3(x, y, position.z);
		}
	}
}
