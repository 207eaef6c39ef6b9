/*
 * Declares a mutable struct of seven public fields, nested in DynamicCallSites2.
 */
namespace Validation
{
	internal partial class DynamicCallSites2
	{
		public struct CandidateResult
		{
			public string Title;

			public double Rating;

			public string Author;

			/// <summary>
			/// Copying the struct copies only this array reference, so the copies share one array.
			/// </summary>
			public string[] Tags;

			public int Level;

			public int[] Codes;

			public string Note;
		}
	}
}
