/*
 * Pairs a text name with a double-precision number as a public-field struct.
 */
namespace Validation
{
	internal partial class DynamicCallSites2
	{
		/// <summary>
		/// A default instance has a null Name and a Value of zero.
		/// </summary>
		public struct NamedValue
		{
			public string Name;

			public double Value;
		}
	}
}
