/*
 * Defines a nested value type that pairs two strings.
 */
namespace Validation
{
	internal partial class DynamicCallSites
	{
		/// <summary>
		/// Default instances leave both fields null.
		/// </summary>
		public struct ImportEntry
		{
			public string First;

			public string Second;
		}
	}
}
