/*
 * Grades one of six Access database projects by finding the student's database in a running Access
 * instance, or opening it from disk in a new instance, and then probing its tables, queries,
 * relations, forms, reports and nearby files through DAO, ADO and DoCmd. The project number picks
 * a switch case. Each case builds a settings table whose row is chosen by
 * StateHolder.AccessVersion and supplies object names and expected values by position. When a
 * database is available, each task grade in DynamicBinder.Entries[StateHolder.ResultIndex] is set
 * to 0 and raised to 1 only when all of its checks pass. The project grade is then the number of
 * tasks with a positive grade.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Access = Microsoft.Office.Interop.Access;
using Dao = Microsoft.Office.Interop.Access.Dao;

namespace Validation
{
	internal partial class ExcelGrader {
		/// <summary>
		/// Results are written into the shared DynamicBinder entry and not returned; every path
		/// returns 0. projectNumber is 1-based: it picks the case and, minus one, the Projects
		/// index used throughout.
		/// </summary>
		private int GradeExam16508(int variant, int projectNumber) {
			Dao.Databases databases = null;
			Dao.Database database = null;
			// AttachAccess fills AccessApplication with a running instance if it finds one; when
			// none is found the field stays null and the search loop below is skipped.
			AttachAccess(ref AccessApplication);
			System.Diagnostics.Stopwatch stopwatch = new System.Diagnostics.Stopwatch();
			stopwatch.Start();
			// The search is bounded by about five seconds of wall time. An exception in an
			// iteration is swallowed and the loop tries again until the time runs out or
			// AccessApplication becomes null.
			while (AccessApplication != null && stopwatch.ElapsedMilliseconds < 5000L) {
				try {
					databases = AccessApplication.DBEngine.Workspaces[0].Databases;
					database = null;
					if (databases != null) {
						if (databases.Count > 0) {
							foreach (object item in databases) {
								Dao.Database candidate = item as Dao.Database;
								// A database matches when its lower-cased path contains a decoded
								// prefix followed by the project number, so project 3 looks for
								// that prefix plus "3". The first match in the collection wins.
								if (candidate.Name.ToLower().Contains(StringTable.Decode(732057) + projectNumber)) {
									database = candidate;
									break;
								}
							}
							// Leaves the outer while loop as soon as a match is held; otherwise
							// the instance is quit below and the next one is tried.
							if (database != null) {
								break;
							}
						}
					}
					// An instance that is open without the expected database is closed with all
					// changes saved, and the search moves on to the next running instance. If none
					// is found, AccessApplication stays null and the loop ends.
					if (database == null) {
						AccessApplication.Quit(Access.AcQuitOption.acQuitSaveAll);
						AccessApplication = null;
						AttachAccess(ref AccessApplication);
					}
				} catch {
				}
			}
			// Fallback when no running instance holds the database: a process is closed by name, a
			// new Access instance is created from a ProgID, and the file path is built from
			// StateHolder.DatabasePath, a decoded folder part and the project number.
			if (database == null) {
				MaintenanceRunner.CloseProcess(StringTable.Decode(114134));
				AccessApplication = (Access.Application) Activator.CreateInstance(Type.GetTypeFromProgID(StringTable.Decode(227817), true));
				try {
					string databasePath = StateHolder.DatabasePath + StringTable.Decode(732088) + projectNumber + StringTable.Decode(33990);
					// A non-empty recorded Filename for this project supplies the file name;
					// otherwise a decoded default name plus the project number is used. Both
					// branches add the same extension.
					if (DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Filename != "") {
						databasePath = databasePath + DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Filename + StringTable.Decode(115531);
					} else {
						databasePath += StringTable.Decode(36430) + projectNumber + StringTable.Decode(115531);
					}
					// If the file is missing, or opening it throws, database stays null, so the
					// case below skips its task checks.
					if (File.Exists(databasePath)) {
						OpenDatabase(databasePath, "");
						database = AccessApplication.CurrentDb();
					}
				} catch {
				}
			}
			// settings maps each version key to an object array that is read by position, so an
			// index must keep its meaning across the rows of one case. The row under the first key
			// holds only an empty string.
			Dictionary<string, object[]> settings = null;
			switch (projectNumber) {
				case 1:
					settings = new Dictionary<string, object[]>();
					settings.Add(StringTable.Decode(1986), new object [] {""});
					settings.Add(StringTable.Decode(36425), new object [] {StringTable.Decode(732135), 5900, StringTable.Decode(732148), StringTable.Decode(732167), StringTable.Decode(732178), StringTable.Decode(732178), StringTable.Decode(732191), StringTable.Decode(732256), StringTable.Decode(173601)});
					settings.Add(StringTable.Decode(17179), new object [] {StringTable.Decode(115459), 5900, StringTable.Decode(732285), StringTable.Decode(115444), StringTable.Decode(732306), StringTable.Decode(732306), StringTable.Decode(732325), StringTable.Decode(732398), StringTable.Decode(115444)});
					if (database != null) {
						Dao.TableDef tableDef = null;
						try {
							// Reads Databases[0] of workspace 0 rather than the matched database
							// variable. A failed lookup is swallowed and leaves tableDef null, so
							// tasks 0 and 1 stay at 0.
							tableDef = AccessApplication.DBEngine.Workspaces[0].Databases[0].TableDefs[settings[StateHolder.AccessVersion][0]];
						} catch {
						}
						DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 0;
						if (tableDef != null) {
							// Task 0 needs the record count to equal index 1 exactly, 5900 in both
							// filled rows; 5899 or 5901 fails.
							if (tableDef.RecordCount == (int) settings[StateHolder.AccessVersion][1]) {
								DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 1;
							}
						}
						DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 0;
						if (tableDef != null) {
							// The table is opened in datasheet view only so that
							// Screen.ActiveDatasheet refers to it for the sort check.
							AccessApplication.DoCmd.OpenTable(tableDef.Name, Access.AcView.acViewNormal, Access.AcOpenDataMode.acEdit);
							// The OrderBy text, with two decoded substrings removed, must equal
							// the table name, a decoded separator and the field name in index 2,
							// and the sort must also be applied on load.
							if (AccessApplication.Screen.ActiveDatasheet.OrderBy.Replace(StringTable.Decode(38083), "").Replace(StringTable.Decode(38086), "") == settings[StateHolder.AccessVersion][0].ToString() + StringTable.Decode(1005) + settings[StateHolder.AccessVersion][2].ToString()) {
								if (AccessApplication.Screen.ActiveDatasheet.OrderByOnLoad) {
									DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 1;
								}
							}
							// Closed without saving, so the probe's own opening of the table is
							// not saved into the file.
							AccessApplication.DoCmd.Close(Access.AcObjectType.acTable, tableDef.Name, Access.AcCloseSave.acSaveNo);
						}
						DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 0;
						// Task 2 passes on the first relation whose foreign table, primary table,
						// first field pair and Attributes value (16777216) all match. An exception
						// on one relation skips only that relation.
						foreach (Dao.Relation relation in AccessApplication.DBEngine.Workspaces[0].Databases[0].Relations) {
							try {
								if (relation.ForeignTable == settings[StateHolder.AccessVersion][0].ToString()) {
									if (relation.Table == settings[StateHolder.AccessVersion][3].ToString()) {
										if (relation.Fields[0].Name == settings[StateHolder.AccessVersion][4].ToString()) {
											if (relation.Fields[0].ForeignName == settings[StateHolder.AccessVersion][5].ToString()) {
												if (relation.Attributes == 16777216) {
													DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 1;
													break;
												}
											}
										}
									}
								}
							} catch {
							}
						}
						DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 0;
						try {
							// Task 3 looks up a query named by joining index 3 and index 0. Only
							// the start and end of the trimmed SQL are compared, so any text
							// between them is accepted.
							string queryText = AccessApplication.DBEngine.Workspaces[0].Databases[0].QueryDefs[(object) (settings[StateHolder.AccessVersion][3].ToString() + settings[StateHolder.AccessVersion][0].ToString())].SQL.Trim();
							if (queryText.StartsWith(settings[StateHolder.AccessVersion][6].ToString())) {
								if (queryText.EndsWith(settings[StateHolder.AccessVersion][7].ToString())) {
									DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 1;
								}
							}
						} catch {
						}
						DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 0;
						try {
							// The form is opened in design view, and Forms[0] is taken as that
							// form, which holds only while no other form is open.
							AccessApplication.DoCmd.OpenForm(settings[StateHolder.AccessVersion][0], Access.AcFormView.acDesign, Type.Missing, Type.Missing, Access.AcFormOpenDataMode.acFormPropertySettings, Access.AcWindowMode.acWindowNormal, Type.Missing);
							Access.Form form = AccessApplication.Forms[0];
							// The text box named by index 2 must have the decoded default value;
							// if the control is missing or not a text box, the exception leaves
							// task 4 at 0.
							if ((form.Controls[settings[StateHolder.AccessVersion][2]] as Access.TextBoxClass).DefaultValue == StringTable.Decode(206959)) {
								foreach (Access.Control control in form.get_Section(0).Controls) {
									Access.ComboBoxClass comboBox = control as Access.ComboBoxClass;
									if (comboBox != null) {
										// Only the first combo box in section 0 is judged; on any
										// failed check the loop breaks with grade 0. It must be
										// bound to index 5, limit input to its list, have two
										// columns, have widths that start with one decoded value
										// or end with another (either one is enough), and a row
										// source ending in decoded text around the table name in
										// index 3.
										if (!(comboBox.ControlSource == settings[StateHolder.AccessVersion][5].ToString()) || !comboBox.LimitToList || comboBox.ColumnCount != 2 || (!(comboBox.ColumnWidths.StartsWith(StringTable.Decode(45145))) && !(comboBox.ColumnWidths.EndsWith(StringTable.Decode(45173)))) || !(comboBox.RowSource.Trim().EndsWith(StringTable.Decode(732437) + settings[StateHolder.AccessVersion][3].ToString() + StringTable.Decode(20218)))) {
											break;
										}
										DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 1;
										break;
									}
								}
							}
							AccessApplication.DoCmd.Close(Access.AcObjectType.acForm, settings[StateHolder.AccessVersion][0], Access.AcCloseSave.acSavePrompt);
						} catch {
						}
						DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 0;
						try {
							// Task 5 opens whichever report is first in AllReports, so the result
							// depends on the collection's order when more than one report exists.
							AccessApplication.DoCmd.OpenReport(AccessApplication.CurrentProject.AllReports[0].Name, Access.AcView.acViewDesign, Type.Missing, Type.Missing, Access.AcWindowMode.acWindowNormal, Type.Missing);
							Access.Report report = AccessApplication.Reports[0];
							// The report must have exactly 11 controls, sort on load, and have no
							// controls in section 5.
							if (report.Controls.Count == 11) {
								if (report.OrderByOnLoad) {
									if (report.get_Section(5).Controls.Count == 0) {
										DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 1;
									}
								}
							}
							AccessApplication.DoCmd.Close(Access.AcObjectType.acReport, AccessApplication.CurrentProject.AllReports[0].Name, Access.AcCloseSave.acSavePrompt);
						} catch {
						}
						// The total counts passing tasks, so six passing tasks give a project
						// grade of 6; it is reset first so that repeated grading does not add up.
						DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade = 0;
						foreach (DynamicBinder.MOS2016_TASK task in DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks) {
							if (task.Grade > 0) {
								DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade += 1;
							}
						}
					}
					break;
				case 2:
					settings = new Dictionary<string, object[]>();
					settings.Add(StringTable.Decode(1986), new object [] {""});
					settings.Add(StringTable.Decode(36425), new object [] {StringTable.Decode(732448), StringTable.Decode(732463), StringTable.Decode(732478), StringTable.Decode(38319), StringTable.Decode(71521), StringTable.Decode(732491), StringTable.Decode(230423), 64, 86, StringTable.Decode(732506), StringTable.Decode(732774), 856, StringTable.Decode(71182), StringTable.Decode(733042)});
					settings.Add(StringTable.Decode(17179), new object [] {StringTable.Decode(732448), StringTable.Decode(733059), StringTable.Decode(146953), StringTable.Decode(38407), StringTable.Decode(71521), StringTable.Decode(71532), StringTable.Decode(733076), 64, 86, StringTable.Decode(733093), StringTable.Decode(733357), 856, StringTable.Decode(733621), StringTable.Decode(73329)});
					if (database != null) {
						// objectName joins index 3 and index 6 and names the report, the form and
						// the file that tasks 2 to 4 check.
						string objectName = settings[StateHolder.AccessVersion][3].ToString() + settings[StateHolder.AccessVersion][6].ToString();
						DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 0;
						try {
							ADODB.Recordset recordset = null;
							object recordsAffected = null;
							// Task 0 runs three ADO queries in a chain on the project's
							// AccessConnection. Each later query embeds a field value read from
							// the previous recordset, so their order cannot change.
							ADODB.Connection connection = AccessApplication.CurrentProject.AccessConnection;
							recordset = connection.Execute(StringTable.Decode(114301) + settings[StateHolder.AccessVersion][0] + StringTable.Decode(114455), out recordsAffected, -1);
							int first = 0;
							first = Convert.ToInt32(recordset.Fields[StringTable.Decode(114482)].Value);
							// The first query, and then the second, must each return exactly 1 in
							// the decoded count field; any other value stops the chain with grade
							// 0.
							if (first == 1) {
								recordset = connection.Execute(StringTable.Decode(114497) + settings[StateHolder.AccessVersion][1] + StringTable.Decode(114633) + recordset.Fields[StringTable.Decode(26957)].Value.ToString() + StringTable.Decode(114678), out recordsAffected, -1);
								first = Convert.ToInt32(recordset.Fields[StringTable.Decode(114482)].Value);
								if (first == 1) {
									recordset = connection.Execute(StringTable.Decode(114703) + recordset.Fields[StringTable.Decode(26957)].Value.ToString() + StringTable.Decode(202239), out recordsAffected, -1);
									first = Convert.ToInt32(recordset.Fields[StringTable.Decode(114812)].Value);
									recordset.MoveNext();
									// The third query must return exactly two rows, so EOF has to
									// be true after two MoveNext calls.
									int second = Convert.ToInt32(recordset.Fields[StringTable.Decode(114812)].Value);
									recordset.MoveNext();
									if (recordset.EOF) {
										// The two values must be 64 and 86 in either order: 86
										// then 64 also passes, while 64, 86 and a third row fails
										// at the EOF test.
										if (first == (int) settings[StateHolder.AccessVersion][7] && second == (int) settings[StateHolder.AccessVersion][8] || first == (int) settings[StateHolder.AccessVersion][8] && second == (int) settings[StateHolder.AccessVersion][7]) {
											DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 1;
										}
									}
								}
							}
						} catch {
						}
						DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 0;
						try {
							// Task 1 strips the qualifier prefixes built from index 2 and index 6
							// with a decoded separator, normalizes the SQL, and accepts either of
							// two expected forms in index 9 or index 10.
							string queryText = DynamicCallSites2.NormalizeSql(AccessApplication.DBEngine.Workspaces[0].Databases[0].QueryDefs[(object) (settings[StateHolder.AccessVersion][2].ToString() + settings[StateHolder.AccessVersion][6].ToString())].SQL.Trim().Replace(settings[StateHolder.AccessVersion][2].ToString() + StringTable.Decode(1005), "").Replace(settings[StateHolder.AccessVersion][6].ToString() + StringTable.Decode(1005), ""));
							if (queryText == settings[StateHolder.AccessVersion][9].ToString() || queryText == settings[StateHolder.AccessVersion][10].ToString()) {
								DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 1;
							}
						} catch {
						}
						DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 0;
						// Task 2 checks a file named from StateHolder.DatabasePath, a decoded
						// infix, objectName and a decoded extension. Its text, split on a decoded
						// marker around objectName with empty pieces dropped, must give exactly
						// 856 pieces (index 11).
						if (File.Exists(StateHolder.DatabasePath + StringTable.Decode(80699) + settings[StateHolder.AccessVersion][3].ToString() + settings[StateHolder.AccessVersion][6].ToString() + StringTable.Decode(315968))) {
							if (File.ReadAllText(StateHolder.DatabasePath + StringTable.Decode(80699) + objectName + StringTable.Decode(315968)).Split(new string [] {StringTable.Decode(30171) + objectName + StringTable.Decode(182540)}, StringSplitOptions.RemoveEmptyEntries).Length == (int) settings[StateHolder.AccessVersion][11]) {
								DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 1;
							}
						}
						DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 0;
						try {
							AccessApplication.DoCmd.OpenReport(AccessApplication.CurrentProject.AllReports[objectName].Name, Access.AcView.acViewDesign, Type.Missing, Type.Missing, Access.AcWindowMode.acWindowNormal, Type.Missing);
							Access.Report report = AccessApplication.Reports[objectName];
							// Task 3 needs section 1 of the report to have BackColor 14410725 and
							// its first control to be a label with the decoded font; if the first
							// control is not a label, the cast throws and the task stays at 0.
							if (report.get_Section(1).BackColor == 14410725) {
								if (((Access.LabelClass) report.get_Section(1).Controls[0]).FontName == StringTable.Decode(116541)) {
									DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 1;
								}
							}
							AccessApplication.DoCmd.Close(Access.AcObjectType.acReport, objectName, Access.AcCloseSave.acSavePrompt);
						} catch {
						}
						DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 0;
						try {
							AccessApplication.DoCmd.OpenForm(objectName, Access.AcFormView.acDesign, Type.Missing, Type.Missing, Access.AcFormOpenDataMode.acFormPropertySettings, Access.AcWindowMode.acWindowNormal, Type.Missing);
							Access.Form form = AccessApplication.Forms[0];
							// Task 4 needs both the form's DefaultView to be 2 and its alternate
							// datasheet row color to be 967423.
							if (form.DefaultView == 2 && form.DatasheetAlternateBackColor == 967423) {
								DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 1;
							}
							AccessApplication.DoCmd.Close(Access.AcObjectType.acForm, objectName, Access.AcCloseSave.acSavePrompt);
						} catch {
						}
						DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 0;
						try {
							AccessApplication.DoCmd.OpenForm(settings[StateHolder.AccessVersion][3], Access.AcFormView.acDesign, Type.Missing, Type.Missing, Access.AcFormOpenDataMode.acFormPropertySettings, Access.AcWindowMode.acWindowNormal, Type.Missing);
							Access.Form form = AccessApplication.Forms[0];
							// Task 5 needs exactly 9 controls on the form and 8 in section 0, and
							// only the first subform found in section 0 is judged.
							if (form.Controls.Count == 9) {
								if (form.get_Section(0).Controls.Count == 8) {
									foreach (Access.Control control in form.get_Section(0).Controls) {
										Access.SubFormClass subForm = control as Access.SubFormClass;
										if (subForm != null) {
											// The subform must show objectName, and its child link
											// fields, with a decoded substring removed, must join
											// index 13 and index 12 in either order. The master
											// link fields must match the raw child text exactly.
											if (!(subForm.SourceObject == objectName) || (!(subForm.LinkChildFields.Replace(StringTable.Decode(20218), "") == settings[StateHolder.AccessVersion][13].ToString() + settings[StateHolder.AccessVersion][12].ToString()) && !(subForm.LinkChildFields.Replace(StringTable.Decode(20218), "") == settings[StateHolder.AccessVersion][12].ToString() + settings[StateHolder.AccessVersion][13].ToString()) || !(subForm.LinkMasterFields == subForm.LinkChildFields))) {
												break;
											}
											DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 1;
											break;
										}
									}
								}
							}
							AccessApplication.DoCmd.Close(Access.AcObjectType.acForm, settings[StateHolder.AccessVersion][3], Access.AcCloseSave.acSavePrompt);
						} catch {
						}
					}
					// This total is computed outside the database check, so when no database was
					// found it is computed from the grades the tasks already hold.
					DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade = 0;
					foreach (DynamicBinder.MOS2016_TASK task in DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks) {
						if (task.Grade > 0) {
							DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade += 1;
						}
					}
					break;
				case 3:
					settings = new Dictionary<string, object[]>();
					settings.Add(StringTable.Decode(1986), new object [] {""});
					settings.Add(StringTable.Decode(36425), new object [] {StringTable.Decode(733636), StringTable.Decode(733649), StringTable.Decode(114267), StringTable.Decode(733674), StringTable.Decode(733687), StringTable.Decode(733698)});
					settings.Add(StringTable.Decode(17179), new object [] {StringTable.Decode(145635), StringTable.Decode(141882), StringTable.Decode(114267), StringTable.Decode(733674), StringTable.Decode(733709), StringTable.Decode(733724)});
					if (database != null) {
						DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 0;
						// Task 0 passes only when the project has no reports at all; one remaining
						// report gives 0.
						if (AccessApplication.CurrentProject.AllReports.Count == 0) {
							DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 1;
						}
						DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 0;
						try {
							// Task 1 needs the field in index 3 of the table in index 0 to have
							// Size 6 and be Required; a missing table or field is caught and gives
							// 0.
							if (AccessApplication.DBEngine.Workspaces[0].Databases[0].TableDefs[settings[StateHolder.AccessVersion][0]].Fields[settings[StateHolder.AccessVersion][3]].Size == 6) {
								if (AccessApplication.DBEngine.Workspaces[0].Databases[0].TableDefs[settings[StateHolder.AccessVersion][0]].Fields[settings[StateHolder.AccessVersion][3]].Required) {
									DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 1;
								}
							}
						} catch {
						}
						DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 0;
						try {
							AccessApplication.DoCmd.OpenTable(settings[StateHolder.AccessVersion][1], Access.AcView.acViewNormal, Access.AcOpenDataMode.acEdit);
							// Task 2 reads a decoded property of the datasheet control named by
							// index 4 while the table in index 1 is open, and compares it as text
							// with a decoded value.
							if (DynamicCallSites.GetPropertyValue(AccessApplication.Screen.ActiveDatasheet.Controls[settings[StateHolder.AccessVersion][4]].Properties, StringTable.Decode(115890)).ToString() == StringTable.Decode(16461)) {
								DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 1;
							}
							AccessApplication.DoCmd.Close(Access.AcObjectType.acTable, settings[StateHolder.AccessVersion][1], Access.AcCloseSave.acSavePrompt);
						} catch {
						}
						DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 0;
						try {
							// Task 3 removes two decoded substrings from the query's SQL, splits
							// it into non-empty lines, and needs exactly four lines.
							string[] lines = AccessApplication.DBEngine.Workspaces[0].Databases[0].QueryDefs[settings[StateHolder.AccessVersion][2]].SQL.Replace(StringTable.Decode(16022), "").Replace(StringTable.Decode(16030), "").Split(new string [] {Environment.NewLine}, StringSplitOptions.RemoveEmptyEntries);
							if (lines.Length == 4) {
								if (String.Format(StringTable.Decode(733735), new object [] {settings[StateHolder.AccessVersion][0], settings[StateHolder.AccessVersion][1], settings[StateHolder.AccessVersion][2], settings[StateHolder.AccessVersion][4], settings[StateHolder.AccessVersion][5]}) == lines[2] + lines[3]) {
									DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 1;
								}
							}
						} catch {
						}
						DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 0;
						try {
							// The stamp uses the current time in a decoded format, so task 4
							// passes only if a file carrying the same stamp exists when grading
							// runs.
							string stamp = DateTime.Now.ToString(StringTable.Decode(132996));
							// The expected file name is derived from the open database's path by
							// putting a decoded part and the stamp before the extension and
							// replacing a second decoded substring.
							if (File.Exists(database.Name.Replace(StringTable.Decode(115531), StringTable.Decode(133017) + stamp + StringTable.Decode(115531)).Replace(StringTable.Decode(733838), StringTable.Decode(33990)))) {
								DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 1;
							}
						} catch {
						}
					}
					// Like the other cases the total is reset and recounted from the task grades,
					// here outside the database check.
					DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade = 0;
					foreach (DynamicBinder.MOS2016_TASK task in DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks) {
						if (task.Grade > 0) {
							DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade += 1;
						}
					}
					break;
				case 4:
					settings = new Dictionary<string, object[]>();
					settings.Add(StringTable.Decode(1986), new object [] {""});
					settings.Add(StringTable.Decode(36425), new object [] {StringTable.Decode(38319), StringTable.Decode(733875), StringTable.Decode(733892), StringTable.Decode(38243), 2, 3, 65, 1560, 65, StringTable.Decode(37875), StringTable.Decode(38015)});
					settings.Add(StringTable.Decode(17179), new object [] {StringTable.Decode(38407), StringTable.Decode(734136), StringTable.Decode(734169), StringTable.Decode(183222), 2, 1, 10, 1560, 10, StringTable.Decode(714692), StringTable.Decode(38026)});
					if (database != null) {
						// Tasks 0 and 1 share one scan of section 1 of the report in index 0, so
						// an exception anywhere in the scan ends the scan for both.
						DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 0;
						DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 0;
						try {
							AccessApplication.DoCmd.OpenReport(AccessApplication.CurrentProject.AllReports[settings[StateHolder.AccessVersion][0]].Name, Access.AcView.acViewDesign, Type.Missing, Type.Missing, Access.AcWindowMode.acWindowNormal, Type.Missing);
							foreach (Access.Control control in AccessApplication.Reports[settings[StateHolder.AccessVersion][0]].get_Section(1).Controls) {
								Access.ImageClass image = control as Access.ImageClass;
								if (image != null) {
									// Any image whose name contains a decoded part and whose
									// Picture equals a decoded value sets task 0; later controls
									// cannot clear it.
									if (image.Name.Contains(StringTable.Decode(134627))) {
										if (image.Picture == StringTable.Decode(734475)) {
											DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 1;
										}
									}
								}
								Access.TextBoxClass textBox = control as Access.TextBoxClass;
								if (textBox != null) {
									// Any text box bound to the decoded control source sets task
									// 1.
									if (textBox.ControlSource == StringTable.Decode(215313)) {
										DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 1;
									}
								}
							}
							AccessApplication.DoCmd.Close(Access.AcObjectType.acReport, settings[StateHolder.AccessVersion][0], Access.AcCloseSave.acSavePrompt);
						} catch {
						}
						DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 0;
						try {
							string[] lines = AccessApplication.DBEngine.Workspaces[0].Databases[0].QueryDefs[settings[StateHolder.AccessVersion][1]].SQL.Split(new string [] {Environment.NewLine}, StringSplitOptions.RemoveEmptyEntries);
							if (DynamicCallSites2.SqlMatches(lines[0] + lines[2], settings[StateHolder.AccessVersion][2].ToString())) {
								DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 1;
							}
						} catch {
						}
						DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 0;
						try {
							AccessApplication.DoCmd.OpenForm(settings[StateHolder.AccessVersion][3], Access.AcFormView.acDesign, Type.Missing, Type.Missing, Access.AcFormOpenDataMode.acFormPropertySettings, Access.AcWindowMode.acWindowNormal, Type.Missing);
							Access.Form form = AccessApplication.Forms[0];
							// Task 3 needs the label in index 4 to sit left of index 6 (65 or 10
							// by row).
							if (((Access.LabelClass) form.Controls[settings[StateHolder.AccessVersion][4]]).Left < (int) settings[StateHolder.AccessVersion][6]) {
								// The combo box's Left must be within index 8 of the label's
								// Width: with the first row, Width 1500 and Left 1540 differ by
								// 40, which is under 65 and passes.
								if (Math.Abs(((Access.ComboBoxClass) form.Controls[settings[StateHolder.AccessVersion][5]]).Left - ((Access.LabelClass) form.Controls[settings[StateHolder.AccessVersion][4]]).Width) < (int) settings[StateHolder.AccessVersion][8]) {
									DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 1;
								}
							}
							AccessApplication.DoCmd.Close(Access.AcObjectType.acForm, settings[StateHolder.AccessVersion][3], Access.AcCloseSave.acSavePrompt);
						} catch {
						}
						DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 0;
						try {
							// Task 4 needs the field in index 10 of the table in index 9 to have
							// DAO type 12.
							if (AccessApplication.DBEngine.Workspaces[0].Databases[0].TableDefs[settings[StateHolder.AccessVersion][9]].Fields[settings[StateHolder.AccessVersion][10]].Type == 12) {
								DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 1;
							}
						} catch {
						}
					}
					DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade = 0;
					foreach (DynamicBinder.MOS2016_TASK task in DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks) {
						if (task.Grade > 0) {
							DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade += 1;
						}
					}
					break;
				case 5:
					settings = new Dictionary<string, object[]>();
					settings.Add(StringTable.Decode(1986), new object [] {""});
					settings.Add(StringTable.Decode(36425), new object [] {StringTable.Decode(734496), StringTable.Decode(734509), StringTable.Decode(734522), StringTable.Decode(734541), StringTable.Decode(734558), StringTable.Decode(734579), StringTable.Decode(734602), StringTable.Decode(438754), StringTable.Decode(734579), StringTable.Decode(734602), StringTable.Decode(734615), StringTable.Decode(734628) + Environment.NewLine + StringTable.Decode(734743) + Environment.NewLine, StringTable.Decode(116109), StringTable.Decode(734830), StringTable.Decode(734843) + Environment.NewLine + StringTable.Decode(735071) + Environment.NewLine + StringTable.Decode(735100) + Environment.NewLine});
					settings.Add(StringTable.Decode(17179), new object [] {StringTable.Decode(138032), StringTable.Decode(735149), StringTable.Decode(735164), StringTable.Decode(735185), StringTable.Decode(735208), StringTable.Decode(735231), StringTable.Decode(735149), StringTable.Decode(735254), StringTable.Decode(735231), StringTable.Decode(735149), StringTable.Decode(735275), StringTable.Decode(735302) + Environment.NewLine + StringTable.Decode(735425) + Environment.NewLine, StringTable.Decode(201006), StringTable.Decode(734830), StringTable.Decode(735518) + Environment.NewLine + StringTable.Decode(735782) + Environment.NewLine + StringTable.Decode(735813) + Environment.NewLine});
					if (database != null) {
						DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 0;
						try {
							// Task 0 needs the field in index 1 to have type 4 and Attributes 17,
							// and the fields in indexes 2 and 3 each to have type 7 and Size 8,
							// all in the table named by index 0.
							if (AccessApplication.DBEngine.Workspaces[0].Databases[0].TableDefs[settings[StateHolder.AccessVersion][0]].Fields[settings[StateHolder.AccessVersion][1]].Type == 4) {
								if (AccessApplication.DBEngine.Workspaces[0].Databases[0].TableDefs[settings[StateHolder.AccessVersion][0]].Fields[settings[StateHolder.AccessVersion][1]].Attributes == 17) {
									if (AccessApplication.DBEngine.Workspaces[0].Databases[0].TableDefs[settings[StateHolder.AccessVersion][0]].Fields[settings[StateHolder.AccessVersion][2]].Type == 7) {
										if (AccessApplication.DBEngine.Workspaces[0].Databases[0].TableDefs[settings[StateHolder.AccessVersion][0]].Fields[settings[StateHolder.AccessVersion][3]].Type == 7) {
											if (AccessApplication.DBEngine.Workspaces[0].Databases[0].TableDefs[settings[StateHolder.AccessVersion][0]].Fields[settings[StateHolder.AccessVersion][2]].Size == 8) {
												if (AccessApplication.DBEngine.Workspaces[0].Databases[0].TableDefs[settings[StateHolder.AccessVersion][0]].Fields[settings[StateHolder.AccessVersion][3]].Size == 8) {
													DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 1;
												}
											}
										}
									}
								}
							}
						} catch {
						}
						DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 0;
						try {
							// Task 1 checks the table in index 4: the field in index 5 needs type
							// 4 and Attributes 17, and the field in index 6 needs type 4.
							if (AccessApplication.DBEngine.Workspaces[0].Databases[0].TableDefs[settings[StateHolder.AccessVersion][4]].Fields[settings[StateHolder.AccessVersion][5]].Type == 4) {
								if (AccessApplication.DBEngine.Workspaces[0].Databases[0].TableDefs[settings[StateHolder.AccessVersion][4]].Fields[settings[StateHolder.AccessVersion][5]].Attributes == 17) {
									if (AccessApplication.DBEngine.Workspaces[0].Databases[0].TableDefs[settings[StateHolder.AccessVersion][4]].Fields[settings[StateHolder.AccessVersion][6]].Type == 4) {
										DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 1;
									}
								}
							}
						} catch {
						}
						DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 0;
						try {
							// Task 2 needs the fields in indexes 8 and 9 of the table in index 7
							// to have type 4.
							if (AccessApplication.DBEngine.Workspaces[0].Databases[0].TableDefs[settings[StateHolder.AccessVersion][7]].Fields[settings[StateHolder.AccessVersion][8]].Type == 4) {
								if (AccessApplication.DBEngine.Workspaces[0].Databases[0].TableDefs[settings[StateHolder.AccessVersion][7]].Fields[settings[StateHolder.AccessVersion][9]].Type == 4) {
									DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 1;
								}
							}
						} catch {
						}
						DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 0;
						try {
							// Task 3 removes the table name in index 0 joined to a decoded
							// separator, on either side, from the query's SQL before matching it
							// against the expected text in index 11.
							if (DynamicCallSites2.SqlMatches(AccessApplication.DBEngine.Workspaces[0].Databases[0].QueryDefs[settings[StateHolder.AccessVersion][10]].SQL.Replace(settings[StateHolder.AccessVersion][0].ToString() + StringTable.Decode(176617), "").Replace(StringTable.Decode(176617) + settings[StateHolder.AccessVersion][0].ToString(), ""), settings[StateHolder.AccessVersion][11].ToString())) {
								DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 1;
							}
						} catch {
						}
						DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 0;
						try {
							AccessApplication.DoCmd.OpenForm(settings[StateHolder.AccessVersion][7], Access.AcFormView.acDesign, Type.Missing, Type.Missing, Access.AcFormOpenDataMode.acFormPropertySettings, Access.AcWindowMode.acWindowNormal, Type.Missing);
							Access.Form form = AccessApplication.Forms[0];
							// The form needs exactly 15 controls and a record source equal to its
							// own name in index 7.
							if (form.Controls.Count == 15) {
								if (form.RecordSource == settings[StateHolder.AccessVersion][7].ToString()) {
									try {
										// Task 4 passes only when reading this control throws,
										// that is when the control named by index 12 is absent
										// from the form.
										var properties = form.Controls[settings[StateHolder.AccessVersion][12]].Properties;
									} catch {
										DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 1;
									}
								}
							}
							AccessApplication.DoCmd.Close(Access.AcObjectType.acForm, settings[StateHolder.AccessVersion][7], Access.AcCloseSave.acSavePrompt);
						} catch {
						}
						DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 0;
						try {
							// Task 5 compares the whole SQL of the query in index 13 with the
							// expected multi-line text in index 14.
							if (DynamicCallSites2.SqlMatches(AccessApplication.DBEngine.Workspaces[0].Databases[0].QueryDefs[settings[StateHolder.AccessVersion][13]].SQL, settings[StateHolder.AccessVersion][14].ToString())) {
								DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 1;
							}
						} catch {
						}
					}
					DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade = 0;
					foreach (DynamicBinder.MOS2016_TASK task in DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks) {
						if (task.Grade > 0) {
							DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade += 1;
						}
					}
					break;
				case 6:
					settings = new Dictionary<string, object[]>();
					settings.Add(StringTable.Decode(1986), new object [] {""});
					settings.Add(StringTable.Decode(36425), new object [] {StringTable.Decode(47443), StringTable.Decode(230423), StringTable.Decode(145579), StringTable.Decode(735866), StringTable.Decode(141556), StringTable.Decode(48231), StringTable.Decode(71182), StringTable.Decode(733042), StringTable.Decode(457714), StringTable.Decode(735889), StringTable.Decode(735898), StringTable.Decode(735907), StringTable.Decode(735934), StringTable.Decode(735951) + Environment.NewLine + StringTable.Decode(736161) + Environment.NewLine + StringTable.Decode(736417) + Environment.NewLine + StringTable.Decode(736472) + Environment.NewLine, StringTable.Decode(222427), StringTable.Decode(736521)});
					settings.Add(StringTable.Decode(17179), new object [] {StringTable.Decode(47519), StringTable.Decode(151609), StringTable.Decode(151609), StringTable.Decode(151622), StringTable.Decode(141577), StringTable.Decode(48231), StringTable.Decode(71334), StringTable.Decode(73329), StringTable.Decode(457714), StringTable.Decode(735889), StringTable.Decode(735898), StringTable.Decode(736540), StringTable.Decode(736567), StringTable.Decode(736588) + Environment.NewLine + StringTable.Decode(736818) + Environment.NewLine + StringTable.Decode(737068) + Environment.NewLine + StringTable.Decode(737129) + Environment.NewLine, StringTable.Decode(737190), StringTable.Decode(737217)});
					if (database != null) {
						ADODB.Connection connection = null;
						ADODB.Recordset recordset = null;
						object recordsAffected = null;
						// Tasks 0 uses an ADO connection to the current project, not the DAO
						// objects used by the other checks.
						connection = AccessApplication.CurrentProject.Connection;
						DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 0;
						int matches = 0;
						try {
							// The query text is a decoded prefix followed by index 3, and each
							// returned row is checked for three fields.
							recordset = connection.Execute(StringTable.Decode(100697) + settings[StateHolder.AccessVersion][3].ToString(), out recordsAffected, -1);
							while (!recordset.EOF) {
								if (recordset.Fields.Count == 3) {
									string fieldType = recordset.Fields[settings[StateHolder.AccessVersion][5]].Value.ToString();
									// A row counts when its type field holds one of three decoded
									// values, its name field matches the expected name for that
									// type, and a third field is not empty.
									if (fieldType == StringTable.Decode(16461) && recordset.Fields[settings[StateHolder.AccessVersion][6]].Value.ToString() == settings[StateHolder.AccessVersion][8].ToString() && recordset.Fields[settings[StateHolder.AccessVersion][7]].Value.ToString() != "") {
										matches++;
									} else if (fieldType == StringTable.Decode(38012) && recordset.Fields[settings[StateHolder.AccessVersion][6]].Value.ToString() == settings[StateHolder.AccessVersion][9].ToString() && recordset.Fields[settings[StateHolder.AccessVersion][7]].Value.ToString() != "") {
										matches++;
									} else if (fieldType == StringTable.Decode(37978) && recordset.Fields[settings[StateHolder.AccessVersion][6]].Value.ToString() == settings[StateHolder.AccessVersion][10].ToString() && recordset.Fields[settings[StateHolder.AccessVersion][7]].Value.ToString() != "") {
										matches++;
									}
								}
								recordset.MoveNext();
							}
							// matches counts rows rather than distinct kinds, so exactly three
							// qualifying rows are needed for task 0.
							if (matches == 3) {
								DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[0].Grade = 1;
							}
						} catch {
						}
						DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 0;
						try {
							// Task 1 reads a decoded property of the table in index 1 and compares
							// its trimmed text with index 11.
							if (AccessApplication.DBEngine.Workspaces[0].Databases[0].TableDefs[settings[StateHolder.AccessVersion][1]].Properties[StringTable.Decode(47460)].Value.ToString().Trim() == settings[StateHolder.AccessVersion][11].ToString()) {
								DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[1].Grade = 1;
							}
						} catch {
						}
						DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 0;
						try {
							// Task 2 compares the SQL of the query in index 12 with the four-line
							// text in index 13.
							if (DynamicCallSites2.SqlMatches(AccessApplication.DBEngine.Workspaces[0].Databases[0].QueryDefs[settings[StateHolder.AccessVersion][12]].SQL, settings[StateHolder.AccessVersion][13].ToString())) {
								DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[2].Grade = 1;
							}
						} catch {
						}
						DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 0;
						try {
							AccessApplication.DoCmd.OpenForm(settings[StateHolder.AccessVersion][0], Access.AcFormView.acDesign, Type.Missing, Type.Missing, Access.AcFormOpenDataMode.acFormPropertySettings, Access.AcWindowMode.acWindowNormal, Type.Missing);
							Access.Form form = AccessApplication.Forms[0];
							// Task 3 needs exactly 3 controls on the form, and section 1 must have
							// height 0 and no controls.
							if (form.Controls.Count == 3) {
								if (form.get_Section(1).Height == 0) {
									if (form.get_Section(1).Controls.Count == 0) {
										DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[3].Grade = 1;
									}
								}
							}
							AccessApplication.DoCmd.Close(Access.AcObjectType.acForm, settings[StateHolder.AccessVersion][0], Access.AcCloseSave.acSavePrompt);
						} catch {
						}
						DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 0;
						try {
							// matches restarts at 3 for task 4, gains one per page break in
							// section 6 and loses one per text box bound to, or label captioned
							// with, index 14; it must end at 4.
							matches = 3;
							// The report opened here has the same name as the query checked in
							// task 2.
							AccessApplication.DoCmd.OpenReport(AccessApplication.CurrentProject.AllReports[settings[StateHolder.AccessVersion][12]].Name, Access.AcView.acViewDesign, Type.Missing, Type.Missing, Access.AcWindowMode.acWindowNormal, Type.Missing);
							foreach (Access.Control control in AccessApplication.Reports[settings[StateHolder.AccessVersion][12]].Controls) {
								Access.PageBreakClass pageBreak = control as Access.PageBreakClass;
								if (pageBreak != null && pageBreak.Section == 6) {
									matches++;
								}
								Access.TextBoxClass textBox = control as Access.TextBoxClass;
								if (textBox != null) {
									if (textBox.ControlSource == settings[StateHolder.AccessVersion][14].ToString()) {
										matches--;
									}
								}
								Access.LabelClass label = control as Access.LabelClass;
								if (label != null) {
									if (label.Caption == settings[StateHolder.AccessVersion][14].ToString()) {
										matches--;
									}
								}
							}
							// One page break and no matching text or label gives 3 + 1 = 4 and
							// passes; two page breaks and one matching label gives 3 + 2 - 1 = 4
							// and passes too.
							if (matches == 4) {
								DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[4].Grade = 1;
							}
							AccessApplication.DoCmd.Close(Access.AcObjectType.acReport, settings[StateHolder.AccessVersion][12], Access.AcCloseSave.acSavePrompt);
						} catch {
						}
						DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 0;
						matches = 0;
						try {
							// Task 5 first needs a file named from StateHolder.DatabasePath, a
							// decoded part, index 2 and the extension; if it is missing, matches
							// stays 0.
							if (File.Exists(StateHolder.DatabasePath + StringTable.Decode(145648) + settings[StateHolder.AccessVersion][2].ToString() + StringTable.Decode(115531))) {
								for (int index = 0; index <= AccessApplication.DBEngine.Workspaces[0].Databases[0].TableDefs.Count - 1; index++) {
									// Only tables whose names appear anywhere in this settings row
									// are considered.
									if (Enumerable.Contains<object>(settings[StateHolder.AccessVersion], AccessApplication.DBEngine.Workspaces[0].Databases[0].TableDefs[index].Name)) {
										// A table counts when its Connect string contains the same
										// file path.
										if (AccessApplication.DBEngine.Workspaces[0].Databases[0].TableDefs[index].Connect.ToString().Contains(StateHolder.DatabasePath + StringTable.Decode(145648) + settings[StateHolder.AccessVersion][2]?.ToString() + StringTable.Decode(115531))) {
											matches++;
										}
									}
								}
							}
							// Exactly three such tables are needed; two or four give 0.
							if (matches == 3) {
								DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks[5].Grade = 1;
							}
						} catch {
						}
					}
					DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade = 0;
					foreach (DynamicBinder.MOS2016_TASK task in DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Tasks) {
						if (task.Grade > 0) {
							DynamicBinder.Entries[StateHolder.ResultIndex].Projects[projectNumber - 1].Grade += 1;
						}
					}
					break;
			}
			return 0;
		}
	}
}
