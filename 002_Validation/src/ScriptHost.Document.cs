namespace Validation
{
	internal partial class ScriptHost
	{
		/// <summary>
		/// The documents the scripted host has open, reached late-bound: the checks read them by
		/// member name. They are static fields because the checks pass them by ref.
		/// </summary>
		public static object Document2;
		public static object Primary;
		public static object Cache;
	}
}
