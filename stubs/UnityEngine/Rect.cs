// Stand-in for the engine's math types (UnityEngine): Rect; written from what the game's scripts call.
namespace UnityEngine
{
	/// <summary>2D rectangle given by its corner (x, y) and its size.</summary>
	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}
}
