/*
 * Fetches record data from remote handlers as XML and turns it into in-memory structures or raw
 * XML strings. Each method builds a JSON_REQUEST naming a handler and method, sends it through a
 * new ExamWebClient to the same decoded address, and reads the reply's InnerXml, with a null reply
 * becoming an empty string. LoadSeries and LoadNodeNames each make two calls in a row, and the
 * second call uses the FactID read from the first reply. Both fill arguments the caller passes by
 * ref, while LoadConfig writes into the shared Models.Location instead. The remaining methods
 * return the reply XML unparsed for the caller to read.
 */
using System;
using System.Globalization;
using System.Xml;
using ELBERA;

namespace Validation
{
    internal static partial class BillingService
    {
        #region


        /// <summary>
        /// Returns true once the first reply has an XML root, even when later nodes are missing,
        /// and false when the root is missing or anything throws. Because seriesData is written in
        /// place, a false result can leave it partly filled.
        /// </summary>
        internal static bool LoadSeries(int factId, ref Models.SeriesData seriesData)
        {
            string[] fact;
            int totalLength = 0;
            int groupIndex;
            int groupKey;
            int itemIndex;
            string[] groupEntries;

            string mapProperties = "";

            int partIndex;
            int itemKey;

            try
            {
                // Each parallel array starts at length one, so index 0 is a placeholder and the
                // row read at position i lands at index i + 1. With two rows, each array ends with
                // length 3.
                Array.Resize(ref seriesData.Totals, 1);
                Array.Resize(ref seriesData.Amounts, 1);
                Array.Resize(ref seriesData.Names, 1);
                Array.Resize(ref seriesData.Counts, 1);
                Array.Resize(ref seriesData.Flags, 1);
                // Total is cleared here so a failed load never leaves the previous record's
                // total behind.
                seriesData.Kind = factId;
                seriesData.Total = 0;
                JSON_REQUEST layersRequest = new JSON_REQUEST("RDSUpload.ashx", "cssSaveFactLayersPerMp");
                layersRequest.AddParameter("FactID", factId);
                ExamWebClient layersClient = new ExamWebClient();
                XmlDocument layersResponse = layersClient.SendRequest(StringTable.Decode(1153123), layersRequest, true, StateHolder.Texts[516]);
                string layersXml = (layersResponse != null) ? layersResponse.InnerXml : "";
                XmlDocument layersDocument = new XmlDocument();
                // Clearing the resolver keeps LoadXml from fetching any DTD or external entity the
                // reply might reference.
                layersDocument.XmlResolver = null;
                // A null reply became an empty string above, and LoadXml throws on it, so a failed
                // call ends in the catch and returns false.
                layersDocument.LoadXml(layersXml);
                XmlNode layersRoot = layersDocument.SelectSingleNode("XML");
                if (layersRoot != null)
                {
                    XmlNode layersNode = layersRoot.SelectSingleNode("CssSaveFactMpLayers");
                    if (layersNode != null)
                    {
                        // Only the first child of the layers node is read. If it or any named
                        // element is missing, the null access throws and the method returns false.
                        seriesData.Owner = MaintenanceRunner.ToInt(layersNode.ChildNodes[0].SelectSingleNode("RA_rid").InnerText);
                        seriesData.Value = MaintenanceRunner.ToInt(layersNode.ChildNodes[0].SelectSingleNode("RU_rid").InnerText);
                        mapProperties = layersNode.ChildNodes[0].SelectSingleNode("MapProperties").InnerText;
                        JSON_REQUEST mappingsRequest = new JSON_REQUEST("RDSUpload.ashx", "cssSaveFactMappings");
                        // The second request uses the FactID from the reply, not the factId
                        // argument.
                        mappingsRequest.AddParameter("FactID", MaintenanceRunner.ToInt(layersNode.ChildNodes[0].SelectSingleNode("FactID").InnerText));
                        ExamWebClient mappingsClient = new ExamWebClient();
                        XmlDocument mappingsResponse = mappingsClient.SendRequest(StringTable.Decode(1153123), mappingsRequest, true, StateHolder.Texts[516]);
                        string mappingsXml = (mappingsResponse != null) ? mappingsResponse.InnerXml : "";
                        XmlDocument mappingsDocument = new XmlDocument();
                        mappingsDocument.XmlResolver = null;
                        mappingsDocument.LoadXml(mappingsXml);
                        XmlNode mappingsRoot = mappingsDocument.SelectSingleNode("XML");
                        if (mappingsRoot != null)
                        {
                            XmlNode tableNode = mappingsRoot.SelectSingleNode("TableFactMp");
                            if (tableNode != null)
                            {
                                for (int i = 0; i < tableNode.ChildNodes.Count; i++)
                                {
                                    // Growing every array by one for each row keeps all five the
                                    // same length, and GetUpperBound(0) then points at the new
                                    // last slot.
                                    Array.Resize(ref seriesData.Totals, seriesData.Totals.GetUpperBound(0) + 2);
                                    // InvariantInfo makes the parse expect a '.' decimal separator
                                    // whatever the machine's culture, so "12.5" reads as 12.5.
                                    seriesData.Totals[seriesData.Totals.GetUpperBound(0)] = Convert.ToDouble(tableNode.ChildNodes[i].SelectSingleNode("Longitude").InnerText, NumberFormatInfo.InvariantInfo);
                                    Array.Resize(ref seriesData.Amounts, seriesData.Amounts.GetUpperBound(0) + 2);
                                    seriesData.Amounts[seriesData.Amounts.GetUpperBound(0)] = Convert.ToDouble(tableNode.ChildNodes[i].SelectSingleNode("Latitude").InnerText, NumberFormatInfo.InvariantInfo);
                                    Array.Resize(ref seriesData.Names, seriesData.Names.GetUpperBound(0) + 2);
                                    seriesData.Names[seriesData.Names.GetUpperBound(0)] = tableNode.ChildNodes[i].SelectSingleNode("Value").InnerText;
                                    // The running sum of name lengths becomes Total, so names "ab"
                                    // and "cde" give 5.
                                    totalLength += seriesData.Names[seriesData.Names.GetUpperBound(0)].Length;
                                    Array.Resize(ref seriesData.Counts, seriesData.Counts.GetUpperBound(0) + 2);
                                    seriesData.Counts[seriesData.Counts.GetUpperBound(0)] = MaintenanceRunner.ToInt(tableNode.ChildNodes[i].SelectSingleNode("TF_rid").InnerText);
                                    Array.Resize(ref seriesData.Flags, seriesData.Flags.GetUpperBound(0) + 2);
                                    if (MaintenanceRunner.IsNonZero(MaintenanceRunner.ToInt(tableNode.ChildNodes[i].SelectSingleNode("IsTextual").InnerText)))
                                    {
                                        seriesData.Flags[seriesData.Flags.GetUpperBound(0)] = true;
                                    }
                                    else
                                    {
                                        seriesData.Flags[seriesData.Flags.GetUpperBound(0)] = false;
                                    }
                                }
                            }
                        }
                    }
                    // This line is reached even when the layers node was missing. In that case
                    // Total stays 0 and every array holds just its placeholder.
                    seriesData.Total = totalLength;
                    // Sections gets one entry per Amounts slot, placeholder included, so section
                    // indexes line up with the row indexes of the other arrays.
                    Array.Resize(ref seriesData.Sections, seriesData.Amounts.GetUpperBound(0) + 1);
                    groupIndex = 0;
                    while (groupIndex <= seriesData.Sections.GetUpperBound(0))
                    {
                        Array.Resize(ref seriesData.Sections[groupIndex].Segments, 1);
                        Array.Resize(ref seriesData.Sections[groupIndex].Segments[0].Words, 1);
                        // A newly created placeholder slot is null, so it is turned into an empty
                        // string before its Length is read.
                        if (seriesData.Names[groupIndex] == null)
                        {
                            seriesData.Names[groupIndex] = "";
                        }
                        // For a name longer than one character, the text from
                        // MaintenanceRunner.Mid(name, 1, length - 1) is split on single spaces,
                        // and Segments gets one entry more than the pieces, so three pieces give
                        // four segments. Shorter names keep one segment.
                        if (seriesData.Names[groupIndex].Length > 1)
                        {
                            fact = MaintenanceRunner.Mid(seriesData.Names[groupIndex], 1, seriesData.Names[groupIndex].Length - 1).Split(' ');
                            Array.Resize(ref seriesData.Sections[groupIndex].Segments, fact.GetUpperBound(0) + 2);
                        }
                        else
                        {
                            Array.Resize(ref seriesData.Sections[groupIndex].Segments, 1);
                        }
                        partIndex = 0;
                        // Every segment starts with a one-slot Words array, so words appended
                        // later also begin at index 1.
                        while (partIndex <= seriesData.Sections[groupIndex].Segments.GetUpperBound(0))
                        {
                            Array.Resize(ref seriesData.Sections[groupIndex].Segments[partIndex].Words, 1);
                            partIndex++;
                        }
                        groupIndex++;
                    }
                    groupEntries = null;
                    string[] itemEntries = null;
                    fact = null;
                    // With no map properties, the sections keep only their empty segments and the
                    // method still returns true.
                    if (mapProperties != null && mapProperties != "")
                    {
                        groupEntries = mapProperties.Split('|');
                        groupIndex = 0;
                        while (groupIndex <= groupEntries.GetUpperBound(0))
                        {
                            // Each '|' group is split on every ':' and only fields 0 and 1 are
                            // used. Field 0 is the section index and field 1 holds the items.
                            string[] groupFields = groupEntries[groupIndex].Split(new string[]
                            {
                            ":"
                            }, StringSplitOptions.None);
                            // Convert.ToInt32 throws on non-numeric text, and a missing field 1
                            // throws on indexing; both end in the catch and return false.
                            groupKey = Convert.ToInt32(groupFields[0]);
                            itemEntries = groupFields[1].Split(new string[]
                            {
                            ";;"
                            }, StringSplitOptions.None);
                            itemIndex = 0;
                            while (itemIndex <= itemEntries.GetUpperBound(0))
                            {
                                // Each ';;' item is split on '::'. Field 0 picks the segment and
                                // field 1 is split on ';' into words.
                                string[] itemFields = itemEntries[itemIndex].Split(new string[]
                                {
                                "::"
                                }, StringSplitOptions.None);
                                itemKey = Convert.ToInt32(itemFields[0]);
                                fact = itemFields[1].Split(new string[]
                                {
                                ";"
                                }, StringSplitOptions.None);
                                partIndex = 0;
                                while (partIndex <= fact.GetUpperBound(0))
                                {
                                    // The keys index straight into Sections and Segments, so a key
                                    // past the sizes built above throws and the load returns
                                    // false. Each word is appended after the segment's placeholder
                                    // slot.
                                    Array.Resize(ref seriesData.Sections[groupKey].Segments[itemKey].Words, seriesData.Sections[groupKey].Segments[itemKey].Words.GetUpperBound(0) + 2);
                                    seriesData.Sections[groupKey].Segments[itemKey].Words[seriesData.Sections[groupKey].Segments[itemKey].Words.GetUpperBound(0)] = fact[partIndex];
                                    partIndex++;
                                }
                                itemIndex++;
                            }
                            groupIndex++;
                        }
                    }
                    return true;

                }
            }
            catch
            {
                // Every failure inside the try is swallowed here, and the caller sees only false.
                return false;
            }
            // This is reached only when the first reply has no XML root.
            return false;
        }


        /// <summary>
        /// Reads the node names for a record in two calls, following the same steps as LoadSeries
        /// but against the OD handler methods, and appends each Value after a placeholder at index
        /// 0. Returns true only when the second reply has a TableOdLayers node. Any exception is
        /// swallowed and leaves false.
        /// </summary>
        internal static bool LoadNodeNames(int factId, ref string[] nodeNames, ref int raId)
        {
            bool result = false;
            // Resizing to one keeps index 0 as a placeholder and drops names left from an earlier
            // call, so two rows leave three slots.
            Array.Resize(ref nodeNames, 1);
            string text = "";
            try
            {
                JSON_REQUEST layersRequest = new JSON_REQUEST("RDSUpload.ashx", "cssSaveFactLayersPerOD");
                layersRequest.AddParameter("FactID", factId);
                ExamWebClient layersClient = new ExamWebClient();
                XmlDocument layersResponse = layersClient.SendRequest(StringTable.Decode(1153123), layersRequest, true, StateHolder.Texts[518]);
                string layersXml = (layersResponse != null) ? layersResponse.InnerXml : "";
                XmlDocument layersDocument = new XmlDocument();
                layersDocument.XmlResolver = null;
                layersDocument.LoadXml(layersXml);



                XmlNode layersRoot = layersDocument.SelectSingleNode("XML");
                if (layersRoot != null)
                {
                    XmlNode layersNode = layersRoot.SelectSingleNode("CssSaveFactOdLayers");
                    


                    if (layersNode != null)
                    {
                        // raId is written before the second call, so it can change even when the
                        // method returns false.
                        raId = MaintenanceRunner.ToInt(layersNode.ChildNodes[0].SelectSingleNode("RA_rid").InnerText);
                        JSON_REQUEST namesRequest = new JSON_REQUEST("RDSUpload.ashx", "cssSaveFactOd");
                        namesRequest.AddParameter("FactID", MaintenanceRunner.ToInt(layersNode.ChildNodes[0].SelectSingleNode("FactID").InnerText));
                        ExamWebClient namesClient = new ExamWebClient();
                        XmlDocument namesResponse = namesClient.SendRequest(StringTable.Decode(1153123), namesRequest, true, StateHolder.Texts[518]);
                        string namesXml = (namesResponse != null) ? namesResponse.InnerXml : "";
                        XmlDocument namesDocument = new XmlDocument();
                        namesDocument.XmlResolver = null;
                        namesDocument.LoadXml(namesXml);
                        XmlNode namesRoot = namesDocument.SelectSingleNode("XML");
                        if (namesRoot != null)
                        {
                            XmlNode tableNode = namesRoot.SelectSingleNode("TableOdLayers");
                            if (tableNode != null)



                            {
                                // Each row's Value is appended to nodeNames. An empty table still
                                // returns true with only the placeholder present.
                                for (int i = 0; i < tableNode.ChildNodes.Count; i++)
                                {
                                    text = tableNode.ChildNodes[i].SelectSingleNode("Value").InnerText;
                                    Array.Resize(ref nodeNames, nodeNames.GetUpperBound(0) + 2);
                                    nodeNames[nodeNames.GetUpperBound(0)] = text;
                                }
                                result = true;
                            }
                            else
                            {
                                result = false;
                            }
                        }
                    }
                }
            }
            catch
            {
            }
            return result;
        }


        /// <summary>
        /// This fills the shared Models.Location from the form configuration of a record.
        /// </summary>
        internal static bool LoadConfig(int factId)
        {
            // The request is sent outside the try block, so an exception from SendRequest reaches
            // the caller instead of turning into false.
            JSON_REQUEST configRequest = new JSON_REQUEST("RealDataSolutionHandler.ashx", "cssGetFactMpByFormAndGrid");
            configRequest.AddParameter("FactID", factId);
            XmlDocument configResponse = new ExamWebClient().SendRequest(StringTable.Decode(1153123), configRequest, true, StateHolder.Texts[516]);
            string xmlStr = (configResponse != null) ? configResponse.InnerXml : "";
            XmlDocument configDocument = new XmlDocument();
            configDocument.XmlResolver = null;
            try
            {
                // Parsing an empty string from a null reply throws here and is caught, so the
                // method returns false.
                configDocument.LoadXml(xmlStr);
                XmlNode configRoot = configDocument.SelectSingleNode("XML");
                if (configRoot != null)
                {
                    XmlNode formNode = configRoot.SelectSingleNode("FormFactMp");
                    if (formNode != null)
                    {
                        // Each row overwrites the same four Location fields, so only the last
                        // row's values remain.
                        for (int i = 0; i < formNode.ChildNodes.Count; i++)
                        {
                            Models.Location.Code = MaintenanceRunner.ToInt(formNode.ChildNodes[i].SelectSingleNode("FactID").InnerText);
                            Models.Location.Message = formNode.ChildNodes[i].SelectSingleNode("Longitude").InnerText;
                            Models.Location.Status = MaintenanceRunner.ToInt(formNode.ChildNodes[i].SelectSingleNode("RA_rid").InnerText);
                            Models.Location.Value = MaintenanceRunner.ToInt(formNode.ChildNodes[i].SelectSingleNode("Value").InnerText);
                        }
                        // This is true whenever the form node exists, even with no rows, in which
                        // case Location keeps its earlier values.
                        return true;
                    }
                }
            }
            catch
            {
            }
            return false;
        }


        /// <summary>
        /// Returns the raw reply XML of a request sent with no parameters, or an empty string when
        /// the client returns null. Exceptions are not caught here.
        /// </summary>
        public static string GetSummaryXml()
        {
            JSON_REQUEST jSON_REQUEST = new JSON_REQUEST("RealDataSolutionHandler.ashx", "GetPDSCustomerData");
            ExamWebClient client = new ExamWebClient();
            XmlDocument xmlDocument = client.SendRequest(StringTable.Decode(1153123), jSON_REQUEST, true, StateHolder.Texts[735]);
            if (xmlDocument != null)
            {
                return xmlDocument.InnerXml;
            }
            return "";
        }


        /// <summary>
        /// Follows the same steps as GetSummaryXml with a different handler method and Texts entry.
        /// </summary>
        public static string GetDetailXml()
        {
            JSON_REQUEST jSON_REQUEST = new JSON_REQUEST("RealDataSolutionHandler.ashx", "GetPDSTerritoriesData");
            ExamWebClient client = new ExamWebClient();
            XmlDocument xmlDocument = client.SendRequest(StringTable.Decode(1153123), jSON_REQUEST, true, StateHolder.Texts[732]);
            if (xmlDocument != null)
            {
                return xmlDocument.InnerXml;
            }
            return "";
        }



        /// <summary>
        /// method is sent both as the handler method and as the JobFacto parameter, so the two
        /// always match.
        /// </summary>
        public static string RequestReport(string method, int cut_off_c, int cut_off_a, bool csvir)
        {
            // Sends the report settings taken from the arguments, RequestOptions and StateHolder,
            // and returns the reply XML, or an empty string on a null reply.
            JSON_REQUEST jSON_REQUEST = new JSON_REQUEST("RDSUpload.ashx", method);
            jSON_REQUEST.AddParameter("Target", RequestOptions.Target);
            jSON_REQUEST.AddParameter("JobFacto", method);
            // cut_off_c and cut_off_a are passed through unchanged as the count and amount
            // parameters.
            jSON_REQUEST.AddParameter("SubnOrdCount", cut_off_c);
            jSON_REQUEST.AddParameter("SubnOrdAmount", cut_off_a);
            // Components is sent as one comma-joined string, so the items "a" and "b" become
            // "a,b".
            jSON_REQUEST.AddParameter("Components", string.Join(",", StateHolder.Components));
            jSON_REQUEST.AddParameter("Suffix", StateHolder.Suffix);
            // The csvir flag is sent under the csvIpAddress name.
            jSON_REQUEST.AddParameter("csvIpAddress", csvir);
            jSON_REQUEST.AddParameter("csvBrowser", StateHolder.BrowserInfo);
            ExamWebClient client = new ExamWebClient();
            XmlDocument xmlDocument = client.SendRequest(StringTable.Decode(1153123), jSON_REQUEST, true, StateHolder.Texts[733]);
            if (xmlDocument != null)
            {
                return xmlDocument.InnerXml;
            }
            return "";
        }

        #endregion
    }
}
