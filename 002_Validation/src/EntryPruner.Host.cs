using System;
using System.Collections.Generic;
using System.Linq;

namespace Validation
{
	internal partial class EntryPruner
	{
		/// <summary>
		/// The editor RunCommand drives, reached late-bound; null while none is started.
		/// </summary>
		public static dynamic PhotoshopApp;

		/// <summary>
		/// The folder the exercise files are opened from; PrepareHost sets it.
		/// </summary>
		private static string WorkFolder = "";

		/// <summary>
		/// Commands that need no editor, and commands that start it as a separate process. RunCommand
		/// rebuilds both on every call.
		/// </summary>
		private static int[] NoHostCommands;
		private static int[] ExternalCommands;

		/// <summary>
		/// Commands that get PrepareChecks before the editor is prepared.
		/// </summary>
		private static int[] PrunedCommands;

		/// <summary>
		/// The values a command sets up for its checks, by name: the reference value, the value
		/// drawn for this run and the unit text. EntryCount is how many are in use.
		/// </summary>
		public static Dictionary<string, object[]> Entries;
		public static int EntryCount;

		/// <summary>
		/// Starts the editor. Returns null when it cannot be created.
		/// </summary>
		private static dynamic CreatePhotoshop()
		{
			try
			{
				return new Photoshop.Application();
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Reading Name is the liveness probe RunCommand also uses: an editor that has exited or
		/// hung fails it.
		/// </summary>
		private static bool IsPhotoshopResponsive(dynamic application)
		{
			try
			{
				string name = application.Name;
				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Applies the setup script to the editor.
		/// </summary>
		private static void ConfigurePhotoshop(dynamic application, string setupScript)
		{
			application.DoJavaScript(setupScript);
		}

		/// <summary>
		/// Makes the named art layer of the active document the active layer, moves it by the
		/// horizontal and vertical offsets when they are given, and sets its blend mode.
		/// </summary>
		private static void AdjustLayer(dynamic application, string layerName, string horizontal, string vertical, int blendMode)
		{
			dynamic layer = application.ActiveDocument.ArtLayers[layerName];
			application.ActiveDocument.ActiveLayer = layer;
			if (horizontal != "" || vertical != "")
			{
				layer.Translate(horizontal, vertical);
			}
			layer.BlendMode = blendMode;
		}

		/// <summary>
		/// Sets the folder the exercise files are opened from.
		/// </summary>
		private static void PrepareHost()
		{
			WorkFolder = StateHolder.DatabasePath + StringTable.Decode(145648);
		}

		/// <summary>
		/// Starts an empty set of check entries for the command.
		/// </summary>
		private static void PrepareChecks()
		{
			Entries = new Dictionary<string, object[]>();
			EntryCount = 0;
		}

		/// <summary>
		/// Drops the entries whose drawn value equals the reference value, since they ask for no
		/// change, and counts the ones left.
		/// </summary>
		public static void PruneUnusedEntries()
		{
			if (Entries == null)
			{
				return;
			}
			foreach (string name in Entries.Keys.ToList())
			{
				object[] entry = Entries[name];
				if (Convert.ToDouble(entry[0]) == Convert.ToDouble(entry[1]))
				{
					Entries.Remove(name);
				}
			}
			EntryCount = Entries.Count;
		}

		/// <summary>
		/// Ends a command: the memory the preparation used is given back.
		/// </summary>
		private static void FinishCommand()
		{
			MemoryCleaner.Refresh();
		}
	}
}
