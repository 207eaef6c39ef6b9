/*
 * Scores one Outlook mail for a question by checking the Outbox through the shared
 * OutlookConfigurator state and reporting the result through ResultReporter. The Outbox must hold
 * exactly one item. If its subject matches, four checks can each add a point: no attachments, the
 * recipient fields, a phrase in the plain body, and an ordered run of markers in the HTML body.
 * The score and a bonus for a full score are passed to ResultReporter.Report, and the method
 * returns 1 only when that call returns true.
 */
using System;

namespace Validation {
  internal partial class InboxVerifier {
    /// <summary>
    /// Returns 0 when Application2 is null, when the Outbox does not hold exactly one item, or when
    /// Report returns false; otherwise it returns 1.
    /// </summary>
    public static int VerifyOutbox(int questionIndex) {
      string text = "";
      int index = 0;
      int recipientIndex = 0;
      // score counts the four checks, so it ranges from 0 to 4; bonus becomes 1 only when all four
      // pass.
      int score = 0;
      int bonus = 0;
      int position = 0;
      // toMatches can reach 2 from a single To recipient, since its address and its name are each
      // checked and each can add one.
      int toMatches = 0;
      int ccCount = 0;
      int bccCount = 0;
      if((object)OutlookConfigurator.Application2 !=
                null) {
        OutlookConfigurator.CurrentFolder =
                null;
        // The Outbox folder is stored in the shared CurrentFolder, and CurrentMailItem is set from
        // it below, so later code reading those fields sees this item.
        OutlookConfigurator.CurrentFolder = ((Microsoft.Office.Interop.Outlook._NameSpace)OutlookConfigurator.NameSpace).GetDefaultFolder(Microsoft.Office.Interop.Outlook.OlDefaultFolders.olFolderOutbox);
        // Any count other than one, including an empty Outbox, scores nothing and skips Report
        // entirely.
        if(((Microsoft.Office.Interop.Outlook._Items)OutlookConfigurator.CurrentFolder.Items).Count !=
                1) {
          return 0;
        }
        score = 0;
        // index is the 1-based item counter here and is reused below as the start position for the
        // HTML searches. With exactly one item, the loop ends after that item either way, because
        // index is at least 1 before the increment at the loop's end.
        index = 1;
        while(index <=
                ((Microsoft.Office.Interop.Outlook._Items)OutlookConfigurator.CurrentFolder.Items).Count) {
          // An exception anywhere in the item's checks, such as a failed cast to MailItem, skips
          // the rest of that item's checks but keeps the points already added.
          try {
            OutlookConfigurator.CurrentMailItem =
                    (Microsoft.Office.Interop.Outlook.MailItem)(object)((Microsoft.Office.Interop.Outlook._Items)OutlookConfigurator.CurrentFolder.Items)[(object)index];
            // The subject is compared after trimming, with both sides lower-cased; a mismatch
            // leaves score at 0 for this item.
            if(((Microsoft.Office.Interop.Outlook._MailItem)OutlookConfigurator.CurrentMailItem).Subject.Trim().ToLower() ==
                    StringTable.Decode(313353).ToLower()) {
              if(((Microsoft.Office.Interop.Outlook._MailItem)OutlookConfigurator.CurrentMailItem).Attachments.Count ==
                      0) {
                score++;
              }
              PrepareCurrentMail();
              toMatches = 0;
              ccCount = 0;
              bccCount = 0;
              // The recipient point needs exactly one recipient, so the loop below runs once, and
              // a CC or BCC recipient would already make the count exceed one.
              if(((Microsoft.Office.Interop.Outlook._MailItem)OutlookConfigurator.CurrentMailItem).Recipients.Count ==
                      1) {
                recipientIndex = 1;
                while(recipientIndex <=
                        ((Microsoft.Office.Interop.Outlook._MailItem)OutlookConfigurator.CurrentMailItem).Recipients.Count) {
                  switch(((Microsoft.Office.Interop.Outlook._MailItem)OutlookConfigurator.CurrentMailItem).Recipients[(object)recipientIndex].Type) {
                    case (int)Microsoft.Office.Interop.Outlook.OlMailRecipientType.olTo:
                      // A decoded substring is removed from the address before the lower-cased
                      // text is searched for a second decoded substring.
                      text = MaintenanceRunner.Replace(((Microsoft.Office.Interop.Outlook._MailItem)OutlookConfigurator.CurrentMailItem).Recipients[(object)recipientIndex].Address, StringTable.Decode(32127), "", 1, -1, 1).Trim().ToLower();
                      if(MaintenanceRunner.InStr(1, text, StringTable.Decode(645517), 1) >
                              0) {
                        toMatches++;
                      }
                      text = MaintenanceRunner.Replace(((Microsoft.Office.Interop.Outlook._MailItem)OutlookConfigurator.CurrentMailItem).Recipients[(object)recipientIndex].Name, StringTable.Decode(32127), "", 1, -1, 1).Trim().ToLower();
                      // The name adds a match if it contains either of two decoded substrings, or
                      // a third substring when AccessVersion equals the string decoded for the
                      // second version branch; otherwise the break skips the increment.
                      if(!(MaintenanceRunner.InStr(1, text, StringTable.Decode(525541), 1) >
                                 0 && StateHolder.AccessVersion ==
                                 StringTable.Decode(1986)) &&
                              MaintenanceRunner.InStr(1, text, StringTable.Decode(654044), 1) <=
                              0 &&
                              MaintenanceRunner.InStr(1, text, StringTable.Decode(651505), 1) <=
                              0) {
                        break;
                      }
                      toMatches++;
                      break;
                    // CC and BCC are counted only so the check after the loop can require both to
                    // be zero; Originator entries are ignored.
                    case (int)Microsoft.Office.Interop.Outlook.OlMailRecipientType.olCC: ccCount++;
                      break;
                    case (int)Microsoft.Office.Interop.Outlook.OlMailRecipientType.olBCC: bccCount++;
                      break;
                    case (int)Microsoft.Office.Interop.Outlook.OlMailRecipientType.olOriginator:
                      break;
                  }
                  recipientIndex++;
                }
                // Example: one To recipient whose address and name both match gives toMatches 2,
                // ccCount 0 and bccCount 0, which adds one point; a match on the address alone
                // gives 1 and adds nothing.
                if(toMatches == 2 && ccCount ==
                        0 && bccCount == 0) {
                  score++;
                }
              }
              // Newlines and non-breaking spaces are stripped before trimming and lower-casing, so
              // a phrase broken across lines in the body can still be found.
              text =
                      MaintenanceRunner.Replace(MaintenanceRunner.Replace(((Microsoft.Office.Interop.Outlook._MailItem)OutlookConfigurator.CurrentMailItem).Body, System.Environment.NewLine, "", 1, -1, 1), '\u00A0'.ToString(), "", 1, -1, 1).Trim().ToLower();
              // AccessVersion selects which expected phrase to look for; a version matching none
              // of the three strings earns no body point.
              if(StateHolder.AccessVersion ==
                      StringTable.Decode(36425)) {
                if(MaintenanceRunner.InStr(1, text.ToLower(), StringTable.Decode(653976).ToLower().ToLower(), 1) >
                        0) {
                  score++;
                }
              } else if(StateHolder.AccessVersion ==
                      StringTable.Decode(1986)) {
                if(MaintenanceRunner.InStr(1, text, StringTable.Decode(653947).ToLower(), 1) >
                        0) {
                  score++;
                }
              } else if(StateHolder.AccessVersion ==
                      StringTable.Decode(17179)) {
                if(MaintenanceRunner.InStr(1, text, StringTable.Decode(654013), 1) >
                        0) {
                  score++;
                }
              }
              // The HTML body is searched as is, without the newline stripping or lower-casing
              // applied to the plain body.
              text = ((Microsoft.Office.Interop.Outlook._MailItem)OutlookConfigurator.CurrentMailItem).HTMLBody;
              // The first three characters of c59930ebae47cf94c8c32b16fe5c2733e, or two prefixes,
              // choose between two marker chains. The chains share the version-specific searches
              // and differ in the fixed markers between them.
              if(MaintenanceRunner.Left(StateHolder.c59930ebae47cf94c8c32b16fe5c2733e, 3) ==
                      StringTable.Decode(231079) ||
                      (MaintenanceRunner.Left(StateHolder.c59930ebae47cf94c8c32b16fe5c2733e, 3) ==
                               StringTable.Decode(231086) || (StateHolder.c59930ebae47cf94c8c32b16fe5c2733e.StartsWith(
                                              StringTable.Decode(231093)) || StateHolder.c59930ebae47cf94c8c32b16fe5c2733e.StartsWith(
                                              StringTable.Decode(231100))))) {
                if(StateHolder.AccessVersion ==
                        StringTable.Decode(36425)) {
                  position =
                          MaintenanceRunner.InStr(1, text, StringTable.Decode(654161), 1);
                } else if(StateHolder.AccessVersion ==
                        StringTable.Decode(1986)) {
                  position =
                          MaintenanceRunner.InStr(1, text, StringTable.Decode(654168), 1);
                } else if(StateHolder.AccessVersion ==
                        StringTable.Decode(17179)) {
                  position =
                          MaintenanceRunner.InStr(1, text, StringTable.Decode(654171), 1);
                }
                // Each search starts at the position where the previous marker was found, so all
                // six markers must appear in this order. A missing marker stops the chain without
                // a point.
                if(position > 0) {
                  index = position;
                  position =
                          MaintenanceRunner.InStr(index, text, StringTable.Decode(654178), 1);
                  if(position > 0) {
                    index = position;
                    if(StateHolder.AccessVersion ==
                            StringTable.Decode(36425)) {
                      position =
                              MaintenanceRunner.InStr(index, text, StringTable.Decode(654185), 1);
                    } else if(StateHolder.AccessVersion ==
                            StringTable.Decode(1986)) {
                      position =
                              MaintenanceRunner.InStr(index, text, StringTable.Decode(654196), 1);
                    } else if(StateHolder.AccessVersion ==
                            StringTable.Decode(17179)) {
                      position =
                              MaintenanceRunner.InStr(index, text, StringTable.Decode(654207), 1);
                    }
                    if(position > 0) {
                      index = position;
                      position =
                              MaintenanceRunner.InStr(index, text, StringTable.Decode(654218), 1);
                      if(position > 0) {
                        index = position;
                        position =
                                MaintenanceRunner.InStr(index, text, StringTable.Decode(654227), 1);
                        if(position >
                                0) {
                          index =
                                  position;
                          if(StateHolder.AccessVersion ==
                                  StringTable.Decode(36425)) {
                            position = MaintenanceRunner.InStr(index, text, StringTable.Decode(654234), 1);
                          } else if(StateHolder.AccessVersion ==
                                  StringTable.Decode(1986)) {
                            position = MaintenanceRunner.InStr(index, text, StringTable.Decode(654251), 1);
                          } else if(StateHolder.AccessVersion ==
                                  StringTable.Decode(17179)) {
                            position = MaintenanceRunner.InStr(index, text, StringTable.Decode(654264), 1);
                          }
                          if(position > 0) {
                            index = position;
                            position = MaintenanceRunner.InStr(index, text, StringTable.Decode(654275), 1);
                            if(position > 0) {
                              // All six markers were found in order, which earns the HTML point
                              // for the first chain.
                              score++;
                            }
                          }
                        }
                      }
                    }
                  }
                }
              } else {
                // Same six-step ordered search as above, but with a different fixed marker at the
                // second, fourth, fifth and sixth steps.
                if(StateHolder.AccessVersion ==
                        StringTable.Decode(36425)) {
                  position =
                          MaintenanceRunner.InStr(1, text, StringTable.Decode(654161), 1);
                } else if(StateHolder.AccessVersion ==
                        StringTable.Decode(1986)) {
                  position =
                          MaintenanceRunner.InStr(1, text, StringTable.Decode(654168), 1);
                } else if(StateHolder.AccessVersion ==
                        StringTable.Decode(17179)) {
                  position =
                          MaintenanceRunner.InStr(1, text, StringTable.Decode(654171), 1);
                }
                // If position stays 0, either because the first marker is absent or because
                // AccessVersion matched no branch, the chain stops here.
                if(position > 0) {
                  index = position;
                  position =
                          MaintenanceRunner.InStr(index, text, StringTable.Decode(654284), 1);
                  if(position > 0) {
                    index = position;
                    if(StateHolder.AccessVersion ==
                            StringTable.Decode(36425)) {
                      position =
                              MaintenanceRunner.InStr(index, text, StringTable.Decode(654185), 1);
                    } else if(StateHolder.AccessVersion ==
                            StringTable.Decode(1986)) {
                      position =
                              MaintenanceRunner.InStr(index, text, StringTable.Decode(654196), 1);
                    } else if(StateHolder.AccessVersion ==
                            StringTable.Decode(17179)) {
                      position =
                              MaintenanceRunner.InStr(index, text, StringTable.Decode(654207), 1);
                    }
                    if(position > 0) {
                      index = position;
                      position =
                              MaintenanceRunner.InStr(index, text, StringTable.Decode(654301), 1);
                      if(position > 0) {
                        index = position;
                        position =
                                MaintenanceRunner.InStr(index, text, StringTable.Decode(654320), 1);
                        if(position >
                                0) {
                          index =
                                  position;
                          if(StateHolder.AccessVersion ==
                                  StringTable.Decode(36425)) {
                            position = MaintenanceRunner.InStr(index, text, StringTable.Decode(654234), 1);
                          } else if(StateHolder.AccessVersion ==
                                  StringTable.Decode(1986)) {
                            position = MaintenanceRunner.InStr(index, text, StringTable.Decode(654251), 1);
                          } else if(StateHolder.AccessVersion ==
                                  StringTable.Decode(17179)) {
                            position = MaintenanceRunner.InStr(index, text, StringTable.Decode(654264), 1);
                          }
                          if(position > 0) {
                            index = position;
                            position = MaintenanceRunner.InStr(index, text, StringTable.Decode(654329), 1);
                            if(position > 0) {
                              // All six markers of the second chain were found in order, which
                              // earns the HTML point.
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
          } catch {
          }
          // Advancing past the single item ends the loop, since the count was required to be 1.
          index++;
        }
        // Only a perfect score of 4 earns the bonus; a partial score leaves bonus at 0.
        if(score == 4) {
          bonus++;
        }
        // The reported value is four times score plus three times bonus: a full score gives 4×4 +
        // 3×1 = 19, while three points give 12 with no bonus.
        if(ResultReporter.Report(questionIndex, bonus, (score + score + score + score + bonus + bonus + bonus).ToString().Trim())) {
          return 1;
        }
      }
      // Reached when Application2 is null or Report returned false; the earlier return handles a
      // wrong Outbox count.
      return 0;
    }
  }
}
