/*
 * Loads one slot's entry from a remote report into shared state, in a fixed order. The shared
 * entry and slot marker are cleared first. The report is then requested using the slot's Id,
 * Revision and UseCache. The reply is parsed as XML and its status is checked. Entry fields and
 * one item per child node are then copied into StateHolder.CurrentEntry. CurrentSlot is set to the
 * index only when every step has completed, so callers can read it to tell whether a loaded entry
 * is current.
 */
using System;
namespace Validation
{
    public static partial class MaintenanceRunner
    {
        public static bool TryLoadSlot(int slotIndex, ref string errorMessage)
        {
            // Resetting before the request means any early return leaves no stale entry or slot
            // from an earlier load.
            StateHolder.CurrentEntry = default(BusyScope.SavedPoint);
            // -1 marks that no slot is loaded.
            StateHolder.CurrentSlot = -1;
            string text = "";
            try
            {
                text = BillingService.RequestReport(StringTable.Decode(1632599), StateHolder.Slots[slotIndex].Id, StateHolder.Slots[slotIndex].Revision, StateHolder.Slots[slotIndex].UseCache);
            }
            catch
            {
                // Only a failure of the request itself is caught and mapped to this text, so
                // parsing errors further down propagate to the caller.
                errorMessage = StateHolder.Texts[893];
                return false;
            }
            System.Xml.XmlDocument xmlDocument = new System.Xml.XmlDocument();
            // With no resolver, the parser fetches no external resources while loading the reply.
            xmlDocument.XmlResolver = null;
            xmlDocument.LoadXml(text);
            System.Xml.XmlNode xmlNode = xmlDocument.SelectSingleNode(StringTable.Decode(315814));
            if (xmlNode == null)
            {
                // This path leaves errorMessage exactly as the caller passed it in.
                return false;
            }
            bool ok = ParseBool(xmlNode.SelectSingleNode(StringTable.Decode(315823)).InnerText);
            string errorText = xmlNode.SelectSingleNode(StringTable.Decode(315838)).InnerText;
            // A false status stops here, even with empty error text.
            if (!ok)
            {
                errorMessage = errorText;
                return false;
            }
            System.Xml.XmlNode entryNode = xmlNode.SelectSingleNode(StringTable.Decode(1632606));
            StateHolder.CurrentEntry.Id = System.Convert.ToInt32(entryNode.SelectSingleNode(StringTable.Decode(26957)).InnerText);
            StateHolder.CurrentEntry.Title = entryNode.SelectSingleNode(StringTable.Decode(1323778)).InnerText;
            // The entry starts fresh, with zeroed counters, empty collections and IsNew set,
            // whatever the reply holds.
            StateHolder.CurrentEntry.Score = 0;
            StateHolder.CurrentEntry.Elapsed = 0;
            StateHolder.CurrentEntry.Items = new BusyScope.SavedItem[0];
            StateHolder.CurrentEntry.Blocks = new BusyScope.SavedPoint[0];
            StateHolder.CurrentEntry.IsNew = true;
            StateHolder.CurrentEntry.Language = entryNode.SelectSingleNode(StringTable.Decode(1348744)).InnerText;
            StateHolder.CurrentEntry.Duration = 0d;
            StateHolder.CurrentEntry.Shuffle = ParseBool(entryNode.SelectSingleNode(StringTable.Decode(1632621)).InnerText);
            StateHolder.CurrentEntry.ShowAnswers = ParseBool(entryNode.SelectSingleNode(StringTable.Decode(1632656)).InnerText);
            StateHolder.CurrentEntry.Level = (Difficulty.QuizLevel)System.Convert.ToInt32(entryNode.SelectSingleNode(StringTable.Decode(1632685)).InnerText);
            StateHolder.CurrentEntry.AllowBack = ParseBool(entryNode.SelectSingleNode(StringTable.Decode(1632710)).InnerText);
            StateHolder.CurrentEntry.ShowScore = ParseBool(entryNode.SelectSingleNode(StringTable.Decode(1632777)).InnerText);
            StateHolder.CurrentEntry.AllowReview = ParseBool(entryNode.SelectSingleNode(StringTable.Decode(1632842)).InnerText);
            StateHolder.CurrentEntry.TimeLimit = System.Convert.ToInt32(entryNode.SelectSingleNode(StringTable.Decode(1632905)).InnerText);
            System.Xml.XmlNode itemsNode = entryNode.SelectSingleNode(StringTable.Decode(311702));
            // The array is sized from the child count, so each child node becomes one item; a
            // reply with three children yields Items[0] to Items[2].
            StateHolder.CurrentEntry.Items = new BusyScope.SavedItem[itemsNode.ChildNodes.Count];
            for (int i = 0; i < itemsNode.ChildNodes.Count; i++)
            {
                StateHolder.CurrentEntry.Items[i].Id = System.Convert.ToInt32(itemsNode.ChildNodes[i].SelectSingleNode(StringTable.Decode(1356820)).InnerText);
                StateHolder.CurrentEntry.Items[i].QuestionCount = System.Convert.ToInt32(itemsNode.ChildNodes[i].SelectSingleNode(StringTable.Decode(310119)).InnerText);
                StateHolder.CurrentEntry.Items[i].Tags = new BusyScope.SavedTag[0];
                StateHolder.CurrentEntry.Items[i].IsLoaded = false;
                StateHolder.CurrentEntry.Items[i].IsVisible = true;
                StateHolder.CurrentEntry.Items[i].Answer = "";
                StateHolder.CurrentEntry.Items[i].Note = "";
                // Each item copies the parent's Id and Language, so both must be assigned before
                // this loop.
                StateHolder.CurrentEntry.Items[i].ParentId = StateHolder.CurrentEntry.Id;
                StateHolder.CurrentEntry.Items[i].Language = StateHolder.CurrentEntry.Language;
                StateHolder.CurrentEntry.Items[i].IsRemote = true;
            }
            // Any exception thrown while filling fields skips this line, leaving CurrentSlot at -1
            // while CurrentEntry may already be partly filled.
            StateHolder.CurrentSlot = slotIndex;
            return true;
        }
    }
}
