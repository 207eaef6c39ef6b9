/*
 * Rebuilds the working Access databases for an exam and opens one of them. First it repeatedly
 * asks any attached Access application to quit and save, for up to five seconds, closes a process
 * and starts a new Access instance through COM. When question is 0, every project and its tasks
 * lose their grading state, each numbered folder is deleted and recreated, and its file is
 * prepared from a source built from the exam id; question 1 is then opened. Otherwise only the
 * requested question is rebuilt, and only when a reset is forced or its folder or file is missing.
 * The shared AccessApplication field and the project list at StateHolder.ResultIndex carry this
 * state.
 */
using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Office.Interop.Access;
namespace Validation {
	internal partial class ExcelGrader {
		public Application AccessApplication;
		public void PrepareExam16508(object examId, object questionNumber, object forceReset) {
			int question = 0;
			bool reset = false;
			// A value that fails to parse leaves question at 0, so it leads into the full rebuild
			// of every project.
			int.TryParse(questionNumber.ToString(), out question);
			bool.TryParse(forceReset.ToString(), out reset);
			AttachAccess(ref AccessApplication);
			Stopwatch quitTimer = new Stopwatch();
			quitTimer.Start();
			// Each pass quits the attached instance and then reattaches, so the loop keeps going
			// while another instance is found. Exceptions are swallowed, so the only ways out are
			// a null field or the 5000 ms limit.
			while (AccessApplication != null && quitTimer.ElapsedMilliseconds < 5000L) {
				try {
					((_Application)AccessApplication).Quit(AcQuitOption.acQuitSaveAll);
					AccessApplication = null;
					AttachAccess(ref AccessApplication);
				} catch {
				}
			}
			MaintenanceRunner.CloseProcess(StringTable.Decode(114134));
			AccessApplication = (Application)Activator.CreateInstance(Type.GetTypeFromProgID(StringTable.Decode(227817), true));
			var projects = DynamicBinder.Entries[StateHolder.ResultIndex].Projects;
			if (question == 0 && projects != null) {
				for (int i = 0; i < projects.Count; i++) {
					var project = projects[i];
					project.Grade = 0;
					project.UserAnswer = false;
					project.Attempted = false;
					project.Graded = false;
					for (int j = 0; j < project.Tasks.Count; j++) {
						project.Tasks[j].Grade = 0;
						project.Tasks[j].Viewed = false;
						project.Tasks[j].Completed = false;
						project.Tasks[j].Review = false;
					}
					// Folders are numbered from 1, so the project at index 0 uses the suffix "1".
					string folder = string.Concat(StateHolder.DatabasePath, StringTable.Decode(732088), (i + 1).ToString());
					Stopwatch deleteTimer = new Stopwatch();
					deleteTimer.Start();
					// Retries for up to 4000 ms. The 300 ms wait runs only after a Delete call
					// that did not throw.
					while (Directory.Exists(folder) && deleteTimer.ElapsedMilliseconds < 4000L) {
						try {
							Directory.Delete(folder, true);
							MaintenanceRunner.Wait(300);
						} catch {
						}
					}
					deleteTimer.Stop();
					// If the folder outlives the timeout, a message is shown, but the rebuild
					// still goes on.
					if (Directory.Exists(folder)) {
						System.Windows.MessageBox.Show(string.Concat(StateHolder.Texts[428], folder), StateHolder.Texts[1], System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
					}
					try {
						Directory.CreateDirectory(folder);
					} catch {
					}
					string file = string.Concat(folder, StringTable.Decode(33990));
					// A project with an empty Filename gets a name built from its 1-based number.
					if (project.Filename != "") {
						file = string.Concat(file, project.Filename, StringTable.Decode(115531));
					} else {
						file = string.Concat(file, StringTable.Decode(36430), (i + 1).ToString(), StringTable.Decode(115531));
					}
					DynamicBinder.PrepareFile(string.Concat(new string[] { StringTable.Decode(754671), examId != null ? examId.ToString() : null, StringTable.Decode(752290), (i + 1).ToString(), StringTable.Decode(115531) }), file, false, false, false, false);
					// The two shared files are prepared only while handling projects 1 and 4. With
					// fewer than four projects, the second one is never prepared.
					if (i + 1 == 1) {
						DynamicBinder.PrepareFile(StringTable.Decode(754692), string.Concat(StateHolder.DatabasePath, StringTable.Decode(754741)), false, false, false, false);
					}
					if (i + 1 == 4) {
						DynamicBinder.PrepareFile(StringTable.Decode(245042), string.Concat(StateHolder.DatabasePath, StringTable.Decode(245077)), false, false, false, false);
					}
				}
				// After the full rebuild, question 1 is marked attempted and opened. Any exception
				// here, such as one from an empty project list, is swallowed.
				try {
					question = 1;
					var first = projects[question - 1];
					first.Attempted = true;
					string firstFile = string.Concat(StateHolder.DatabasePath, StringTable.Decode(732088), question.ToString(), StringTable.Decode(33990));
					if (first.Filename != "") {
						firstFile = string.Concat(firstFile, first.Filename, StringTable.Decode(115531));
					} else {
						firstFile = string.Concat(firstFile, StringTable.Decode(36430), question.ToString(), StringTable.Decode(115531));
					}
					if (File.Exists(firstFile)) {
						OpenDatabase(firstFile, "");
					}
				} catch {
				}
			} else {
				string folder = string.Concat(StateHolder.DatabasePath, StringTable.Decode(732088), question.ToString());
				// A missing folder or file forces a rebuild even when forceReset was false.
				reset |= !Directory.Exists(folder);
				string file = string.Concat(folder, StringTable.Decode(33990));
				var project = projects[question - 1];
				if (project.Filename != "") {
					file = string.Concat(file, project.Filename, StringTable.Decode(115531));
				} else {
					file = string.Concat(file, StringTable.Decode(36430), question.ToString(), StringTable.Decode(115531));
				}
				reset |= !File.Exists(file);
				// The project is marked attempted whether or not it is rebuilt.
				project.Attempted = true;
				if (reset) {
					project.UserAnswer = false;
					project.Grade = 0;
					project.Graded = false;
					for (int j = 0; j < project.Tasks.Count; j++) {
						project.Tasks[j].Grade = 0;
					}
					for (int j = 0; j < project.Tasks.Count; j++) {
						project.Tasks[j].Viewed = false;
						project.Tasks[j].Completed = false;
						project.Tasks[j].Review = false;
					}
					Stopwatch deleteTimer = new Stopwatch();
					deleteTimer.Start();
					while (Directory.Exists(folder) && deleteTimer.ElapsedMilliseconds < 4000L) {
						try {
							Directory.Delete(folder, true);
							MaintenanceRunner.Wait(300);
						} catch {
						}
					}
					deleteTimer.Stop();
					if (Directory.Exists(folder)) {
						System.Windows.MessageBox.Show(string.Concat(StateHolder.Texts[428], folder), StateHolder.Texts[1], System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
					}
					try {
						Directory.CreateDirectory(folder);
					} catch {
					}
					// Mirrors the full rebuild, which prepares the shared files with questions 1
					// and 4. Here they are prepared before the question's own file.
					if (question == 1 || question == 0) {
						DynamicBinder.PrepareFile(StringTable.Decode(754692), string.Concat(StateHolder.DatabasePath, StringTable.Decode(754741)), false, false, false, false);
					}
					if (question == 4 || question == 0) {
						DynamicBinder.PrepareFile(StringTable.Decode(245042), string.Concat(StateHolder.DatabasePath, StringTable.Decode(245077)), false, false, false, false);
					}
					DynamicBinder.PrepareFile(string.Concat(new string[] { StringTable.Decode(754671), examId != null ? examId.ToString() : null, StringTable.Decode(752290), question.ToString(), StringTable.Decode(115531) }), file, false, false, false, false);
				}
				// Opens the file whether or not it was rebuilt, as long as it exists. Failures are
				// swallowed.
				try {
					if (File.Exists(file)) {
						OpenDatabase(file, "");
					}
				} catch {
				}
			}
		}
	}
}
