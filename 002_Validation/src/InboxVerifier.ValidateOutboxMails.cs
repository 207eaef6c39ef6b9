/*
 * Grades the one message in the Outlook Outbox for the task numbered by questionId, then reports
 * the outcome. The method works through shared OutlookConfigurator state. It picks one of three
 * rule sets by comparing StateHolder.AccessVersion and the item's subject against StringTable
 * entries. Each rule set awards up to three points: no attachments, the expected To and BCC
 * recipients, and an ordered series of phrases in the body. The pass flag and score are turned
 * into a result code for ResultReporter.Report, whose boolean answer decides the return value.
 */
using Microsoft.Office.Interop.Outlook;
using System;
using System.IO.Compression;
using System.Linq;
using System.Net.Mail;
using System.Windows;

namespace Validation
{
	internal partial class InboxVerifier
	{
		/// <summary>
		/// Returns 1 whenever the report call succeeds, whether or not the mail passed, so the
		/// return value tells whether a result was reported, not whether the grade passed.
		/// </summary>
		public static int ValidateOutboxMails(int questionId)
		{
			string text = "";
			int itemIndex = 0;
			int recipientIndex = 0;
			int score = 0;
			int position = 0;
			int toCount = 0;
			int ccCount = 0;
			int bccCount = 0;
			// Stays 0 or becomes 1, and feeds both the pass count and every part of the result
			// code.
			int passed = 0;
			// Without an Outlook application object nothing is read or reported, and the method
			// returns 0.
			if (OutlookConfigurator.Application2 != null)
			{
				OutlookConfigurator.CurrentFolder = null;
				// CurrentFolder is shared static state, cleared and then pointed at the default
				// Outbox so that every later read of Items refers to that folder.
				OutlookConfigurator.CurrentFolder = OutlookConfigurator.NameSpace.GetDefaultFolder(OlDefaultFolders.olFolderOutbox);
				// With zero or several items in the Outbox, grading is skipped and nothing is
				// reported. With exactly one, the loop runs once, for index 1, because Outlook
				// item collections are 1-based.
				if (OutlookConfigurator.CurrentFolder.Items.Count == 1)
				{
					score = 0;
					itemIndex = 1;
					while (itemIndex <= OutlookConfigurator.CurrentFolder.Items.Count)
					{
						try
						{
							// An item that is not a mail item makes this cast throw. The empty
							// catch at the end of the loop body absorbs that, leaving score at 0.
							OutlookConfigurator.CurrentMailItem = (MailItem)OutlookConfigurator.CurrentFolder.Items[itemIndex];
							// The AccessVersion check and a trimmed, case-insensitive subject
							// match together choose the rule set. If no branch matches, score
							// stays 0 and a failing result is still reported. The three branches
							// differ only in the StringTable entries they compare with, and in the
							// length of the body check.
							if (StateHolder.AccessVersion == StringTable.Decode(1986) && OutlookConfigurator.CurrentMailItem.Subject.Trim().ToLower() == StringTable.Decode(655515).ToLower())
							{
								// First point: the message must carry no attachments.
								if (OutlookConfigurator.CurrentMailItem.Attachments.Count == 0)
								{
									score++;
								}
								PrepareCurrentMail();
								toCount = 0;
								ccCount = 0;
								bccCount = 0;
								// Second point: the message needs exactly two recipients. A BCC
								// recipient can add two to bccCount, one for its address and one
								// for its display name. So the test below is met by one To
								// recipient whose address contains the expected text plus one BCC
								// recipient matching on both address and name. Two BCC recipients
								// that each match once also reach 2 for bccCount, but they leave
								// toCount at 0 and fail.
								if (OutlookConfigurator.CurrentMailItem.Recipients.Count == 2)
								{
									recipientIndex = 1;
									while (recipientIndex <= OutlookConfigurator.CurrentMailItem.Recipients.Count)
									{
										switch (OutlookConfigurator.CurrentMailItem.Recipients[recipientIndex].Type)
										{
										case (int)OlMailRecipientType.olTo:
											// The address has one StringTable entry removed and is
											// then trimmed and lower-cased before the substring
											// test. A result above zero from InStr is treated as a
											// match.
											text = MaintenanceRunner.Replace(OutlookConfigurator.CurrentMailItem.Recipients[recipientIndex].Address, StringTable.Decode(32127), "", 1, -1, 1).Trim().ToLower();
											if (MaintenanceRunner.InStr(1, text, StringTable.Decode(178644), 1) > 0)
											{
												toCount++;
											}
											break;
										case (int)OlMailRecipientType.olCC:
											// Every CC recipient counts, whatever its address, so
											// a single one rules out the recipient point.
											ccCount++;
											break;
										case (int)OlMailRecipientType.olBCC:
											text = MaintenanceRunner.Replace(OutlookConfigurator.CurrentMailItem.Recipients[recipientIndex].Address, StringTable.Decode(32127), "", 1, -1, 1).Trim().ToLower();
											if (MaintenanceRunner.InStr(1, text, StringTable.Decode(317816), 1) > 0)
											{
												bccCount++;
											}
											// The display name is checked separately from the
											// address, so one BCC recipient can contribute both of
											// the two counts needed.
											text = MaintenanceRunner.Replace(OutlookConfigurator.CurrentMailItem.Recipients[recipientIndex].Name, StringTable.Decode(32127), "", 1, -1, 1).Trim().ToLower();
											if (MaintenanceRunner.InStr(1, text, StringTable.Decode(654085), 1) > 0)
											{
												bccCount++;
											}
											break;
										}
										recipientIndex++;
									}
									if (toCount == 1 && ccCount == 0 && bccCount == 2)
									{
										score++;
									}
								}
								// The body goes through Replace to drop line breaks and
								// non-breaking spaces, then is trimmed and lower-cased, before the
								// phrase search.
								text = MaintenanceRunner.Replace(MaintenanceRunner.Replace(OutlookConfigurator.CurrentMailItem.Body, Environment.NewLine, "", 1, -1, 1), '\u00a0'.ToString(), "", 1, -1, 1).Trim().ToLower();
								// Third point: each search starts at the position where the
								// previous phrase was found, so the phrases must appear in this
								// order. The middle searches run on a copy of text with one more
								// StringTable entry removed. The last three search the unaltered
								// text, reusing the position found in that copy.
								position = MaintenanceRunner.InStr(1, text, StringTable.Decode(655604), 1);
								if (position > 0)
								{
									position = MaintenanceRunner.InStr(position, MaintenanceRunner.Replace(text, StringTable.Decode(20656), "", 1, -1, 1), StringTable.Decode(654506), 1);
									if (position > 0)
									{
										position = MaintenanceRunner.InStr(position, MaintenanceRunner.Replace(text, StringTable.Decode(20656), "", 1, -1, 1), StringTable.Decode(645517), 1);
										if (position > 0)
										{
											position = MaintenanceRunner.InStr(position, MaintenanceRunner.Replace(text, StringTable.Decode(20656), "", 1, -1, 1), StringTable.Decode(651102), 1);
											if (position > 0)
											{
												position = MaintenanceRunner.InStr(position, MaintenanceRunner.Replace(text, StringTable.Decode(20656), "", 1, -1, 1), StringTable.Decode(655623), 1);
												if (position > 0)
												{
													position = MaintenanceRunner.InStr(position, text, StringTable.Decode(655696), 1);
													if (position > 0)
													{
														position = MaintenanceRunner.InStr(position, text, StringTable.Decode(655801), 1);
														if (position > 0)
														{
															position = MaintenanceRunner.InStr(position, text, StringTable.Decode(655816), 1);
															if (position > 0)
															{
																// Reached only when all eight phrases were found in
																// sequence.
																score++;
															}
														}
													}
												}
											}
										}
									}
								}
							}
							else if (StateHolder.AccessVersion == StringTable.Decode(36425) && OutlookConfigurator.CurrentMailItem.Subject.Trim().ToLower() == StringTable.Decode(655825).ToLower())
							{
								if (OutlookConfigurator.CurrentMailItem.Attachments.Count == 0)
								{
									score++;
								}
								PrepareCurrentMail();
								toCount = 0;
								ccCount = 0;
								bccCount = 0;
								if (OutlookConfigurator.CurrentMailItem.Recipients.Count == 2)
								{
									recipientIndex = 1;
									while (recipientIndex <= OutlookConfigurator.CurrentMailItem.Recipients.Count)
									{
										switch (OutlookConfigurator.CurrentMailItem.Recipients[recipientIndex].Type)
										{
										case (int)OlMailRecipientType.olTo:
											text = MaintenanceRunner.Replace(OutlookConfigurator.CurrentMailItem.Recipients[recipientIndex].Address, StringTable.Decode(32127), "", 1, -1, 1).Trim().ToLower();
											if (MaintenanceRunner.InStr(1, text, StringTable.Decode(178644), 1) > 0)
											{
												toCount++;
											}
											break;
										case (int)OlMailRecipientType.olCC:
											ccCount++;
											break;
										case (int)OlMailRecipientType.olBCC:
											text = MaintenanceRunner.Replace(OutlookConfigurator.CurrentMailItem.Recipients[recipientIndex].Address, StringTable.Decode(32127), "", 1, -1, 1).Trim().ToLower();
											if (MaintenanceRunner.InStr(1, text, StringTable.Decode(317816), 1) > 0)
											{
												bccCount++;
											}
											text = MaintenanceRunner.Replace(OutlookConfigurator.CurrentMailItem.Recipients[recipientIndex].Name, StringTable.Decode(32127), "", 1, -1, 1).Trim().ToLower();
											if (MaintenanceRunner.InStr(1, text, StringTable.Decode(651588), 1) > 0)
											{
												bccCount++;
											}
											break;
										}
										recipientIndex++;
									}
									if (toCount == 1 && ccCount == 0 && bccCount == 2)
									{
										score++;
									}
								}
								text = MaintenanceRunner.Replace(MaintenanceRunner.Replace(OutlookConfigurator.CurrentMailItem.Body, Environment.NewLine, "", 1, -1, 1), '\u00a0'.ToString(), "", 1, -1, 1).Trim().ToLower();
								position = MaintenanceRunner.InStr(1, text, StringTable.Decode(655892), 1);
								if (position > 0)
								{
									position = MaintenanceRunner.InStr(position, MaintenanceRunner.Replace(text, StringTable.Decode(20656), "", 1, -1, 1), StringTable.Decode(654506), 1);
									if (position > 0)
									{
										position = MaintenanceRunner.InStr(position, MaintenanceRunner.Replace(text, StringTable.Decode(20656), "", 1, -1, 1), StringTable.Decode(645517), 1);
										if (position > 0)
										{
											position = MaintenanceRunner.InStr(position, MaintenanceRunner.Replace(text, StringTable.Decode(20656), "", 1, -1, 1), StringTable.Decode(651102), 1);
											if (position > 0)
											{
												position = MaintenanceRunner.InStr(position, MaintenanceRunner.Replace(text, StringTable.Decode(20656), "", 1, -1, 1), StringTable.Decode(655905), 1);
												if (position > 0)
												{
													position = MaintenanceRunner.InStr(position, text, StringTable.Decode(655960), 1);
													if (position > 0)
													{
														position = MaintenanceRunner.InStr(position, text, StringTable.Decode(656027), 1);
														if (position > 0)
														{
															position = MaintenanceRunner.InStr(position, text, StringTable.Decode(656052), 1);
															if (position > 0)
															{
																score++;
															}
														}
													}
												}
											}
										}
									}
								}
							}
							else if (StateHolder.AccessVersion == StringTable.Decode(17179) && OutlookConfigurator.CurrentMailItem.Subject.Trim().ToLower() == StringTable.Decode(656061).ToLower())
							{
								if (OutlookConfigurator.CurrentMailItem.Attachments.Count == 0)
								{
									score++;
								}
								PrepareCurrentMail();
								toCount = 0;
								ccCount = 0;
								bccCount = 0;
								if (OutlookConfigurator.CurrentMailItem.Recipients.Count == 2)
								{
									recipientIndex = 1;
									while (recipientIndex <= OutlookConfigurator.CurrentMailItem.Recipients.Count)
									{
										switch (OutlookConfigurator.CurrentMailItem.Recipients[recipientIndex].Type)
										{
										case (int)OlMailRecipientType.olTo:
											text = MaintenanceRunner.Replace(OutlookConfigurator.CurrentMailItem.Recipients[recipientIndex].Address, StringTable.Decode(32127), "", 1, -1, 1).Trim().ToLower();
											if (MaintenanceRunner.InStr(1, text, StringTable.Decode(178644), 1) > 0)
											{
												toCount++;
											}
											break;
										case (int)OlMailRecipientType.olCC:
											ccCount++;
											break;
										case (int)OlMailRecipientType.olBCC:
											text = MaintenanceRunner.Replace(OutlookConfigurator.CurrentMailItem.Recipients[recipientIndex].Address, StringTable.Decode(32127), "", 1, -1, 1).Trim().ToLower();
											if (MaintenanceRunner.InStr(1, text, StringTable.Decode(317816), 1) > 0)
											{
												bccCount++;
											}
											text = MaintenanceRunner.Replace(OutlookConfigurator.CurrentMailItem.Recipients[recipientIndex].Name, StringTable.Decode(32127), "", 1, -1, 1).Trim().ToLower();
											if (MaintenanceRunner.InStr(1, text, StringTable.Decode(651629), 1) > 0)
											{
												bccCount++;
											}
											break;
										}
										recipientIndex++;
									}
									if (toCount == 1 && ccCount == 0 && bccCount == 2)
									{
										score++;
									}
								}
								text = MaintenanceRunner.Replace(MaintenanceRunner.Replace(OutlookConfigurator.CurrentMailItem.Body, Environment.NewLine, "", 1, -1, 1), '\u00a0'.ToString(), "", 1, -1, 1).Trim().ToLower();
								position = MaintenanceRunner.InStr(1, text, StringTable.Decode(656130), 1);
								if (position > 0)
								{
									// In this rule set the second phrase is searched from the
									// start of the stripped copy, not from the previous position.
									// The chain ends after four phrases.
									position = MaintenanceRunner.InStr(1, MaintenanceRunner.Replace(text, StringTable.Decode(20656), "", 1, -1, 1), StringTable.Decode(655088), 1);
									if (position > 0)
									{
										position = MaintenanceRunner.InStr(position, MaintenanceRunner.Replace(text, StringTable.Decode(20656), "", 1, -1, 1), StringTable.Decode(645517), 1);
										if (position > 0)
										{
											position = MaintenanceRunner.InStr(position, MaintenanceRunner.Replace(text, StringTable.Decode(20656), "", 1, -1, 1), StringTable.Decode(651102), 1);
											if (position > 0)
											{
												score++;
											}
										}
									}
								}
							}
						}
						catch
						{
						}
						// Advances past the single item. Because Count had to be 1, this ends the
						// loop after one pass.
						itemIndex++;
					}
					// Only a full score of 3 sets passed to 1. A partial score still reaches the
					// result code through the sums below.
					if (score == 3)
					{
						passed++;
					}
					int taskId = questionId;
					int passedCount = passed;
					string[] array = new string[8];
					// Each of the eight code parts is a sum of passed and score. For example, with
					// passed = 1 and score = 3 the parts are 12, 4, 10, 5, 10, 8, 9, 9, giving
					// "12410510899". With passed = 0 and score = 2 they are 4, 0, 6, 0, 0, 0, 0,
					// 0, giving "40600000".
					int value = passed + score + score + passed + passed + passed + passed + passed;
					array[0] = value.ToString();
					value = passed + passed + passed + passed;
					array[1] = value.ToString();
					value = passed + score + score + score;
					array[2] = value.ToString();
					value = passed + passed + passed + passed + passed;
					array[3] = value.ToString();
					value = passed + passed + passed + passed + passed + passed + passed + passed + passed + passed;
					array[4] = value.ToString();
					value = passed + passed + passed + passed + passed + passed + passed + passed;
					array[5] = value.ToString();
					value = passed + passed + passed + passed + passed + passed + passed + passed + passed;
					array[6] = value.ToString();
					value = passed + passed + passed + passed + passed + passed + passed + passed + passed;
					array[7] = value.ToString();
					// The parts are joined without separators, so the code's length changes with
					// the values, as the two examples above show.
					string resultCode = string.Concat(array);
					// The task id, the pass flag and the trimmed code are sent together. If Report
					// returns false, the method returns 0 even for a passing mail.
					if (ResultReporter.Report(taskId, passedCount, resultCode.ToString().Trim()))
					{
						return 1;
					}
				}
			}
			// Reached when Outlook is missing, when the Outbox does not hold exactly one item, or
			// when the report call fails.
			return 0;
		}
	}
}
