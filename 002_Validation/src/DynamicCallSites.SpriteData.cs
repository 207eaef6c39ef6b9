/*
 * Plain mutable value type grouping a sprite's bounds, tags and three integers.
 */
namespace Validation
{
	internal partial class DynamicCallSites
	{
		public struct SpriteData
		{
			public float X;

			public float Y;

			public float Width;

			public float Height;

			/// <summary>
			/// Copying the struct copies only this array reference, so copies share one array.
			/// </summary>
			public string[] Tags;

			public int Level;

			public int Score;

			public int Lives;
		}
	}
}
