// Stand-in for UnityEngine (Unity engine): Renderer, SpriteRenderer and Sprite. Nothing is drawn; a renderer
// keeps its values and its bounds sit at its object's position with the sprite renderer's size (default one
// unit) times the object's scale.
namespace UnityEngine
{
	public class Sprite : Object
	{
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;

		internal virtual Vector2 drawnSize => Vector2.zero;

		public Bounds bounds
		{
			get
			{
				Vector3 scale = transform.lossyScale;
				return new Bounds(transform.position, new Vector3(drawnSize.x * scale.x, drawnSize.y * scale.y, 0f));
			}
		}
	}

	public sealed class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }

		public Color color { get; set; } = Color.white;

		public Vector2 size { get; set; } = Vector2.one;

		internal override Vector2 drawnSize => size;
	}
}
