/*
 * Scores four contact-entry tasks by scanning the default Outlook Contacts folder and counting
 * contacts whose fields equal expected values returned by StringTable.Decode. Each method runs
 * only when OutlookConfigurator.Application2 is set. It calls ConnectOutlook and keeps the folder
 * and each examined item in OutlookConfigurator's shared CurrentFolder and CurrentContact. Fields
 * are tested in nested conditions, so a later field is read only after the earlier ones match, and
 * several expected names depend on StateHolder.AccessVersion. A point is earned only for exactly
 * one match, and ResultReporter.Report receives that score with an answer code built from score
 * and matchCount; its result decides whether the method returns 1 or 0.
 */
using System;
using System.Linq;

namespace Validation
{
    partial class InboxVerifier
    {
        /// <summary>
        /// Counts contacts that match a version-dependent last name, a fixed Email1Address and a
        /// version-dependent first name, then reports the result for questionNumber. Returns 1 only
        /// when Report returns true.
        /// </summary>
        public static int RunLastNameEmailCheck(int questionNumber)
        {
            int itemIndex = 0;
            int matchCount = 0;
            int score = 0;
            if (OutlookConfigurator.Application2 != null) 
            {
                // matchCount counts the matching contacts for this call and starts from zero each time.
                matchCount = 0;

                // ConnectOutlook runs before the folder lookup, which reads
                // OutlookConfigurator.NameSpace.
                ConnectOutlook();

                // The folder is stored in the shared CurrentFolder, replacing whatever folder an
                // earlier call left there.
                OutlookConfigurator.CurrentFolder = OutlookConfigurator.NameSpace.GetDefaultFolder(Microsoft.Office.Interop.Outlook.OlDefaultFolders.olFolderContacts);

                // Outlook collections are 1-based, so the loop runs from 1 to Count inclusive. An
                // empty folder runs no passes, leaves matchCount at 0 and scores zero.
                for (itemIndex = 1; itemIndex <= OutlookConfigurator.CurrentFolder.Items.Count; itemIndex++)
                {
                    // An exception from one item, such as the cast failing because the item is not
                    // a ContactItem, is caught by the empty handler below. Only that item is
                    // skipped, and matchCount keeps what earlier items added.
                    try
                    {
                        OutlookConfigurator.CurrentContact = (Microsoft.Office.Interop.Outlook.ContactItem)OutlookConfigurator.CurrentFolder.Items[itemIndex];

                        // Each of the three alternatives pairs one expected last name with one
                        // AccessVersion value, so a contact matches only the name expected for the
                        // current version. If AccessVersion equals none of the three values, no
                        // contact can match and the score is 0. Both sides are lowercased, which
                        // makes the test case-insensitive.
                        if((OutlookConfigurator.CurrentContact.LastName.ToLower() == StringTable.Decode(170659).ToLower() && StateHolder.AccessVersion == StringTable.Decode(1986)) || (OutlookConfigurator.CurrentContact.LastName.ToLower() == StringTable.Decode(170766).ToLower() && StateHolder.AccessVersion == StringTable.Decode(36425)) || (OutlookConfigurator.CurrentContact.LastName.ToLower() == StringTable.Decode(414263).ToLower() && StateHolder.AccessVersion == StringTable.Decode(17179)))
                        {
                            // The Email1Address test is the same for every version. The first-name
                            // test nested inside it uses one decoded name for two of the three
                            // versions.
                            if ((OutlookConfigurator.CurrentContact.Email1Address.ToLower() == StringTable.Decode(645517).ToLower()))
                            {if ((OutlookConfigurator.CurrentContact.FirstName.ToLower() == StringTable.Decode(660916).ToLower() && StateHolder.AccessVersion == StringTable.Decode(1986)) || (OutlookConfigurator.CurrentContact.FirstName.ToLower() == StringTable.Decode(660935).ToLower() && StateHolder.AccessVersion == StringTable.Decode(36425)) || (OutlookConfigurator.CurrentContact.FirstName.ToLower() == StringTable.Decode(660935).ToLower() && StateHolder.AccessVersion == StringTable.Decode(17179)))
                                {
                                    // A contact adds one however many alternatives it satisfies,
                                    // because all of them sit in a single if joined with ||.
                                    matchCount = matchCount + 1;
                                }
                                    }
                        }
                    }
                    catch
                    {
                    }
                }

                // A point is given only when exactly one contact matches. A duplicate entry (matchCount=2)
                // scores zero, just as no entry does.
                if (matchCount == 1)
                    score = score + 1;

                // The answer code joins eight numbers built from score and matchCount, so it changes with the
                // result. With exactly one match (matchCount=1, score=1) it reads "688624109". With no match
                // it reads "00000000". With two matches (matchCount=2, score=0) it reads "60000000".
                if (ResultReporter.Report(questionNumber, score, string.Concat(new string[] { (score + score + score + matchCount + matchCount + matchCount).ToString(), (score + score + score + score + score + score + score + score).ToString(), (score + score + score + score + score + score + score + score).ToString(), (score + score + score + score + score + score).ToString(), (score + score).ToString(), (score + score + score + score).ToString(), (score + score + score + score + score + score + score + score + score + score).ToString(), (score + score + score + score + score + score + score + score + score).ToString() }).ToString().Trim())) return 1;
            }
            // Reached when Application2 is null, in which case nothing is reported, and also when
            // Report returns false.
            return 0;
        }

        /// <summary>
        /// Follows the same pattern as RunLastNameEmailCheck with a deeper chain. It checks
        /// version-dependent last and first names, a fixed Email1Address, a version-dependent
        /// Email2Address and a business telephone number that may appear in any of three forms.
        /// </summary>
        public static int RunLastNamePhoneCheck(int questionNumber)
        {
            int itemIndex = 0;
            int matchCount = 0;
            int score = 0;
            if (OutlookConfigurator.Application2 != null) 
            {
                matchCount = 0;

                ConnectOutlook();

                OutlookConfigurator.CurrentFolder = OutlookConfigurator.NameSpace.GetDefaultFolder(Microsoft.Office.Interop.Outlook.OlDefaultFolders.olFolderContacts);

                for (itemIndex = 1; itemIndex <= OutlookConfigurator.CurrentFolder.Items.Count; itemIndex++)
                {
                    try
                    {
                        // The contact goes into the shared CurrentContact, so after the loop it
                        // holds the last item that cast successfully.
                        OutlookConfigurator.CurrentContact = (Microsoft.Office.Interop.Outlook.ContactItem)OutlookConfigurator.CurrentFolder.Items[itemIndex];

                        if((OutlookConfigurator.CurrentContact.LastName.ToLower() == StringTable.Decode(660954).ToLower() && StateHolder.AccessVersion == StringTable.Decode(1986)) || (OutlookConfigurator.CurrentContact.LastName.ToLower() == StringTable.Decode(660979).ToLower() && StateHolder.AccessVersion == StringTable.Decode(36425)) || (OutlookConfigurator.CurrentContact.LastName.ToLower() == StringTable.Decode(661004).ToLower() && StateHolder.AccessVersion == StringTable.Decode(17179)))
                        {
                            if ((OutlookConfigurator.CurrentContact.FirstName.ToLower() == StringTable.Decode(71065).ToLower() && StateHolder.AccessVersion == StringTable.Decode(1986)) || (OutlookConfigurator.CurrentContact.FirstName.ToLower() == StringTable.Decode(71349).ToLower() && StateHolder.AccessVersion == StringTable.Decode(36425)) || (OutlookConfigurator.CurrentContact.FirstName.ToLower() == StringTable.Decode(71349).ToLower() && StateHolder.AccessVersion == StringTable.Decode(17179)))
                            {
                                if ((OutlookConfigurator.CurrentContact.Email1Address.ToLower() == StringTable.Decode(317816).ToLower()))
                                {
                                    // Two of the three versions expect the same Email2Address
                                    // value, decoded from 178644, and the third version expects a
                                    // different one.
                                    if ((OutlookConfigurator.CurrentContact.Email2Address.ToLower() == StringTable.Decode(178644).ToLower() && StateHolder.AccessVersion == StringTable.Decode(1986)) || (OutlookConfigurator.CurrentContact.Email2Address.ToLower() == StringTable.Decode(661029).ToLower() && StateHolder.AccessVersion == StringTable.Decode(36425)) || (OutlookConfigurator.CurrentContact.Email2Address.ToLower() == StringTable.Decode(178644).ToLower() && StateHolder.AccessVersion == StringTable.Decode(17179)))
                                    {
                                        // The phone is accepted in three forms, and any one is
                                        // enough: a case-insensitive match, an exact
                                        // case-sensitive Equals, or an exact match after Replace
                                        // removes every occurrence of the substring decoded from
                                        // 20656.
                                        if ((OutlookConfigurator.CurrentContact.BusinessTelephoneNumber.ToLower() == StringTable.Decode(175165).ToLower()) || (OutlookConfigurator.CurrentContact.BusinessTelephoneNumber.Equals(StringTable.Decode(661074))) || (OutlookConfigurator.CurrentContact.BusinessTelephoneNumber.Replace(StringTable.Decode(20656), "").Equals(StringTable.Decode(661103))))
                                        {
                                            matchCount = matchCount + 1;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                }

                // With two matches the score stays 0, and the answer code below becomes
                // "00006080", since only its fifth and seventh parts include matchCount.
                if (matchCount == 1)
                    score = score + 1;

                // Unlike the other checks, some of these eight numbers add matchCount to score. For one match
                // this gives "1010771029112", and for no match "00000000".
                if (ResultReporter.Report(questionNumber, score, string.Concat(new string[] { (score + score + score + score + score + score + score + score + score + score).ToString(), (score + score + score + score + score + score + score + score + score + score).ToString(), (score + score + score + score + score + score + score).ToString(), (score + score + score + score + score + score + score).ToString(), (score + score + score + score + matchCount + matchCount + matchCount).ToString(), (score + score + score + score + score + score).ToString(), (score + score + score + score + score + score + score + matchCount + matchCount + matchCount + matchCount + score + score).ToString(), (score + score).ToString() }).ToString().Trim())) return 1;
            }
            return 0;
        }

        /// <summary>
        /// Checks a version-dependent last name, a version-dependent first name and a fixed
        /// Email1Address, and nothing else. Both names are shared by two of the three versions.
        /// </summary>
        public static int RunEmailOnlyCheck(int questionNumber)
        {
            int itemIndex = 0;
            int matchCount = 0;
            int score = 0;
            if (OutlookConfigurator.Application2 != null) 
            {
                matchCount = 0;

                ConnectOutlook();

                OutlookConfigurator.CurrentFolder = OutlookConfigurator.NameSpace.GetDefaultFolder(Microsoft.Office.Interop.Outlook.OlDefaultFolders.olFolderContacts);

                for (itemIndex = 1; itemIndex <= OutlookConfigurator.CurrentFolder.Items.Count; itemIndex++)
                {
                    try
                    {
                        OutlookConfigurator.CurrentContact = (Microsoft.Office.Interop.Outlook.ContactItem)OutlookConfigurator.CurrentFolder.Items[itemIndex];

                        if((OutlookConfigurator.CurrentContact.LastName.ToLower() == StringTable.Decode(661134).ToLower() && StateHolder.AccessVersion == StringTable.Decode(1986)) || (OutlookConfigurator.CurrentContact.LastName.ToLower() == StringTable.Decode(661155).ToLower() && StateHolder.AccessVersion == StringTable.Decode(36425)) || (OutlookConfigurator.CurrentContact.LastName.ToLower() == StringTable.Decode(661155).ToLower() && StateHolder.AccessVersion == StringTable.Decode(17179)))
                        {
                            if ((OutlookConfigurator.CurrentContact.FirstName.ToLower() == StringTable.Decode(661176).ToLower() && StateHolder.AccessVersion == StringTable.Decode(1986)) || (OutlookConfigurator.CurrentContact.FirstName.ToLower() == StringTable.Decode(661187).ToLower() && StateHolder.AccessVersion == StringTable.Decode(36425)) || (OutlookConfigurator.CurrentContact.FirstName.ToLower() == StringTable.Decode(661187).ToLower() && StateHolder.AccessVersion == StringTable.Decode(17179)))
                            {if ((OutlookConfigurator.CurrentContact.Email1Address.ToLower() == StringTable.Decode(661198).ToLower()))
                                {
                                    matchCount = matchCount + 1;
                                }
                                    }
                        }
                    }
                    catch
                    {
                    }
                }

                // With two matches the score is 0 and only the first part of the code is non-zero
                // (2*4 = 8), so the code reads "80000000".
                if (matchCount == 1)
                    score = score + 1;

                // The third part is score on its own. For one match the code reads "1391849445", and
                // for no match "00000000".
                if (ResultReporter.Report(questionNumber, score, string.Concat(new string[] { (matchCount + matchCount + matchCount + matchCount + score + score + score + score + score + score + score + score + score).ToString(), (score + score + score + score + score + score + score + score + score).ToString(), score.ToString(), (score + score + score + score + score + score + score + score).ToString(), (score + score + score + score).ToString(), (score + score + score + score + score + score + score + score + score).ToString(), (score + score + score + score).ToString(), (score + score + score + score + score).ToString() }).ToString().Trim())) return 1;
            }
            return 0;
        }

        /// <summary>
        /// Requires a version-dependent last name, an empty or null FirstName, fixed Email1Address
        /// and Email2Address values, and a business phone and business fax that are each accepted
        /// in three forms.
        /// </summary>
        public static int RunFaxPhoneCheck(int questionNumber)
        {
            int itemIndex = 0;
            int matchCount = 0;
            int score = 0;
            if (OutlookConfigurator.Application2 != null) 
            {
                matchCount = 0;

                ConnectOutlook();

                OutlookConfigurator.CurrentFolder = OutlookConfigurator.NameSpace.GetDefaultFolder(Microsoft.Office.Interop.Outlook.OlDefaultFolders.olFolderContacts);

                try
                {
                    // Reads the first item's Email1Address once before the loop. If that throws,
                    // for example on an empty folder or when the first item is not a contact,
                    // MaintenanceRunner.Wait(1000) runs and the scan still proceeds, so the
                    // failure never stops the check.
                    string firstEmail = ((Microsoft.Office.Interop.Outlook.ContactItem)OutlookConfigurator.CurrentFolder.Items[1]).Email1Address.ToString();
                }
                catch
                {
                    MaintenanceRunner.Wait(1000);
                }

                for (itemIndex = 1; itemIndex <= OutlookConfigurator.CurrentFolder.Items.Count; itemIndex++)
                {
                    try
                    {
                        OutlookConfigurator.CurrentContact = (Microsoft.Office.Interop.Outlook.ContactItem)OutlookConfigurator.CurrentFolder.Items[itemIndex];

                        // Here the AccessVersion test comes first in each alternative. Because &&
                        // short-circuits, LastName is lowercased only in the branch whose version
                        // matches, and it is never read if no version matches.
                        if ((StateHolder.AccessVersion == StringTable.Decode(1986) && OutlookConfigurator.CurrentContact.LastName.ToLower() == StringTable.Decode(661235).ToLower()) || (StateHolder.AccessVersion == StringTable.Decode(36425) && OutlookConfigurator.CurrentContact.LastName.ToLower() == StringTable.Decode(661252).ToLower()) || (StateHolder.AccessVersion == StringTable.Decode(17179) && OutlookConfigurator.CurrentContact.LastName.ToLower() == StringTable.Decode(651040).ToLower()))
                        {
                            // A contact qualifies only when it has no first name. A null FirstName
                            // passes this test instead of reaching ToLower.
                            if (string.IsNullOrEmpty(OutlookConfigurator.CurrentContact.FirstName))
                            {
                                // Email1Address must equal the value decoded from 178644, which
                                // RunLastNamePhoneCheck expects in Email2Address for two versions.
                                if ((OutlookConfigurator.CurrentContact.Email1Address.ToLower() == StringTable.Decode(178644).ToLower()))
                                {
                                    if ((OutlookConfigurator.CurrentContact.Email2Address.ToLower() == StringTable.Decode(661281).ToLower()))
                                    {
                                        // Uses the same three-form phone test as
                                        // RunLastNamePhoneCheck, with the same decoded values.
                                        if ((OutlookConfigurator.CurrentContact.BusinessTelephoneNumber.ToLower() == StringTable.Decode(175165).ToLower()) || (OutlookConfigurator.CurrentContact.BusinessTelephoneNumber.Equals(StringTable.Decode(661074))) || (OutlookConfigurator.CurrentContact.BusinessTelephoneNumber.Replace(StringTable.Decode(20656), "").Equals(StringTable.Decode(661103))))
                                        {
                                            // The fax uses the same three forms and removes the
                                            // same substring (20656) before the last comparison,
                                            // but it compares against its own expected values.
                                            if ((OutlookConfigurator.CurrentContact.BusinessFaxNumber.ToLower() == StringTable.Decode(174690).ToLower()) || (OutlookConfigurator.CurrentContact.BusinessFaxNumber.Equals(StringTable.Decode(661322))) || (OutlookConfigurator.CurrentContact.BusinessFaxNumber.Replace(StringTable.Decode(20656), "").Equals(StringTable.Decode(661351))))
                                            {
                                                matchCount = matchCount + 1;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                }

                if (matchCount == 1)
                    score = score + 1;

                // Three of the parts include matchCount. With one match (score=1, matchCount=1)
                // the parts are 8, 6, 13, 6, 6, 8, 6 and 3, so the code reads "86136863". With no
                // match it reads "00000000". With two matches (score=0, matchCount=2) it reads
                // "28800000".
                if (ResultReporter.Report(questionNumber, score, string.Concat(new string[] { (score + score + score + score + score + score + score + matchCount).ToString(), (score + score + matchCount + matchCount + matchCount + matchCount).ToString(), (score + score + matchCount + matchCount + matchCount + matchCount + score + score + score + score + score + score + score).ToString(), (score + score + score + score + score + score).ToString(), (score + score + score + score + score + score).ToString(), (score + score + score + score + score + score + score + score).ToString(), (score + score + score + score + score + score).ToString(), (score + score + score).ToString() }).ToString().Trim())) return 1;
            }
            return 0;
        }

    }


}
