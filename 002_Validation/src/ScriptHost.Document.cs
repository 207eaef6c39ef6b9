namespace Validation
{
	internal partial class ScriptHost
	{
		/// <summary>
		/// What the checks read of the scripted host, late-bound by member name: the host itself
		/// (Cache), its active document (Document2) and the document taken from the host (Primary).
		/// They are static fields because the checks pass them by ref.
		/// </summary>
		public static object Document2;
		public static object Primary;
		public static object Cache;

		/// <summary>The ProgID the scripted host is registered under (the setting ScriptHostProgId).</summary>
		public static string ProgId;

		/// <summary>
		/// Before a check, keeps what is held and takes the rest from the running host: the host
		/// (Marshal.GetActiveObject of ProgId) into Cache, its active document into Document2, and
		/// into Primary the member of the host ColorRuleChecker takes it from. A host that is not
		/// running, or lacks a member, leaves the rest as it is.
		/// </summary>
		public static void TakeRunning()
		{
			try
			{
				if (Cache == null) Cache = System.Runtime.InteropServices.Marshal.GetActiveObject(ProgId);
				if (Document2 == null) Document2 = ((dynamic)Cache).ActiveDocument;
				if (Primary == null) Primary = DynamicMembers.Get(Cache, StringTable.Decode(DynamicMembers.Get(Cache, StringTable.Decode(956920)).ToString().ToLower().Contains(StringTable.Decode(956995).ToLower()) ? 955714 : 957018));
			}
			catch
			{
			}
		}
	}
}
