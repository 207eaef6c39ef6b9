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

		/// <summary>
		/// Which edition of the host is installed; CheckAddinSetup, the variant choice and the checks
		/// that name an archive read it.
		/// </summary>
		public static ScriptHost.HostKind Mode;
	}
}
