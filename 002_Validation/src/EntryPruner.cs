using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Threading;
using System.IO;
using System.Diagnostics;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using Microsoft.Win32;
using Outlook = Microsoft.Office.Interop.Outlook;
using System.Xml.Serialization;
using System.Diagnostics.Eventing.Reader;
using System.Reflection;
using System.Security.Policy;

namespace Validation
{
	internal partial class EntryPruner
	{
		/// <summary>
		/// Prepares the editor for one exercise command: detects the host version once, makes sure
		/// the matching helper is installed, starts or reuses the editor, opens the exercise file
		/// in its set state and brings the window to the front. It returns 0 on every path,
		/// including the early exit when the editor cannot be created.
		/// </summary>
		public static int RunCommand(int command)
		{
			// Detection runs only while HostVersion is still 0. If the version prefix matches none
			// of the known values, HostVersion stays 0 and detection runs again on the next call.
			if (StateHolder.HostVersion == 0)
			{
				if (Difficulty.CurrentHostMode == Difficulty.HostModeKind.Open)
				{
					// Refresh runs before the COM object is created, so detection starts from a
					// refreshed state.
					MemoryCleaner.Refresh();
					try
					{
						// The host-info object is created late-bound from a ProgID, and every
						// member is reached through reflection. Passing true to GetTypeFromProgID
						// makes an unregistered ProgID throw, which lands in the catch below.
						object hostInfo = Activator.CreateInstance(Type.GetTypeFromProgID(StringTable.Decode(1149798), true));
						string hostVersion = (string)InvokeComMember(GetComMember(hostInfo, StringTable.Decode(279759)), StringTable.Decode(182977));
						StateHolder.ToolPath = (string)InvokeComMember(GetComMember(hostInfo, StringTable.Decode(324520)), StringTable.Decode(182977)) + StringTable.Decode(1149758);
						StateHolder.ExecutablePath = (string)InvokeComMember(GetComMember(hostInfo, StringTable.Decode(324520)), StringTable.Decode(182977)) + StringTable.Decode(1143706);
						StateHolder.SettingsFolder = (string)InvokeComMember(GetComMember(hostInfo, StringTable.Decode(1149841)), StringTable.Decode(182977));
						// The reflected call splits the returned text on CR and LF. Only the first
						// line is tested for PlatformFlag, so an empty result would throw here and
						// be treated as a failed detection.
						string[] lines = (string[])InvokeComMember(InvokeComMember(GetComMember(hostInfo, StringTable.Decode(1149876)), StringTable.Decode(182977)), StringTable.Decode(199879), new char[] { '\r', '\n' });
						StateHolder.PlatformFlag = lines[0].Contains(StringTable.Decode(1149779));

						// Only the first two characters of the version string select the enum
						// value. The same two characters are also built into the helper package
						// name below, so the prefix and the package name must stay in step.
						string versionPrefix = MaintenanceRunner.Left(hostVersion, 2);
						if (versionPrefix == StringTable.Decode(1149786))
						{
							StateHolder.HostVersion = Difficulty.PrinterStates.Version1;
						}
						else if (versionPrefix == StringTable.Decode(321954))
						{
							StateHolder.HostVersion = Difficulty.PrinterStates.Version2;
						}
						else if (versionPrefix == StringTable.Decode(282810))
						{
							StateHolder.HostVersion = Difficulty.PrinterStates.Version3;
						}
						else if (versionPrefix == StringTable.Decode(324894))
						{
							StateHolder.HostVersion = Difficulty.PrinterStates.Version4;
						}
						else if (versionPrefix == StringTable.Decode(326905))
						{
							StateHolder.HostVersion = Difficulty.PrinterStates.Version5;
						}
						else if (versionPrefix == StringTable.Decode(718550))
						{
							StateHolder.HostVersion = Difficulty.PrinterStates.Version6;
						}
						else if (versionPrefix == StringTable.Decode(280894))
						{
							StateHolder.HostVersion = Difficulty.PrinterStates.Version7;
						}
						else if (versionPrefix == StringTable.Decode(274335))
						{
							StateHolder.HostVersion = Difficulty.PrinterStates.Version8;
						}
						else if (versionPrefix == StringTable.Decode(33252))
						{
							StateHolder.HostVersion = Difficulty.PrinterStates.Version9;
						}
						else if (versionPrefix == StringTable.Decode(421617))
						{
							StateHolder.HostVersion = Difficulty.PrinterStates.Version10;
						}
						else if (versionPrefix == StringTable.Decode(366867))
						{
							StateHolder.HostVersion = Difficulty.PrinterStates.Version11;
						}
						else if (versionPrefix == StringTable.Decode(274325))
						{
							StateHolder.HostVersion = Difficulty.PrinterStates.Version12;
						}
						else if (versionPrefix == StringTable.Decode(356994))
						{
							StateHolder.HostVersion = Difficulty.PrinterStates.Version13;
						}
						else if (versionPrefix == StringTable.Decode(350298))
						{
							StateHolder.HostVersion = Difficulty.PrinterStates.Version14;
						}

						// The package name embeds the two-character version prefix, so each host
						// version fetches its own helper file.
						string packageName = StringTable.Decode(1149911) + MaintenanceRunner.Left(hostVersion, 2) + StringTable.Decode(511311);
						string targetFolder = AppDomain.CurrentDomain.BaseDirectory;
						// A custom or shared root replaces the application folder as the install
						// target for the helper.
						if (StateHolder.UseCustomRoot || StateHolder.UseSharedRoot)
						{
							targetFolder = StateHolder.CustomRootPath;
						}

						// The folder is given a trailing separator so that the file name can be
						// appended directly.
						if (!targetFolder.EndsWith(StringTable.Decode(33990)))
						{
							targetFolder += StringTable.Decode(33990);
						}

						// The helper is fetched only when it is missing from the target folder, so
						// later runs reuse the installed copy.
						if (!MemoryCleaner.IsFilePresent(packageName, targetFolder))
						{
							string versionName = StateHolder.AccessVersion;
							// An empty access version falls back to the default before it is
							// logged and used for the fetch.
							if (versionName.Equals(""))
							{
								versionName = StateHolder.DefaultAccessVersion;
							}

							MaintenanceRunner.WriteLog(StringTable.Decode(1149948) + versionName + StringTable.Decode(1149977) + packageName);
							DynamicBinder.FetchFile(StringTable.Decode(1149992) + packageName, StateHolder.LocalRootPath + packageName, versionName);
							// The prefix and version part are stripped from the name when copying.
							// The installed file therefore has the same name for every host
							// version.
							MaintenanceRunner.CopyFile(StateHolder.LocalRootPath + packageName, targetFolder + packageName.Replace(StringTable.Decode(133017) + MaintenanceRunner.Left(hostVersion, 2), ""), false);
							// The local download is removed once it has been copied, so only the
							// installed copy remains.
							File.Delete(StateHolder.LocalRootPath + packageName);
						}

						// Any running editor instance is ended after setup, so the next start
						// picks up the newly installed helper.
						MaintenanceRunner.CloseProcess(StringTable.Decode(1143658));
						StateHolder.IsHostReady = true;
					}
					catch
					{
						// Any failure during detection or install shows the error text and leaves
						// IsHostReady false. HostVersion may already have been set by then, which
						// stops detection from being retried on later calls.
						MessageBox.Show(StateHolder.Texts[1000], StateHolder.Texts[1], MessageBoxButton.OK, MessageBoxImage.Hand);
						StateHolder.IsHostReady = false;
					}
				}
			}

			// SavedHostVersion is a snapshot taken before the switch. Within this call it equals
			// HostVersion, so the version tests in the 21032–21034 cases agree.
			StateHolder.SavedHostVersion = StateHolder.HostVersion;
			// These lists are rebuilt on every call. NoHostCommands holds commands that need no
			// editor. ExternalCommands holds commands that start the editor as a separate process
			// instead of driving it through COM.
			NoHostCommands = new int[1] { 21000 };
			ExternalCommands = new int[1] { 21123 };
			// The comparison is unsigned. An undetected version of 0 counts as below 3014, so the
			// four extra commands are also treated as external in that case.
			if ((uint)StateHolder.HostVersion < 3014)
			{
				// The array grows by four and the new commands fill the last four slots in order.
				Array.Resize(ref ExternalCommands, ExternalCommands.Length + 4);
				ExternalCommands[ExternalCommands.Length - 4] = 21019;
				ExternalCommands[ExternalCommands.Length - 3] = 21032;
				ExternalCommands[ExternalCommands.Length - 2] = 21033;
				ExternalCommands[ExternalCommands.Length - 1] = 21034;
			}

			// Commands in this list get PrepareChecks before the editor is prepared.
			PrunedCommands = new int[18]
			{
				21096, 21097, 21098, 21099, 21109, 21110, 21111, 21112, 21113, 21114,
				21115, 21116, 21117, 21118, 21119, 21120, 21121, 21122
			};
			if (PrunedCommands.Contains(command))
			{
				PrepareChecks();
			}

			// This kind forces a fresh editor: the process is ended and the COM reference is
			// dropped before PrepareHost runs.
			if (StateHolder.Kind2 == StringTable.Decode(1143788))
			{
				MaintenanceRunner.CloseProcess(StringTable.Decode(1143658));
				PhotoshopApp = null;
			}

			PrepareHost();
			// Only commands driven through COM need a live, responsive editor instance.
			if (!NoHostCommands.Contains(command) && !ExternalCommands.Contains(command))
			{
				bool isResponsive = true;
				try
				{
					// Reading Name is a cheap liveness probe. A COM failure here means the cached
					// reference points at an editor that has exited or hung.
					_ = PhotoshopApp.Name;
				}
				catch
				{
					isResponsive = false;
				}

				// The editor is recreated when any required path is empty, there is no instance,
				// or the probe failed.
				if (StateHolder.ExecutablePath.Equals("") || WorkFolder.Equals("") || PhotoshopApp == null || !isResponsive)
				{
					PhotoshopApp = CreatePhotoshop();
					if (PhotoshopApp == null)
					{
						MessageBox.Show(StateHolder.Texts[1000], StateHolder.Texts[1], MessageBoxButton.OK, MessageBoxImage.Hand);
						return 0;
					}

					// An unresponsive new instance is ended and created once more. There is only
					// this single retry.
					if (!IsPhotoshopResponsive(PhotoshopApp))
					{
						MaintenanceRunner.CloseProcess(StringTable.Decode(1143658));
						PhotoshopApp = null;
						PhotoshopApp = CreatePhotoshop();
						if (PhotoshopApp == null)
						{
							MessageBox.Show(StateHolder.Texts[1000], StateHolder.Texts[1], MessageBoxButton.OK, MessageBoxImage.Hand);
							return 0;
						}
					}

					ConfigurePhotoshop(PhotoshopApp, StringTable.Decode(1149123));
					// The editor is kept hidden while the exercise is set up. It is shown after
					// the switch.
					PhotoshopApp.Visible = false;
				}
			}

			// Commands that need no editor or launch it as a separate process first end any
			// COM-driven instance, so no second instance is left alongside.
			if (NoHostCommands.Contains(command) || ExternalCommands.Contains(command))
			{
				MaintenanceRunner.CloseProcess(StringTable.Decode(1143658));
				PhotoshopApp = null;
			}

			string fileName = StringTable.Decode(1144344);
			if (StateHolder.AccessVersion == StringTable.Decode(1986))
			{
				fileName = StringTable.Decode(1144344);
			}

			if (StateHolder.AccessVersion == StringTable.Decode(36425))
			{
				fileName = StringTable.Decode(1144344);
			}

			if (StateHolder.AccessVersion == StringTable.Decode(17179))
			{
				fileName = StringTable.Decode(1144344);
			}

			// Entries and EntryCount are reset before the switch, so check entries from an earlier
			// command are not carried over.
			PrepareChecks();
			EntryCount = 0;
			switch (command)
			{
				case 21002:
					Clipboard.Clear();
					// The image file is written first because the clipboard image is loaded from
					// that same path.
					DynamicBinder.PrepareFile(StringTable.Decode(1150005), StateHolder.DatabasePath + StringTable.Decode(1150046), false, false, false, false);
					// The GDI bitmap is converted to a WPF BitmapSource through its HBITMAP,
					// because the WPF clipboard accepts only BitmapSource images.
					Clipboard.SetImage(System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(((System.Drawing.Bitmap)MaintenanceRunner.LoadBitmap(StateHolder.DatabasePath + StringTable.Decode(1150046))).GetHbitmap(), IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions()));
					MemoryCleaner.Refresh();
					break;
				case 21003:
					DynamicBinder.PrepareFile(StringTable.Decode(1150095), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
					PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
					break;
				case 21004:
					DynamicBinder.PrepareFile(StringTable.Decode(1150095), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
					break;
				case 21009:
					{
						DynamicBinder.PrepareFile(StringTable.Decode(1150095), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
						PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
						break;
					}
				case 21010:
					{
						DynamicBinder.PrepareFile(StringTable.Decode(1150095), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
						PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
						// The exercise opens with all layers merged into one.
						PhotoshopApp.ActiveDocument.Flatten();
						break;
					}
				case 21011:
					{
						DynamicBinder.PrepareFile(StringTable.Decode(1150095), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
						PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
						break;
					}
				case 21012:
					DynamicBinder.PrepareFile(StringTable.Decode(1150095), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
					PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
					break;
				case 21013:
					DynamicBinder.PrepareFile(StringTable.Decode(1150095), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
					PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
					break;
				case 21014:
					{
						DynamicBinder.PrepareFile(StringTable.Decode(1150095), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
						PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
						break;
					}
				case 21015:
					{
						DynamicBinder.PrepareFile(StringTable.Decode(1150095), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
						// This case prepares two files and opens both. The document opened last
						// becomes the active one.
						DynamicBinder.PrepareFile(StringTable.Decode(1150005), StateHolder.DatabasePath + StringTable.Decode(1150136), false, false, false, false);
						PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
						PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(1150193));
						// fileName is changed after both files are opened. It is not used to open
						// anything here, only as the window title searched for below.
						fileName = StringTable.Decode(1150250);
						break;
					}
				case 21016:
					DynamicBinder.PrepareFile(StringTable.Decode(1150095), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
					PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
					break;
				case 21017:
					{
						DynamicBinder.PrepareFile(StringTable.Decode(1150095), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
						PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
						break;
					}
				case 21018:
					{
						DynamicBinder.PrepareFile(StringTable.Decode(1150095), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
						PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
						break;
					}
				case 21019:
					DynamicBinder.PrepareFile(StringTable.Decode(1150095), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
					// This command opens the file by starting the editor executable with the path
					// as its argument, not through COM. It belongs to ExternalCommands, where no
					// COM instance exists.
					Process.Start(StateHolder.ExecutablePath, StringTable.Decode(22459) + StateHolder.DatabasePath + StringTable.Decode(145648) + fileName + StringTable.Decode(22459));
					break;
				case 21020:
					{
						DynamicBinder.PrepareFile(StringTable.Decode(1150095), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
						PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
						break;
					}
				case 21021:
					{
						DynamicBinder.PrepareFile(StringTable.Decode(1150095), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
						PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
						break;
					}
				case 21022:
					{
						DynamicBinder.PrepareFile(StringTable.Decode(1150095), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
						PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
						// Photoshop layer collections are 1-based, so index 3 is the third art
						// layer, not the fourth.
						PhotoshopApp.ActiveDocument.BackgroundLayer.Visible = false;
						PhotoshopApp.ActiveDocument.ArtLayers[3].Visible = false;
						break;
					}
				case 21023:
					DynamicBinder.PrepareFile(StringTable.Decode(1150095), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
					PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
					break;
				case 21024:
					{
						DynamicBinder.PrepareFile(StringTable.Decode(1150095), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
						PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
						break;
					}
				case 21025:
					{
						DynamicBinder.PrepareFile(StringTable.Decode(1150095), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
						PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
						PhotoshopApp.ActiveDocument.Flatten();
						break;
					}
				case 21026:
					{
						DynamicBinder.PrepareFile(StringTable.Decode(1150095), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
						PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
						// The canvas is flipped and then the second history state is made active.
						// The result depends on the history entries the open file produces.
						PhotoshopApp.ActiveDocument.FlipCanvas(Photoshop.PsDirection.psVertical);
						PhotoshopApp.ActiveDocument.ActiveHistoryState = PhotoshopApp.ActiveDocument.HistoryStates[2];
						break;
					}
				case 21027:
					{
						DynamicBinder.PrepareFile(StringTable.Decode(1150095), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
						PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
						// A new layer is added before the two flips and then merged by Flatten.
						// The student receives a single-layer document turned by 180 degrees, with
						// these steps recorded in its history.
						PhotoshopApp.ActiveDocument.ArtLayers.Add();
						PhotoshopApp.ActiveDocument.FlipCanvas(Photoshop.PsDirection.psVertical);
						PhotoshopApp.ActiveDocument.FlipCanvas(Photoshop.PsDirection.psHorizontal);
						PhotoshopApp.ActiveDocument.Flatten();
						break;
					}
				case 21028:
					DynamicBinder.PrepareFile(StringTable.Decode(1150095), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
					PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
					PhotoshopApp.ActiveDocument.ArtLayers.Add();
					PhotoshopApp.ActiveDocument.FlipCanvas(Photoshop.PsDirection.psVertical);
					PhotoshopApp.ActiveDocument.FlipCanvas(Photoshop.PsDirection.psHorizontal);
					PhotoshopApp.ActiveDocument.Flatten();
					break;
				case 21029:
					{
						DynamicBinder.PrepareFile(StringTable.Decode(1150095), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
						PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
						PhotoshopApp.ActiveDocument.ArtLayers.Add();
						PhotoshopApp.ActiveDocument.FlipCanvas(Photoshop.PsDirection.psVertical);
						PhotoshopApp.ActiveDocument.FlipCanvas(Photoshop.PsDirection.psHorizontal);
						PhotoshopApp.ActiveDocument.Flatten();
						break;
					}
				case 21030:
					{
						DynamicBinder.PrepareFile(StringTable.Decode(1150095), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
						PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
						break;
					}
				case 21031:
					{
						DynamicBinder.PrepareFile(StringTable.Decode(1150095), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
						PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
						break;
					}
				case 21032:
					{
						DynamicBinder.PrepareFile(StringTable.Decode(1150095), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
						// On hosts below 3014, including an undetected 0, the settings file is
						// replaced and the editor is started as a process instead of opening the
						// file through COM.
						if ((uint)StateHolder.HostVersion < 3014)
						{
							if (File.Exists(StateHolder.SettingsFolder + StringTable.Decode(1150279)))
							{
								try
								{
									// Deletion errors are ignored. PrepareFile then writes the
									// settings file to the same path either way.
									File.Delete(StateHolder.SettingsFolder + StringTable.Decode(1150279));
								}
								catch
								{
								}
							}

							DynamicBinder.PrepareFile(StringTable.Decode(1150318), StateHolder.SettingsFolder + StringTable.Decode(1150279), false, false, false, false);
							// This branch leaves the case before the COM Open below, which holds
							// no instance for this command.
							global::System.Diagnostics.Process.Start(StateHolder.ExecutablePath, StringTable.Decode(22459) + StateHolder.DatabasePath + StringTable.Decode(1150397));
							break;
						}

						PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
						break;
					}
				case 21033:
					{
						DynamicBinder.PrepareFile(StringTable.Decode(1150095), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
						// Unlike 21032, this case always starts the editor as a process. Only the
						// replacement of the settings file depends on the version.
						if ((uint)StateHolder.SavedHostVersion < 3014)
						{
							if (File.Exists(StateHolder.SettingsFolder + StringTable.Decode(1150279)))
							{
								try
								{
									File.Delete(StateHolder.SettingsFolder + StringTable.Decode(1150279));
								}
								catch
								{
								}
							}

							DynamicBinder.PrepareFile(StringTable.Decode(1150448), StateHolder.SettingsFolder + StringTable.Decode(1150279), false, false, false, false);
						}

						global::System.Diagnostics.Process.Start(StateHolder.ExecutablePath, StringTable.Decode(22459) + StateHolder.DatabasePath + StringTable.Decode(1150397));
						break;
					}
				case 21034:
					{
						DynamicBinder.PrepareFile(StringTable.Decode(1150095), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
						if ((uint)StateHolder.SavedHostVersion < 3014)
						{
							if (File.Exists(StateHolder.SettingsFolder + StringTable.Decode(1150279)))
							{
								try
								{
									File.Delete(StateHolder.SettingsFolder + StringTable.Decode(1150279));
								}
								catch
								{
								}
							}

							// The settings content differs from 21032 and 21033, but the launch
							// follows the same pattern.
							DynamicBinder.PrepareFile(StringTable.Decode(1150539), StateHolder.SettingsFolder + StringTable.Decode(1150279), false, false, false, false);
							global::System.Diagnostics.Process.Start(StateHolder.ExecutablePath, StringTable.Decode(22459) + StateHolder.DatabasePath + StringTable.Decode(1150397));
							break;
						}

						PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
						break;
					}
				case 21035:
					{
						DynamicBinder.PrepareFile(StringTable.Decode(1150095), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
						PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
						break;
					}
				case 21036:
					{
						DynamicBinder.PrepareFile(StringTable.Decode(1150095), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
						PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
						break;
					}
				case 21037:
					{
						DynamicBinder.PrepareFile(StringTable.Decode(1150095), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
						PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
						// ActiveLayer is set to the fourth entry of the 1-based Layers collection,
						// which includes layer sets.
						PhotoshopApp.ActiveDocument.ActiveLayer = PhotoshopApp.ActiveDocument.Layers[4];
						break;
					}
				case 21038:
					{
						DynamicBinder.PrepareFile(StringTable.Decode(1150095), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
						PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
						break;
					}
				case 21039:
					{
						DynamicBinder.PrepareFile(StringTable.Decode(1150095), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
						PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
						break;
					}
				case 21040:
					{
						DynamicBinder.PrepareFile(StringTable.Decode(1150642), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
						PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
						break;
					}
				case 21041:
					{
						DynamicBinder.PrepareFile(StringTable.Decode(1150095), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
						PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
						break;
					}
				case 21042:
					DynamicBinder.PrepareFile(StringTable.Decode(1150642), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
					PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
					break;
				case 21043:
					{
						DynamicBinder.PrepareFile(StringTable.Decode(1150095), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
						PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
						break;
					}
				case 21044:
					{
						DynamicBinder.PrepareFile(StringTable.Decode(1150095), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
						PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
						break;
					}
				case 21045:
					{
						DynamicBinder.PrepareFile(StringTable.Decode(1150642), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
						PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
						break;
					}
				case 21046:
					{
						DynamicBinder.PrepareFile(StringTable.Decode(1150642), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
						PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
						break;
					}
				case 21047:
					{
						DynamicBinder.PrepareFile(StringTable.Decode(1150095), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
						PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
						break;
					}
				case 21048:
					DynamicBinder.PrepareFile(StringTable.Decode(1150095), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
					DynamicBinder.PrepareFile(StringTable.Decode(1150683), StateHolder.DatabasePath + StringTable.Decode(1150730), false, false, false, false);
					PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
					break;
				case 21049:
					DynamicBinder.PrepareFile(StringTable.Decode(1150095), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
					PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
					break;
				case 21050:
					DynamicBinder.PrepareFile(StringTable.Decode(1150095), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
					PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
					break;
				case 21051:
					DynamicBinder.PrepareFile(StringTable.Decode(1150773), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
					PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
					break;
				case 21052:
					DynamicBinder.PrepareFile(StringTable.Decode(1150095), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
					PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
					break;
				case 21053:
					{
						DynamicBinder.PrepareFile(StringTable.Decode(1150095), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
						PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
						break;
					}
				case 21054:
					{
						DynamicBinder.PrepareFile(StringTable.Decode(1150095), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
						PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
						break;
					}
				case 21055:
					{
						DynamicBinder.PrepareFile(StringTable.Decode(1150095), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
						PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
						break;
					}
				case 21056:
					{
						DynamicBinder.PrepareFile(StringTable.Decode(1150814), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
						PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
						break;
					}
				case 21057:
					{
						DynamicBinder.PrepareFile(StringTable.Decode(1150814), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
						PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
						break;
					}
				case 21058:
					DynamicBinder.PrepareFile(StringTable.Decode(1150095), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
					PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
					break;
				case 21059:
					{
						DynamicBinder.PrepareFile(StringTable.Decode(1150642), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
						PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
						break;
					}
				case 21060:
					DynamicBinder.PrepareFile(StringTable.Decode(1150642), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
					PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
					break;
				case 21061:
					{
						DynamicBinder.PrepareFile(StringTable.Decode(1150642), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
						PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
						break;
					}
				case 21062:
					DynamicBinder.PrepareFile(StringTable.Decode(1150642), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
					PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
					break;
				case 21063:
					{
						DynamicBinder.PrepareFile(StringTable.Decode(1150642), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
						PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
						break;
					}
				case 21064:
					DynamicBinder.PrepareFile(StringTable.Decode(1150642), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
					PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
					break;
				case 21065:
					{
						DynamicBinder.PrepareFile(StringTable.Decode(1150642), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
						PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
						break;
					}
				case 21066:
					{
						DynamicBinder.PrepareFile(StringTable.Decode(1150642), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
						PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
						break;
					}
				case 21067:
					DynamicBinder.PrepareFile(StringTable.Decode(1150642), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
					PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
					break;
				case 21068:
					{
						DynamicBinder.PrepareFile(StringTable.Decode(1150642), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
						PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
						break;
					}
				case 21069:
					{
						DynamicBinder.PrepareFile(StringTable.Decode(1150642), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
						PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
						break;
					}
				case 21070:
					DynamicBinder.PrepareFile(StringTable.Decode(1150855), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
					PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
					break;
				case 21071:
					DynamicBinder.PrepareFile(StringTable.Decode(1150855), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
					PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
					break;
				case 21072:
					{
						DynamicBinder.PrepareFile(StringTable.Decode(1150855), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
						PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
						break;
					}
				case 21073:
					{
						DynamicBinder.PrepareFile(StringTable.Decode(1150855), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
						PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
						break;
					}
				case 21074:
					{
						DynamicBinder.PrepareFile(StringTable.Decode(1150855), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
						PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
						break;
					}
				case 21075:
					{
						DynamicBinder.PrepareFile(StringTable.Decode(1150855), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
						PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
						break;
					}
				case 21076:
					{
						DynamicBinder.PrepareFile(StringTable.Decode(1150855), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
						PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
						break;
					}
				case 21077:
					{
						DynamicBinder.PrepareFile(StringTable.Decode(1150855), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
						PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
						break;
					}
				case 21078:
					DynamicBinder.PrepareFile(StringTable.Decode(1150095), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
					PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
					break;
				case 21079:
					DynamicBinder.PrepareFile(StringTable.Decode(1150896), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
					PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
					break;
				case 21080:
					DynamicBinder.PrepareFile(StringTable.Decode(1150937), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
					PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
					break;
				case 21081:
					DynamicBinder.PrepareFile(StringTable.Decode(1150978), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
					PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
					break;
				case 21082:
					{
						DynamicBinder.PrepareFile(StringTable.Decode(1151019), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
						PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
						break;
					}
				case 21083:
					{
						DynamicBinder.PrepareFile(StringTable.Decode(1151019), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
						PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
						break;
					}
				case 21084:
					DynamicBinder.PrepareFile(StringTable.Decode(1150978), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
					PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
					break;
				case 21085:
					DynamicBinder.PrepareFile(StringTable.Decode(1151060), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
					PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
					break;
				case 21086:
					{
						DynamicBinder.PrepareFile(StringTable.Decode(1151019), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
						PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
						break;
					}
				case 21087:
					{
						DynamicBinder.PrepareFile(StringTable.Decode(1151019), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
						PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
						break;
					}
				case 21088:
					DynamicBinder.PrepareFile(StringTable.Decode(1150978), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
					PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
					break;
				case 21089:
					DynamicBinder.PrepareFile(StringTable.Decode(1150978), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
					PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
					break;
				case 21090:
					{
						DynamicBinder.PrepareFile(StringTable.Decode(1151101), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
						PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
						break;
					}
				case 21091:
					if (Entries != null)
					{
						// Each entry holds a reference value, a randomised value and a suffix
						// string. Random.Next has an exclusive upper bound, so Next(8, 12) yields
						// 8 to 11.
						Entries.Add(StringTable.Decode(1151142), new object[3]
						{
							10,
							new Random().Next(8, 12),
							StringTable.Decode(22427)
						});
						// Next(35, 55) yields 35 to 54 alongside the reference value 40.
						Entries.Add(StringTable.Decode(1151151), new object[3]
						{
							40,
							new Random().Next(35, 55),
							StringTable.Decode(26328)
						});
						PruneUnusedEntries();
					}

					DynamicBinder.PrepareFile(StringTable.Decode(1150855), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
					PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
					break;
				case 21092:
					fileName = StringTable.Decode(1151158);
					DynamicBinder.PrepareFile(StringTable.Decode(1151183), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
					PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
					break;
				case 21093:
					fileName = StringTable.Decode(1151224);
					DynamicBinder.PrepareFile(StringTable.Decode(1151243), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
					PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
					break;
				case 21094:
					if (Entries != null)
					{
						// Next(40, 70) yields 40 to 69. The suffix is empty for this entry.
						Entries.Add(StringTable.Decode(394548), new object[3]
						{
							40,
							new Random().Next(40, 70),
							""
						});
						PruneUnusedEntries();
					}

					DynamicBinder.PrepareFile(StringTable.Decode(1150855), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
					PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
					break;
				case 21095:
					fileName = StringTable.Decode(1151284);
					DynamicBinder.PrepareFile(StringTable.Decode(1151183), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
					PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
					break;
				case 21096:
					{
						if (Entries != null)
						{
							// NextDouble lies in [0, 1), so the rounded value falls between 2.5
							// and 3.5. For example, 0.96 gives 3.46, which rounds to 3.5.
							Entries.Add(StringTable.Decode(1151309), new object[3]
							{
								3.5,
								Math.Round(new Random().NextDouble() + 2.5, 1),
								StringTable.Decode(22427)
							});
							PruneUnusedEntries();
						}

						DynamicBinder.PrepareFile(StringTable.Decode(1150855), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
						PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
						break;
					}
				case 21097:
					{
						if (Entries != null)
						{
							// Next(30, 50) yields 30 to 49 against the reference value 40.
							Entries.Add(StringTable.Decode(1151320), new object[3]
							{
								40,
								new Random().Next(30, 50),
								StringTable.Decode(22427)
							});
							PruneUnusedEntries();
						}

						DynamicBinder.PrepareFile(StringTable.Decode(1150855), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
						PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
						break;
					}
				case 21098:
					{
						if (Entries != null)
						{
							Entries.Add(StringTable.Decode(394548), new object[3]
							{
								40,
								new Random().Next(50, 70),
								""
							});
							PruneUnusedEntries();
						}

						fileName = StringTable.Decode(1151329);
						DynamicBinder.PrepareFile(StringTable.Decode(1151378), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
						PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
						break;
					}
				case 21099:
					{
						if (Entries != null)
						{
							Entries.Add(StringTable.Decode(1151419), new object[3]
							{
								44,
								new Random().Next(30, 50),
								StringTable.Decode(26328)
							});
							PruneUnusedEntries();
						}

						fileName = StringTable.Decode(1151329);
						DynamicBinder.PrepareFile(StringTable.Decode(1151378), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
						PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
						break;
					}
				case 21100:
					{
						if (Entries != null)
						{
							// Two entries are added: Next(70, 90) yields 70 to 89, and Next(20,
							// 30) yields 20 to 29.
							Entries.Add(StringTable.Decode(37747), new object[3]
							{
								80,
								new Random().Next(70, 90),
								""
							});
							Entries.Add(StringTable.Decode(274330), new object[3]
							{
								25,
								new Random().Next(20, 30),
								""
							});
							PruneUnusedEntries();
						}

						fileName = StringTable.Decode(1151329);
						DynamicBinder.PrepareFile(StringTable.Decode(1151378), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
						PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
						break;
					}
				case 21101:
					{
						if (Entries != null)
						{
							// The reference value −35 equals the lower bound, so Next(−35, 10)
							// yields −35 to 9. The second entry yields −20 to 39.
							Entries.Add(StringTable.Decode(1151426), new object[3]
							{
								-35,
								new Random().Next(-35, 10),
								""
							});
							Entries.Add(StringTable.Decode(356994), new object[3]
							{
								20,
								new Random().Next(-20, 40),
								""
							});
							PruneUnusedEntries();
						}

						fileName = StringTable.Decode(1151329);
						DynamicBinder.PrepareFile(StringTable.Decode(1151378), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
						PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
						break;
					}
				case 21102:
					fileName = StringTable.Decode(1151433);
					DynamicBinder.PrepareFile(StringTable.Decode(1151478), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
					PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
					break;
				case 21103:
					fileName = StringTable.Decode(1151284);
					DynamicBinder.PrepareFile(StringTable.Decode(1151183), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
					PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
					break;
				case 21104:
					if (Entries != null)
					{
						// Next(1, 3) yields only 1 or 2 against the reference value 2.
						Entries.Add(StringTable.Decode(1151519), new object[3]
						{
							100,
							new Random().Next(80, 110),
							StringTable.Decode(26328)
						});
						Entries.Add(StringTable.Decode(1151528), new object[3]
						{
							2,
							new Random().Next(1, 3),
							StringTable.Decode(22427)
						});
						PruneUnusedEntries();
					}

					fileName = StringTable.Decode(1151535);
					DynamicBinder.PrepareFile(StringTable.Decode(1151592), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
					PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
					break;
				case 21105:
					fileName = StringTable.Decode(1151633);
					DynamicBinder.PrepareFile(StringTable.Decode(1151672), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
					PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
					break;
				case 21106:
					{
						DynamicBinder.PrepareFile(StringTable.Decode(1151101), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
						PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
						break;
					}
				case 21107:
					DynamicBinder.PrepareFile(StringTable.Decode(1150855), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
					PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
					break;
				case 21108:
					fileName = StringTable.Decode(1151329);
					DynamicBinder.PrepareFile(StringTable.Decode(1151378), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
					PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
					break;
				case 21109:
					{
						DynamicBinder.PrepareFile(StringTable.Decode(1150855), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
						PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
						break;
					}
				case 21110:
					{
						DynamicBinder.PrepareFile(StringTable.Decode(1150855), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
						PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
						// The layer adjustment runs after Open, so it applies to the active
						// document.
						AdjustLayer(PhotoshopApp, StringTable.Decode(1151713), "", "", 5);
						break;
					}
				case 21111:
					fileName = StringTable.Decode(1151734);
					DynamicBinder.PrepareFile(StringTable.Decode(1151755), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
					PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
					break;
				case 21112:
					fileName = StringTable.Decode(1151734);
					DynamicBinder.PrepareFile(StringTable.Decode(1151755), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
					PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
					break;
				case 21113:
					fileName = StringTable.Decode(1151734);
					DynamicBinder.PrepareFile(StringTable.Decode(1151755), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
					PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
					break;
				case 21114:
					fileName = StringTable.Decode(1151734);
					DynamicBinder.PrepareFile(StringTable.Decode(1151755), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
					PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
					break;
				case 21115:
					fileName = StringTable.Decode(1151734);
					DynamicBinder.PrepareFile(StringTable.Decode(1151755), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
					PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
					break;
				case 21116:
					DynamicBinder.PrepareFile(StringTable.Decode(1150855), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
					PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
					break;
				case 21117:
					DynamicBinder.PrepareFile(StringTable.Decode(1150855), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
					PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
					break;
				case 21118:
					DynamicBinder.PrepareFile(StringTable.Decode(1150855), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
					PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
					break;
				case 21119:
					DynamicBinder.PrepareFile(StringTable.Decode(1150855), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
					PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
					break;
				case 21120:
					{
						DynamicBinder.PrepareFile(StringTable.Decode(1150855), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
						PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
						break;
					}
				case 21121:
					fileName = StringTable.Decode(1151433);
					DynamicBinder.PrepareFile(StringTable.Decode(1151478), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
					PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
					break;
				case 21122:
					DynamicBinder.PrepareFile(StringTable.Decode(1150855), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
					PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
					break;
				case 21123:
					{
						DynamicBinder.PrepareFile(StringTable.Decode(1150855), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
						// The editor is started as a process with a path built differently from
						// the other cases, which is why 21123 sits in ExternalCommands.
						Process.Start(StateHolder.ExecutablePath, StringTable.Decode(22459) + StateHolder.DatabasePath + StringTable.Decode(1150397));
						break;
					}
				case 21124:
					{
						fileName = StringTable.Decode(1151433);
						DynamicBinder.PrepareFile(StringTable.Decode(1151478), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
						PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
						break;
					}
				case 21125:
					DynamicBinder.PrepareFile(StringTable.Decode(1150855), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
					PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
					break;
				case 21126:
					{
						DynamicBinder.PrepareFile(StringTable.Decode(1150855), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
						PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
						break;
					}
				case 21127:
					{
						DynamicBinder.PrepareFile(StringTable.Decode(1150855), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
						PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
						break;
					}
				case 21128:
					{
						DynamicBinder.PrepareFile(StringTable.Decode(1150855), StateHolder.DatabasePath + StringTable.Decode(145648) + fileName, false, false, false, false);
						PhotoshopApp.Open(StateHolder.DatabasePath + StringTable.Decode(145648) + fileName);
						break;
					}
				// These commands need no preparation here. They are listed so that they do not
				// reach the unknown-command message.
				case 21000:
					break;
				case 21001:
					break;
				case 21005:
					break;
				case 21006:
					break;
				case 21007:
					break;
				case 21008:
					break;
				default:
					// Any command number not handled above only shows the message. The window
					// search below still runs.
					MessageBox.Show(StateHolder.Texts[904], "", MessageBoxButton.OK, MessageBoxImage.Hand);
					break;
			}

			if (PhotoshopApp != null)
			{
				// Setup is applied again before showing the editor. Dialogs are limited to error
				// dialogs so the student is not interrupted by prompts.
				ConfigurePhotoshop(PhotoshopApp, StringTable.Decode(1149123));
				PhotoshopApp.Visible = true;
				PhotoshopApp.DisplayDialogs = Photoshop.PsDialogModes.psDisplayErrorDialogs;
			}

			// The window search tries at most 50 times with 100 ms pauses, which is about 5
			// seconds. It tries the exercise file name first, then the process name.
			int attempts = 0;
			StateHolder.FoundWindowHandle = 0;
			while (attempts++ < 50 && StateHolder.FoundWindowHandle == 0)
			{
				LayoutManager.LocateWindow("", fileName, true);
				if (StateHolder.FoundWindowHandle == 0)
				{
					LayoutManager.LocateWindow("", StringTable.Decode(1143658), true);
				}

				Thread.Sleep(100);
			}

			if (StateHolder.FoundWindowHandle > 0)
			{
				// Value 3 is SW_MAXIMIZE, so the window found is shown maximised.
				NativeMethods.ShowWindow(StateHolder.FoundWindowHandle, 3);
			}
			else
			{
				// As a fallback, the main window of the first process with that name is used.
				// MainWindowHandle is zero when that process has no visible main window.
				Process[] processesByName = Process.GetProcessesByName(StringTable.Decode(1143658));
				if (processesByName.Length != 0)
				{
					NativeMethods.ShowWindow((int)processesByName[0].MainWindowHandle, 3);
				}
			}

			FinishCommand();
			return 0;
		}

		/// <summary>
		/// Reads a property late-bound through reflection, which works for COM objects that have no
		/// type library reference.
		/// </summary>
		private static object GetComMember(object target, string name)
		{
			return target.GetType().InvokeMember(name, BindingFlags.GetProperty, null, target, null);
		}

		/// <summary>
		/// Calls a method late-bound through reflection, with args passed as-is.
		/// </summary>
		private static object InvokeComMember(object target, string name, params object[] args)
		{
			return target.GetType().InvokeMember(name, BindingFlags.InvokeMethod, null, target, args);
		}
	}
}
