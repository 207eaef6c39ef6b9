/*
 * Two field-only value types nested in DynamicCallSites; being structs, they copy on assignment.
 */
namespace Validation
{
	internal partial class DynamicCallSites
	{
		public struct ChartRecord
		{
			public string Label;
			public int Value;
		}
		public struct ChartSeriesInfo
		{
			public string Title;
			public string Axis;
			public string Series;
			public string Footer;
		}
	}
}
