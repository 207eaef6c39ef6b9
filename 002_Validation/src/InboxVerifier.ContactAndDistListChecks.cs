/*
 * Checks Outlook's default Contacts and Deleted Items folders for contacts or distribution lists
 * whose fields match decoded reference strings, and reports a score of 0 or 1 for each question.
 * Each method returns 0 without reading anything when OutlookConfigurator.Application2 is null,
 * and otherwise calls ConnectOutlook before reading the NameSpace. The methods share the static
 * OutlookConfigurator.CurrentFolder, CurrentContact and CurrentDistList fields and overwrite them
 * while scanning, so after a call they hold whatever folder or item was visited last. The first
 * three methods return 0 early when exactly one match is still in Contacts, and
 * CheckDistListPresence returns 0 early when none is. Otherwise the score and a digit string
 * derived from the counts go to ResultReporter.Report, and the method returns 1 only when Report
 * returns true.
 */
using System;
using System.Resources;
using System.Security.Cryptography;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Win32;

namespace Validation
{
    partial class InboxVerifier
    {
        /// <summary>
        /// Scores 1 only when Contacts does not hold exactly one contact matching the
        /// version-specific last name, first name and primary email, and Deleted Items holds
        /// exactly one. For example, 0 matches in Contacts and 1 in Deleted Items gives score 1,
        /// while 2 in Contacts and 0 in Deleted Items gives score 0.
        /// </summary>
        public static int CheckContactDuplicatesWithFallback(int questionId)
        {
            int itemIndex = 0;
            int matchCount = 0;
            int score = 0;
            
            // Without an Outlook application object nothing is read, and the method falls through
            // to return 0.
            if (OutlookConfigurator.Application2 != null)
            {
                matchCount = 0;
                // ConnectOutlook runs before the NameSpace is used, here and in every method
                // below.
                ConnectOutlook();
                OutlookConfigurator.CurrentFolder = OutlookConfigurator.NameSpace.GetDefaultFolder(OlDefaultFolders.olFolderContacts);
                // Outlook collections are 1-based, so the loop runs from 1 to Count inclusive, and
                // Count is read again on each pass.
                for (itemIndex = 1; itemIndex <= OutlookConfigurator.CurrentFolder.Items.Count; itemIndex++)
                {
                    // The cast throws for any item that is not a ContactItem, such as a
                    // distribution list, and the empty catch skips that item. A null LastName,
                    // FirstName or Email1Address also throws on ToLower, so that item is not
                    // counted.
                    try
                    {
                        OutlookConfigurator.CurrentContact = (Microsoft.Office.Interop.Outlook.ContactItem)OutlookConfigurator.CurrentFolder.Items[itemIndex];
                        
                        // The expected names depend on StateHolder.AccessVersion. When it equals
                        // none of the three decoded values, no item can match and matchCount stays
                        // 0. Both sides are lowercased, so the comparison ignores case.
                        if (StateHolder.AccessVersion == StringTable.Decode(1986))
                        {
                            if (OutlookConfigurator.CurrentContact.LastName.ToLower() == StringTable.Decode(147197).ToLower()) { if (OutlookConfigurator.CurrentContact.FirstName.ToLower() == StringTable.Decode(206738).ToLower() && OutlookConfigurator.CurrentContact.Email1Address.ToLower() == StringTable.Decode(653867).ToLower()) { matchCount++; }; }
                        }
                        else if (StateHolder.AccessVersion == StringTable.Decode(36425))
                        { 
                            if (OutlookConfigurator.CurrentContact.LastName.ToLower() == StringTable.Decode(658886).ToLower()) { if (OutlookConfigurator.CurrentContact.FirstName.ToLower() == StringTable.Decode(141869).ToLower() && OutlookConfigurator.CurrentContact.Email1Address.ToLower() == StringTable.Decode(653867).ToLower()) { matchCount++; }; }
                        }

                        else if (StateHolder.AccessVersion == StringTable.Decode(17179))
                        {
                            if (OutlookConfigurator.CurrentContact.LastName.ToLower() == StringTable.Decode(658886).ToLower()) {if (OutlookConfigurator.CurrentContact.FirstName.ToLower() == StringTable.Decode(141869).ToLower()) { if (OutlookConfigurator.CurrentContact.Email1Address.ToLower() == StringTable.Decode(653867).ToLower()) { matchCount++; } } }
                        }
                    }
                    catch { }
                }


                // Exactly one match still in Contacts ends the check with 0 and no call to
                // ResultReporter.Report. A count of 0, or of 2 or more, goes on to Deleted Items.
                if (matchCount == 1) { return 0; }
                
                if (score == 0) 
                { 
                    // The count is reset so the Deleted Items pass is counted on its own, and
                    // matches found in Contacts do not carry over.
                    matchCount = 0;
                    OutlookConfigurator.CurrentFolder = OutlookConfigurator.NameSpace.GetDefaultFolder(OlDefaultFolders.olFolderDeletedItems);
                    for (itemIndex = 1; itemIndex <= OutlookConfigurator.CurrentFolder.Items.Count; itemIndex++)
                    {
                        try
                        {
                            OutlookConfigurator.CurrentContact = (Microsoft.Office.Interop.Outlook.ContactItem)OutlookConfigurator.CurrentFolder.Items[itemIndex];
                            if (StateHolder.AccessVersion == StringTable.Decode(1986))
                            {
                                if (OutlookConfigurator.CurrentContact.LastName.ToLower() == StringTable.Decode(147197).ToLower()) { if (OutlookConfigurator.CurrentContact.FirstName.ToLower() == StringTable.Decode(206738).ToLower() && OutlookConfigurator.CurrentContact.Email1Address.ToLower() == StringTable.Decode(653867).ToLower()) { matchCount++; }; }
                            }
                            else if (StateHolder.AccessVersion == StringTable.Decode(36425))
                            { if (OutlookConfigurator.CurrentContact.LastName.ToLower() == StringTable.Decode(658886).ToLower()) { if (OutlookConfigurator.CurrentContact.FirstName.ToLower() == StringTable.Decode(141869).ToLower() && OutlookConfigurator.CurrentContact.Email1Address.ToLower() == StringTable.Decode(653867).ToLower()) { matchCount++; }; } }

                            else if (StateHolder.AccessVersion == StringTable.Decode(17179))
                            { if (OutlookConfigurator.CurrentContact.LastName.ToLower() == StringTable.Decode(658886).ToLower()) { if (OutlookConfigurator.CurrentContact.FirstName.ToLower() == StringTable.Decode(141869).ToLower()) { if (OutlookConfigurator.CurrentContact.Email1Address.ToLower() == StringTable.Decode(653867).ToLower()) { matchCount++; } } } }
                        }
                        catch { }
                    }


                    // Only exactly one match passes, so 0 or 2 copies in Deleted Items leave score
                    // at 0.
                    if (matchCount == 1) { score++; }
                
                }

                // Each of the eight parts is a sum of score and matchCount turned to text, so the
                // string depends on both counts and gets longer when a part reaches 10 or more.
                // With score 1 and matchCount 1 the parts are 4, 11, 7, 9, 1, 6, 2, 8, giving
                // "411791628". With score 0 and matchCount 2 they give "614000000".
                if (ResultReporter.Report(questionId, score, (score + matchCount + matchCount + matchCount).ToString() + (score + score + score + score + matchCount + matchCount + matchCount + matchCount + matchCount + matchCount + matchCount).ToString() + (score + score + score + score + score + score + score).ToString() + (score + score + score + score + score + score + score + score + score).ToString() + (score).ToString() + (score + score + score + score + score + score).ToString() + (score + score).ToString() + (score + score + score + score + score + score + score + score).ToString())) { return 1; }
            }
            
            
            // Reached when Application2 is null or when Report returns false.
            return 0;
        }

        /// <summary>
        /// Uses the same Contacts pass as CheckContactDuplicatesWithFallback, but here the Deleted
        /// Items pass scores 1 only when it finds no matching contact at all. The contact therefore
        /// has to be absent from Contacts as a single copy and absent from Deleted Items.
        /// </summary>
        public static int CheckContactDuplicatesInBothFolders(int questionId)
        {
            int itemIndex = 0;
            int matchCount = 0;
            int score = 0;

            if (OutlookConfigurator.Application2 != null)
            {
                matchCount = 0;
                ConnectOutlook();
                OutlookConfigurator.CurrentFolder = OutlookConfigurator.NameSpace.GetDefaultFolder(OlDefaultFolders.olFolderContacts);
                for (itemIndex = 1; itemIndex <= OutlookConfigurator.CurrentFolder.Items.Count; itemIndex++)
                {
                    try
                    {
                        OutlookConfigurator.CurrentContact = (Microsoft.Office.Interop.Outlook.ContactItem)OutlookConfigurator.CurrentFolder.Items[itemIndex];

                        if (StateHolder.AccessVersion == StringTable.Decode(1986))
                        {
                            if (OutlookConfigurator.CurrentContact.LastName.ToLower() == StringTable.Decode(147197).ToLower()) { if (OutlookConfigurator.CurrentContact.FirstName.ToLower() == StringTable.Decode(206738).ToLower() && OutlookConfigurator.CurrentContact.Email1Address.ToLower() == StringTable.Decode(653867).ToLower()) { matchCount++; }; }
                        }
                        else if (StateHolder.AccessVersion == StringTable.Decode(36425))
                        {
                            if (OutlookConfigurator.CurrentContact.LastName.ToLower() == StringTable.Decode(658886).ToLower()) { if (OutlookConfigurator.CurrentContact.FirstName.ToLower() == StringTable.Decode(141869).ToLower() && OutlookConfigurator.CurrentContact.Email1Address.ToLower() == StringTable.Decode(653867).ToLower()) { matchCount++; }; }
                        }

                        else if (StateHolder.AccessVersion == StringTable.Decode(17179))
                        {
                            if (OutlookConfigurator.CurrentContact.LastName.ToLower() == StringTable.Decode(658886).ToLower()) { if (OutlookConfigurator.CurrentContact.FirstName.ToLower() == StringTable.Decode(141869).ToLower() && OutlookConfigurator.CurrentContact.Email1Address.ToLower() == StringTable.Decode(653867).ToLower()) { matchCount++; }; }
                        }
                    }
                    catch { }
                }

                // Exactly one match left in Contacts returns 0 with no report, while 0 matches, or
                // 2 or more, go on to Deleted Items.
                if (matchCount == 1) { return 0; }

                // Reset so that the score depends only on the Deleted Items count.
                matchCount = 0;
                OutlookConfigurator.CurrentFolder = OutlookConfigurator.NameSpace.GetDefaultFolder(OlDefaultFolders.olFolderDeletedItems);
                for (itemIndex = 1; itemIndex <= OutlookConfigurator.CurrentFolder.Items.Count; itemIndex++)
                {
                    try
                    {
                        OutlookConfigurator.CurrentContact = (Microsoft.Office.Interop.Outlook.ContactItem)OutlookConfigurator.CurrentFolder.Items[itemIndex];
                        if (StateHolder.AccessVersion == StringTable.Decode(1986))
                        {
                            if (OutlookConfigurator.CurrentContact.LastName.ToLower() == StringTable.Decode(147197).ToLower()) { if (OutlookConfigurator.CurrentContact.FirstName.ToLower() == StringTable.Decode(206738).ToLower() && OutlookConfigurator.CurrentContact.Email1Address.ToLower() == StringTable.Decode(653867).ToLower()) { matchCount++; }; }
                        }
                        else if (StateHolder.AccessVersion == StringTable.Decode(36425))
                        { if (OutlookConfigurator.CurrentContact.LastName.ToLower() == StringTable.Decode(658886).ToLower()) { if (OutlookConfigurator.CurrentContact.FirstName.ToLower() == StringTable.Decode(141869).ToLower() && OutlookConfigurator.CurrentContact.Email1Address.ToLower() == StringTable.Decode(653867).ToLower()) { matchCount++; }; } }

                        else if (StateHolder.AccessVersion == StringTable.Decode(17179))
                        { if (OutlookConfigurator.CurrentContact.LastName.ToLower() == StringTable.Decode(658886).ToLower()) { if (OutlookConfigurator.CurrentContact.FirstName.ToLower() == StringTable.Decode(141869).ToLower()) { if (OutlookConfigurator.CurrentContact.Email1Address.ToLower() == StringTable.Decode(653867).ToLower()) { matchCount++; } } } }
                    }
                    catch { }
                }


                // Score 1 needs zero matches in Deleted Items, so score and matchCount are never
                // both 0 when the report below is built.
                if (matchCount == 0) { score++; }
                // With score 1 and matchCount 0 the parts are 1, 3, 9, 8, 7, 1, 2, 7, giving
                // "13987127". With score 0 and matchCount 2 they are 12, 0, 0, 8, 0, 0, 0, 0,
                // giving "120080000".
                if (ResultReporter.Report(questionId, score, (score + matchCount + matchCount + matchCount + matchCount + matchCount + matchCount).ToString() + (score + score + score).ToString() + (score + score + score + score + score + score + score + score + score).ToString() + (score + score + score + score + matchCount + matchCount + matchCount + matchCount + score + score + score + score).ToString() + (score + score + score + score + score + score + score).ToString() + (score).ToString() + (score + score).ToString() + (score + score + score + score + score + score + score).ToString())) { return 1; }
            }


            return 0;
        }
        /// <summary>
        /// Follows the same two-folder flow for a distribution list. Lists are matched only by
        /// DLName against one decoded name, whatever the AccessVersion, and score 1 needs exactly
        /// one matching list in Deleted Items.
        /// </summary>
        public static int CheckDistListDuplicates(int questionId)
        {
            int itemIndex = 0;
            int matchCount = 0;
            int score = 0;


            if (OutlookConfigurator.Application2 != null)
            {
                matchCount = 0;
                ConnectOutlook();
                OutlookConfigurator.CurrentFolder = OutlookConfigurator.NameSpace.GetDefaultFolder(OlDefaultFolders.olFolderContacts);
                for (itemIndex = 1; itemIndex <= OutlookConfigurator.CurrentFolder.Items.Count; itemIndex++)
                {
                    try
                    {
                        // Contacts and any other entries that are not DistListItem fail this cast
                        // and are skipped by the empty catch, so only distribution lists are
                        // counted. A null DLName is skipped the same way.
                        OutlookConfigurator.CurrentDistList = (Microsoft.Office.Interop.Outlook.DistListItem)OutlookConfigurator.CurrentFolder.Items[itemIndex];
                        if (OutlookConfigurator.CurrentDistList.DLName.ToLower() == StringTable.Decode(272380).ToLower()) { matchCount++; }

                    }
                    catch { }
                }

                // One matching list still in Contacts returns 0 with no report.
                if (matchCount == 1) { return 0; }

                matchCount = 0;
                // The count was just reset, so only lists found in Deleted Items decide the score.
                OutlookConfigurator.CurrentFolder = OutlookConfigurator.NameSpace.GetDefaultFolder(OlDefaultFolders.olFolderDeletedItems);
                for (itemIndex = 1; itemIndex <= OutlookConfigurator.CurrentFolder.Items.Count; itemIndex++)
                {
                    try
                    {
                        OutlookConfigurator.CurrentDistList = (Microsoft.Office.Interop.Outlook.DistListItem)OutlookConfigurator.CurrentFolder.Items[itemIndex];
                        if (OutlookConfigurator.CurrentDistList.DLName.ToLower() == StringTable.Decode(272380).ToLower()) { matchCount++; }

                    }
                    catch { }
                }

                if (matchCount == 1) { score++; }


                // With score 1 and matchCount 1 the parts are 8, 6, 8, 5, 5, 8, 1, 1, giving
                // "86855811". With score 0 and matchCount 0 every part is 0, giving "00000000".
                if (ResultReporter.Report(questionId, score, (matchCount + matchCount + score + score + score + score + score + score).ToString() + (score + score + score + score + score + score).ToString() + (score + score + score + score + matchCount + matchCount + matchCount + matchCount).ToString() + (score + score + score + score + score).ToString() + (score + score + score + score + score).ToString() + (score + score + score + score + score + score + score + score).ToString() + (score).ToString() + (score).ToString())) { return 1; }
            }

            return 0;
        }
        /// <summary>
        /// Makes two passes over Contacts and none over Deleted Items. The first pass requires at
        /// least one distribution list with either of two decoded names. The second scores 1 only
        /// when no list carries the name that CheckDistListDuplicates matches.
        /// </summary>
        public static int CheckDistListPresence(int questionId)
        {
            int itemIndex = 0;
            int matchCount = 0;
            int score = 0;


            if (OutlookConfigurator.Application2 != null)
            {
                matchCount = 0;
                ConnectOutlook();
                OutlookConfigurator.CurrentFolder = OutlookConfigurator.NameSpace.GetDefaultFolder(OlDefaultFolders.olFolderContacts);
                for (itemIndex = 1; itemIndex <= OutlookConfigurator.CurrentFolder.Items.Count; itemIndex++)
                {
                    try
                    {
                        OutlookConfigurator.CurrentDistList = (Microsoft.Office.Interop.Outlook.DistListItem)OutlookConfigurator.CurrentFolder.Items[itemIndex];
                        // Because of the else if, a list is counted at most once, even if both
                        // decoded names lowercase to the same text.
                        if (OutlookConfigurator.CurrentDistList.DLName.ToLower() == StringTable.Decode(661382).ToLower()) { matchCount++; }
                        else if (OutlookConfigurator.CurrentDistList.DLName.ToLower() == StringTable.Decode(327363).ToLower()) { matchCount++; }
                    }
                    catch { }
                }


                // When neither name is present, the method returns 0 without reporting.
                if (matchCount == 0) { return 0; }

                matchCount = 0;
                // The folder is fetched from Contacts again, and this pass counts lists with the
                // third decoded name instead of the first two.
                OutlookConfigurator.CurrentFolder = OutlookConfigurator.NameSpace.GetDefaultFolder(OlDefaultFolders.olFolderContacts);
                for (itemIndex = 1; itemIndex <= OutlookConfigurator.CurrentFolder.Items.Count; itemIndex++)
                {
                    try
                    {
                        OutlookConfigurator.CurrentDistList = (Microsoft.Office.Interop.Outlook.DistListItem)OutlookConfigurator.CurrentFolder.Items[itemIndex];
                        if (OutlookConfigurator.CurrentDistList.DLName.ToLower() == StringTable.Decode(272380).ToLower()) { matchCount++; }

                    }
                    catch { }
                }

                // Any list with that name leaves score at 0.
                if (matchCount == 0) { score++; }


                // Only score feeds this string. Score 1 gives the parts 5, 1, 3, 8, 9, 1, 8, 7,
                // that is "51389187", and score 0 gives "00000000".
                if (ResultReporter.Report(questionId, score, (score + score + score + score + score).ToString() + (score).ToString() + (score + score + score).ToString() + (score + score + score + score + score + score + score + score).ToString() + (score + score + score + score + score + score + score + score + score).ToString() + (score).ToString() + (score + score + score + score + score + score + score + score).ToString() + (score + score + score + score + score + score + score).ToString())) { return 1; }
            }

            return 0;
        }

    }
}
