/*
 * Grades one exam question by inspecting the single message in the Outlook Outbox and reporting
 * the outcome through ResultReporter.Report. It reuses shared OutlookConfigurator state:
 * CurrentFolder is pointed at the Outbox, and each item read there is stored in CurrentMailItem
 * before PrepareCurrentMail runs. StateHolder.AccessVersion selects one of three nearly identical
 * branches, which differ only in the expected subject, the CC name fragment and the body phrase.
 * Each branch awards up to six points, and only a full six marks the question as passed.
 */
using System;
using Microsoft.Office.Interop.Outlook;

namespace Validation
{
	internal partial class InboxVerifier
	{
		/// <summary>
		/// Returns 1 only when the Outlook application is available, the Outbox holds exactly one
		/// item and the reporter returns true; every other path returns 0. A question that fails on
		/// score is still reported, with passed at 0.
		/// </summary>
		public static int ScoreOutboxThreeRecipients(int questionId)
		{
			string text = "";
			int itemIndex = 0;
			int recipientIndex = 0;
			// points counts the checks the matching mail meets; passed becomes 1 only when points
			// reaches six.
			int points = 0;
			int passed = 0;
			// allAddresses is declared outside the item loop, so it gathers the processed
			// addresses of every matching item; because the Outbox is limited to one item, that
			// means one message.
			string allAddresses = "";
			int toMatches = 0;
			int ccMatches = 0;
			int bccCount = 0;
			if (OutlookConfigurator.Application2 != null)
			{
				// The shared field is cleared and then set to the Outbox, so later code that reads
				// CurrentFolder sees this folder.
				OutlookConfigurator.CurrentFolder = null;
				OutlookConfigurator.CurrentFolder = OutlookConfigurator.NameSpace.GetDefaultFolder(OlDefaultFolders.olFolderOutbox);
				// Any count other than exactly one, including an empty Outbox, returns 0 at once
				// without calling the reporter.
				if (OutlookConfigurator.CurrentFolder.Items.Count != 1)
				{
					return 0;
				}
				points = 0;
				// Only one branch runs. If AccessVersion matches none of the three decoded
				// strings, points stays 0 and a failing result is still reported below.
				if (StateHolder.AccessVersion == StringTable.Decode(36425))
				{
					// Outlook collections are 1-based, so the loop runs from 1 through Count
					// inclusive.
					for (itemIndex = 1; itemIndex <= OutlookConfigurator.CurrentFolder.Items.Count; itemIndex++)
					{
						// An exception anywhere in the item is swallowed, for example a cast
						// failure on a non-MailItem or a null Subject. Points already awarded for
						// that item are kept, and its remaining checks are skipped.
						try
						{
							OutlookConfigurator.CurrentMailItem = (MailItem)OutlookConfigurator.CurrentFolder.Items[itemIndex];
							// Both sides are trimmed and lower-cased before comparison, so case
							// and surrounding spaces do not matter.
							if (OutlookConfigurator.CurrentMailItem.Subject.Trim().ToLower() == StringTable.Decode(655825).ToLower())
							{
								// First point: the message has no attachments.
								if (OutlookConfigurator.CurrentMailItem.Attachments.Count == 0)
								{
									points++;
								}
								// PrepareCurrentMail runs only after CurrentMailItem holds this
								// message.
								PrepareCurrentMail();
								// The counters are reset per message, so the structure check
								// reflects this message alone.
								toMatches = 0;
								ccMatches = 0;
								bccCount = 0;
								// The structure point requires exactly three recipients. With any
								// other count this check is skipped, but the address checks below
								// can still score.
								if (OutlookConfigurator.CurrentMailItem.Recipients.Count == 3)
								{
									for (recipientIndex = 1; recipientIndex <= OutlookConfigurator.CurrentMailItem.Recipients.Count; recipientIndex++)
									{
										// Type values follow Outlook's OlMailRecipientType: 1 is
										// To, 2 is CC and 3 is BCC.
										switch (OutlookConfigurator.CurrentMailItem.Recipients[recipientIndex].Type)
										{
										case 1:
											// The To address is passed through Replace with a
											// decoded string and an empty replacement, then
											// trimmed and lower-cased. It is tested twice against
											// two different fragments, so one To recipient can add
											// 1 or 2. For example, two To recipients each
											// containing one fragment give 2, and so does one
											// recipient containing both. Each pass also appends
											// the address to allAddresses.
											text = (MaintenanceRunner.Replace(OutlookConfigurator.CurrentMailItem.Recipients[recipientIndex].Address, StringTable.Decode(32127), "", 1, -1, 1)).Trim().ToLower();
											allAddresses += text;
											if (MaintenanceRunner.InStr(1, text, StringTable.Decode(178644), 1) > 0)
											{
												toMatches++;
											}
											text = (MaintenanceRunner.Replace(OutlookConfigurator.CurrentMailItem.Recipients[recipientIndex].Address, StringTable.Decode(32127), "", 1, -1, 1)).Trim().ToLower();
											allAddresses += text;
											if (MaintenanceRunner.InStr(1, text, StringTable.Decode(651102), 1) > 0)
											{
												toMatches++;
											}
											break;
										case 2:
											// A CC recipient scores once if its address contains
											// one fragment, and once more if its display Name
											// contains another. Only the address is appended to
											// allAddresses.
											text = (MaintenanceRunner.Replace(OutlookConfigurator.CurrentMailItem.Recipients[recipientIndex].Address, StringTable.Decode(32127), "", 1, -1, 1)).Trim().ToLower();
											allAddresses += text;
											if (MaintenanceRunner.InStr(1, text, StringTable.Decode(317816), 1) > 0)
											{
												ccMatches++;
											}
											text = (MaintenanceRunner.Replace(OutlookConfigurator.CurrentMailItem.Recipients[recipientIndex].Name, StringTable.Decode(32127), "", 1, -1, 1)).Trim().ToLower();
											if (MaintenanceRunner.InStr(1, text, StringTable.Decode(651301), 1) > 0)
											{
												ccMatches++;
											}
											break;
										case 3:
											// Any BCC recipient blocks the structure point.
											bccCount++;
											break;
										}
									}
									// For example, two To recipients and one CC recipient that
									// each match their fragments reach 2 and 2 and earn the point;
									// a BCC entry or a missed fragment leaves the point unawarded.
									if (toMatches == 2 && ccMatches == 2 && bccCount == 0)
									{
										points++;
									}
								}
								// Points three to five: each expected address fragment appears
								// somewhere in the collected To and CC addresses, whatever the
								// recipient type or count.
								if (MaintenanceRunner.InStr(1, allAddresses, StringTable.Decode(178644), 1) > 0)
								{
									points++;
								}
								if (MaintenanceRunner.InStr(1, allAddresses, StringTable.Decode(651102), 1) > 0)
								{
									points++;
								}
								if (MaintenanceRunner.InStr(1, allAddresses, StringTable.Decode(317816), 1) > 0)
								{
									points++;
								}
								// Line breaks and non-breaking spaces are removed before the
								// search, so a phrase wrapped across lines in the body still
								// matches. That phrase earns the sixth point.
								text = MaintenanceRunner.Replace(MaintenanceRunner.Replace(OutlookConfigurator.CurrentMailItem.Body, Environment.NewLine, "", 1, -1, 1), '\u00A0'.ToString(), "", 1, -1, 1).Trim().ToLower();
								if (MaintenanceRunner.InStr(1, text, StringTable.Decode(656139), 1) > 0)
								{
									points++;
								}
							}
						}
						catch
						{
						}
					}
				}
				else if (StateHolder.AccessVersion == StringTable.Decode(17179))
				{
					// This branch runs the same checks as the first, with its own decoded subject,
					// CC name fragment and body phrase.
					for (itemIndex = 1; itemIndex <= OutlookConfigurator.CurrentFolder.Items.Count; itemIndex++)
					{
						try
						{
							OutlookConfigurator.CurrentMailItem = (MailItem)OutlookConfigurator.CurrentFolder.Items[itemIndex];
							// This variant accepts either of two subjects.
							if (OutlookConfigurator.CurrentMailItem.Subject.Trim().ToLower() == StringTable.Decode(656061).ToLower() || OutlookConfigurator.CurrentMailItem.Subject.Trim().ToLower() == StringTable.Decode(656152).ToLower())
							{
								if (OutlookConfigurator.CurrentMailItem.Attachments.Count == 0)
								{
									points++;
								}
								PrepareCurrentMail();
								toMatches = 0;
								ccMatches = 0;
								bccCount = 0;
								if (OutlookConfigurator.CurrentMailItem.Recipients.Count == 3)
								{
									for (recipientIndex = 1; recipientIndex <= OutlookConfigurator.CurrentMailItem.Recipients.Count; recipientIndex++)
									{
										switch (OutlookConfigurator.CurrentMailItem.Recipients[recipientIndex].Type)
										{
										case 1:
											text = (MaintenanceRunner.Replace(OutlookConfigurator.CurrentMailItem.Recipients[recipientIndex].Address, StringTable.Decode(32127), "", 1, -1, 1)).Trim().ToLower();
											allAddresses += text;
											if (MaintenanceRunner.InStr(1, text, StringTable.Decode(178644), 1) > 0)
											{
												toMatches++;
											}
											text = (MaintenanceRunner.Replace(OutlookConfigurator.CurrentMailItem.Recipients[recipientIndex].Address, StringTable.Decode(32127), "", 1, -1, 1)).Trim().ToLower();
											allAddresses += text;
											if (MaintenanceRunner.InStr(1, text, StringTable.Decode(651102), 1) > 0)
											{
												toMatches++;
											}
											break;
										case 2:
											text = (MaintenanceRunner.Replace(OutlookConfigurator.CurrentMailItem.Recipients[recipientIndex].Address, StringTable.Decode(32127), "", 1, -1, 1)).Trim().ToLower();
											allAddresses += text;
											if (MaintenanceRunner.InStr(1, text, StringTable.Decode(317816), 1) > 0)
											{
												ccMatches++;
											}
											text = (MaintenanceRunner.Replace(OutlookConfigurator.CurrentMailItem.Recipients[recipientIndex].Name, StringTable.Decode(32127), "", 1, -1, 1)).Trim().ToLower();
											if (MaintenanceRunner.InStr(1, text, StringTable.Decode(651737), 1) > 0)
											{
												ccMatches++;
											}
											break;
										case 3:
											bccCount++;
											break;
										}
									}
									if (toMatches == 2 && ccMatches == 2 && bccCount == 0)
									{
										points++;
									}
								}
								if (MaintenanceRunner.InStr(1, allAddresses, StringTable.Decode(178644), 1) > 0)
								{
									points++;
								}
								if (MaintenanceRunner.InStr(1, allAddresses, StringTable.Decode(651102), 1) > 0)
								{
									points++;
								}
								if (MaintenanceRunner.InStr(1, allAddresses, StringTable.Decode(317816), 1) > 0)
								{
									points++;
								}
								text = MaintenanceRunner.Replace(MaintenanceRunner.Replace(OutlookConfigurator.CurrentMailItem.Body, Environment.NewLine, "", 1, -1, 1), '\u00A0'.ToString(), "", 1, -1, 1).Trim().ToLower();
								if (MaintenanceRunner.InStr(1, text, StringTable.Decode(656130), 1) > 0)
								{
									points++;
								}
							}
						}
						catch
						{
						}
					}
				}
				else if (StateHolder.AccessVersion == StringTable.Decode(1986))
				{
					// This third variant again differs only in its subject, CC name fragment and
					// body phrase.
					for (itemIndex = 1; itemIndex <= OutlookConfigurator.CurrentFolder.Items.Count; itemIndex++)
					{
						try
						{
							OutlookConfigurator.CurrentMailItem = (MailItem)OutlookConfigurator.CurrentFolder.Items[itemIndex];
							if (OutlookConfigurator.CurrentMailItem.Subject.Trim().ToLower() == StringTable.Decode(655515).ToLower())
							{
								if (OutlookConfigurator.CurrentMailItem.Attachments.Count == 0)
								{
									points++;
								}
								PrepareCurrentMail();
								toMatches = 0;
								ccMatches = 0;
								bccCount = 0;
								if (OutlookConfigurator.CurrentMailItem.Recipients.Count == 3)
								{
									for (recipientIndex = 1; recipientIndex <= OutlookConfigurator.CurrentMailItem.Recipients.Count; recipientIndex++)
									{
										switch (OutlookConfigurator.CurrentMailItem.Recipients[recipientIndex].Type)
										{
										case 1:
											text = (MaintenanceRunner.Replace(OutlookConfigurator.CurrentMailItem.Recipients[recipientIndex].Address, StringTable.Decode(32127), "", 1, -1, 1)).Trim().ToLower();
											allAddresses += text;
											if (MaintenanceRunner.InStr(1, text, StringTable.Decode(178644), 1) > 0)
											{
												toMatches++;
											}
											text = (MaintenanceRunner.Replace(OutlookConfigurator.CurrentMailItem.Recipients[recipientIndex].Address, StringTable.Decode(32127), "", 1, -1, 1)).Trim().ToLower();
											allAddresses += text;
											if (MaintenanceRunner.InStr(1, text, StringTable.Decode(651102), 1) > 0)
											{
												toMatches++;
											}
											break;
										case 2:
											text = (MaintenanceRunner.Replace(OutlookConfigurator.CurrentMailItem.Recipients[recipientIndex].Address, StringTable.Decode(32127), "", 1, -1, 1)).Trim().ToLower();
											allAddresses += text;
											if (MaintenanceRunner.InStr(1, text, StringTable.Decode(317816), 1) > 0)
											{
												ccMatches++;
											}
											text = (MaintenanceRunner.Replace(OutlookConfigurator.CurrentMailItem.Recipients[recipientIndex].Name, StringTable.Decode(32127), "", 1, -1, 1)).Trim().ToLower();
											if (MaintenanceRunner.InStr(1, text, StringTable.Decode(654085), 1) > 0)
											{
												ccMatches++;
											}
											break;
										case 3:
											bccCount++;
											break;
										}
									}
									if (toMatches == 2 && ccMatches == 2 && bccCount == 0)
									{
										points++;
									}
								}
								if (MaintenanceRunner.InStr(1, allAddresses, StringTable.Decode(178644), 1) > 0)
								{
									points++;
								}
								if (MaintenanceRunner.InStr(1, allAddresses, StringTable.Decode(651102), 1) > 0)
								{
									points++;
								}
								if (MaintenanceRunner.InStr(1, allAddresses, StringTable.Decode(317816), 1) > 0)
								{
									points++;
								}
								text = MaintenanceRunner.Replace(MaintenanceRunner.Replace(OutlookConfigurator.CurrentMailItem.Body, Environment.NewLine, "", 1, -1, 1), '\u00A0'.ToString(), "", 1, -1, 1).Trim().ToLower();
								if (MaintenanceRunner.InStr(1, text, StringTable.Decode(655604), 1) > 0)
								{
									points++;
								}
							}
						}
						catch
						{
						}
					}
				}
				// Six is the maximum: one point each for no attachments, the recipient layout, the
				// three address fragments and the body phrase.
				if (points == 6)
				{
					passed++;
				}
				// The third argument is a digit string built from passed and points. With passed 1
				// and points 6, the parts are 19, 4, 9, 5, 2, 23, 24 and 24, giving 194952232424.
				// With passed 0 and points 3, the result is 90000999.
				if (ResultReporter.Report(questionId, passed, string.Concat(new string[]
				{
					(passed + points + points + points).ToString(),
					(passed + passed + passed + passed).ToString(),
					(passed + passed + passed + passed + passed + passed + passed + passed + passed).ToString(),
					(passed + passed + passed + passed + passed).ToString(),
					(passed + passed).ToString(),
					(passed + passed + passed + passed + passed + points + points + points).ToString(),
					(passed + passed + passed + passed + passed + passed + points + points + points).ToString(),
					(passed + passed + passed + passed + passed + passed + points + points + points).ToString()
				}).Trim()))
				{
					// The return value follows the reporter's boolean result, not the score.
					return 1;
				}
			}
			return 0;
		}
	}
}
