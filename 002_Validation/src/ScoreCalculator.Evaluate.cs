/*
 * Grades one task in two passes over the same work, both feeding one running score and one failure
 * text. The first pass asks the scripting host for each item in the open document and scores its
 * kind, texts, size and color. It leaves flags that later steps read. The document is then closed
 * and its saved copy unpacked, and the shape geometry in the unpacked XML is checked against the
 * frame found there: layering, position, angle and distance from a line. MaintenanceRunner records
 * each numbered step as passed or returns its failure text, and the run kind decides whether the
 * result is reported or printed.
 */
namespace Validation
{
    using System;
    using System.IO;
    using System.Threading;
    using System.Xml;

    internal partial class ScoreCalculator
    {
        /// <summary>
        /// Grades one task in two passes and returns the score. The first pass reads the open
        /// document through automation. The second reads the saved file's unpacked XML. Failure
        /// texts build up in errors, and errors being empty at the end is the only way to earn the full
        /// score.
        /// </summary>
        public static int Evaluate(int taskId)
        {
            // index, shapeIndex and attrIndex are reused as loop counters by several loops below.
            // In the marker search, shapeIndex picks the same position in two different XML node
            // lists.
            int index = 0;
            int shapeIndex = 0;
            int attrIndex = 0;
            // Each passed check adds one point. A step number can be marked passed more than once,
            // by both passes or by both branches of one item (4355, 4354, 4352, 4353, 4357, 4359),
            // so the sum is not a count of distinct steps. In the reporting branch with no errors
            // it is replaced by the entry's MaxScore.
            int score = 0;
            // Failure texts are only ever appended, never removed. The same step can add its text
            // several times: 4351, for example, can come from the item loop fallback, the layering
            // test and either geometry branch.
            string errors = "";
            object[] args = null;
            // filepath is both the folder that receives the unpacked copy and the prefix of the
            // XML file opened later. It is prepared here, before anything is extracted into it.
            string filepath = string.Concat(StateHolder.OutputFolder, StringTable.Decode(812350));
            MaintenanceRunner.PrepareFolder(filepath);
            GetProperty(ScriptHost.Document2, StringTable.Decode(820375));
            // ActivateDocument takes the host's Document2 by reference. Every later property read
            // goes through ScriptHost.Document2 after this call.
            ActivateDocument(ref ScriptHost.Document2);
            // These flags carry what the item loop saw into later code. emptyItemFound and
            // keywordItemFound decide the fallback failures after the loop. keywordInFirst picks
            // the geometry branch. otherKindFound decides whether the XML pass reads the
            // other-kind element. markerFound is set only in the XML pass.
            bool emptyItemFound = false;
            bool keywordItemFound = false;
            bool markerFound = false;
            bool otherKindFound = false;
            bool keywordInFirst = false;
            // The count is parsed with int.Parse and nothing here catches its exception, so a
            // non-numeric value ends Evaluate. The count is also the loop bound below, so a count
            // other than 4 fails step 1747 but the items are still graded.
            int itemCount = int.Parse(GetProperty(ScriptHost.Document2, StringTable.Decode(926821)).ToString());
            if (itemCount == 4)
            {
                MaintenanceRunner.MarkPassed(1747, true, false);
                score++;
            }
            else
            {
                errors += MaintenanceRunner.FailMessage(1747, false, false, -1);
            }
            // Every item property is read by a path built as a shared prefix, the zero-based index
            // and a property suffix. The item's kind selects one of three branches, and kinds
            // matching none of them add nothing.
            for (index = 0; index < itemCount; index++)
            {
                string kind = GetProperty(ScriptHost.Document2, string.Concat(StringTable.Decode(1062087), index.ToString(), StringTable.Decode(1037773))).ToString();
                if (kind.ToLower() == StringTable.Decode(1062128).ToLower())
                {
                    // Both texts and the size are read before any test. The size goes through
                    // int.Parse, so a non-numeric size throws out of Evaluate.
                    string firstText = GetProperty(ScriptHost.Document2, string.Concat(StringTable.Decode(1062087), index.ToString(), StringTable.Decode(1062189))).ToString();
                    string secondText = GetProperty(ScriptHost.Document2, string.Concat(StringTable.Decode(1062087), index.ToString(), StringTable.Decode(1062220))).ToString();
                    int size = int.Parse(GetProperty(ScriptHost.Document2, string.Concat(StringTable.Decode(1062087), index.ToString(), StringTable.Decode(1062247))).ToString());
                    // An item with both texts empty passes 4351 and is then size-checked for 4350.
                    // It also reaches the keyword test below, because its first text is empty.
                    if (firstText == "" && secondText == "")
                    {
                        score++;
                        MaintenanceRunner.MarkPassed(4351, true, false);
                        emptyItemFound = true;
                        // The size passes when it is within 1 of either 101 or 76. For example,
                        // 100 gives |100-101| = 1 < 2 and passes, 99 gives 2 and fails, and 77
                        // passes through the second term.
                        if (Math.Abs(size - 101) < 2 || Math.Abs(size - 76) < 2)
                        {
                            score++;
                            MaintenanceRunner.MarkPassed(4350, true, false);
                        }
                        else
                        {
                            errors += MaintenanceRunner.FailMessage(4350, false, false, -1);
                        }
                    }
                    // An empty first text with a second text containing any of five table strings
                    // passes 4355 and sets keywordItemFound, then checks size for 4354. The second
                    // text is lowered before the search; the table strings are used as they are.
                    if (firstText == "")
                    {
                        if (secondText.ToLower().Contains(StringTable.Decode(1062270)) || secondText.ToLower().Contains(StringTable.Decode(1062281)) || secondText.ToLower().Contains(StringTable.Decode(1062292)) || secondText.ToLower().Contains(StringTable.Decode(1062303)) || secondText.ToLower().Contains(StringTable.Decode(1062324)))
                        {
                            score++;
                            MaintenanceRunner.MarkPassed(4355, true, false);
                            keywordItemFound = true;
                            if (Math.Abs(size - 101) < 2 || Math.Abs(size - 76) < 2)
                            {
                                score++;
                                MaintenanceRunner.MarkPassed(4354, true, false);
                            }
                            else
                            {
                                errors += MaintenanceRunner.FailMessage(4354, false, false, -1);
                            }
                        }
                    }
                    // Only items whose first text contains one of four table strings go on to the
                    // next test; all others move to the next item here. The fifth string searched
                    // in the second text is not in this list.
                    if (!firstText.ToLower().Contains(StringTable.Decode(1062270)) && !firstText.ToLower().Contains(StringTable.Decode(1062281)) && !firstText.ToLower().Contains(StringTable.Decode(1062292)) && !firstText.ToLower().Contains(StringTable.Decode(1062303)))
                    {
                        continue;
                    }
                    // A keyword in the first text with an empty second text passes 4355 again and
                    // sets keywordInFirst. That flag later switches which geometry branch and
                    // which end point of the second shape are used.
                    if (secondText == "")
                    {
                        score++;
                        MaintenanceRunner.MarkPassed(4355, true, false);
                        keywordItemFound = true;
                        keywordInFirst = true;
                        if (Math.Abs(size - 101) < 2 || Math.Abs(size - 76) < 2)
                        {
                            score++;
                            MaintenanceRunner.MarkPassed(4354, true, false);
                        }
                        else
                        {
                            errors += MaintenanceRunner.FailMessage(4354, false, false, -1);
                        }
                    }
                }
                else if (kind.ToLower() == StringTable.Decode(1052817).ToLower())
                {
                    // Finding this kind alone passes 4357 and adds a point. The colour-like
                    // property is then compared with two table strings for 4356. The same property
                    // is read twice, once for each comparison.
                    otherKindFound = true;
                    score++;
                    MaintenanceRunner.MarkPassed(4357, true, false);
                    if (GetProperty(ScriptHost.Document2, string.Concat(StringTable.Decode(1062087), index.ToString(), StringTable.Decode(1062351))).ToString() == StringTable.Decode(354697) || GetProperty(ScriptHost.Document2, string.Concat(StringTable.Decode(1062087), index.ToString(), StringTable.Decode(1062351))).ToString() == StringTable.Decode(1003910))
                    {
                        score++;
                        MaintenanceRunner.MarkPassed(4356, true, false);
                    }
                    else
                    {
                        // On a 4356 failure, a version-specific detail is added before the failure
                        // text. Three version strings are matched, and any other AccessVersion
                        // adds no detail. This call and the 4352 failure pass true as
                        // FailMessage's second argument, unlike the other failure calls here.
                        if (StateHolder.AccessVersion == StringTable.Decode(1986))
                        {
                            MaintenanceRunner.AddDetail(true, StringTable.Decode(175424), StringTable.Decode(394981));
                        }
                        else if (StateHolder.AccessVersion == StringTable.Decode(36425))
                        {
                            MaintenanceRunner.AddDetail(true, StringTable.Decode(175424), StringTable.Decode(284016));
                        }
                        else if (StateHolder.AccessVersion == StringTable.Decode(17179))
                        {
                            MaintenanceRunner.AddDetail(true, StringTable.Decode(175424), StringTable.Decode(395022));
                        }
                        errors += MaintenanceRunner.FailMessage(4356, true, false, -1);
                    }
                }
                else if (kind.ToLower() == StringTable.Decode(1026348).ToLower())
                {
                    // A matching property passes 4353 here. A mismatch appends nothing at this
                    // point: a missing marker is reported only by the XML pass, through
                    // markerFound.
                    if (GetProperty(ScriptHost.Document2, string.Concat(StringTable.Decode(1062087), index.ToString(), StringTable.Decode(1062374))).ToString().ToLower() == StringTable.Decode(1062387))
                    {
                        score++;
                        MaintenanceRunner.MarkPassed(4353, true, false);
                    }
                    // The value must parse as an integer and equal one of three fixed numbers to
                    // pass 4352. The version detail is added in both outcomes, before MarkPassed
                    // on success and before FailMessage on failure.
                    int color = int.Parse(GetProperty(ScriptHost.Document2, string.Concat(StringTable.Decode(1062087), index.ToString(), StringTable.Decode(1062351))).ToString());
                    if (color == 8388608 || color == 16724787 || color == 15539236)
                    {
                        score++;
                        if (StateHolder.AccessVersion == StringTable.Decode(1986))
                        {
                            MaintenanceRunner.AddDetail(true, StringTable.Decode(175424), StringTable.Decode(394981));
                        }
                        else if (StateHolder.AccessVersion == StringTable.Decode(36425))
                        {
                            MaintenanceRunner.AddDetail(true, StringTable.Decode(175424), StringTable.Decode(284016));
                        }
                        else if (StateHolder.AccessVersion == StringTable.Decode(17179))
                        {
                            MaintenanceRunner.AddDetail(true, StringTable.Decode(175424), StringTable.Decode(395022));
                        }
                        MaintenanceRunner.MarkPassed(4352, true, false);
                    }
                    else
                    {
                        string message = "";
                        if (StateHolder.AccessVersion == StringTable.Decode(1986))
                        {
                            MaintenanceRunner.AddDetail(true, StringTable.Decode(175424), StringTable.Decode(394981));
                        }
                        else if (StateHolder.AccessVersion == StringTable.Decode(36425))
                        {
                            MaintenanceRunner.AddDetail(true, StringTable.Decode(175424), StringTable.Decode(284016));
                        }
                        else if (StateHolder.AccessVersion == StringTable.Decode(17179))
                        {
                            MaintenanceRunner.AddDetail(true, StringTable.Decode(175424), StringTable.Decode(395022));
                        }
                        message = MaintenanceRunner.FailMessage(4352, true, false, -1);
                        // Unlike the other failures, this text is followed by a line break when it
                        // is appended.
                        errors = string.Concat(errors, message, Environment.NewLine);
                    }
                }
            }
            // These fallbacks fire only when no item met the text test at all. An item that was
            // found but failed its size check still counts as found, so only 4350 or 4354 is
            // reported for it.
            if (!emptyItemFound)
            {
                errors += MaintenanceRunner.FailMessage(4351, false, false, -1);
            }
            if (!keywordItemFound)
            {
                errors += MaintenanceRunner.FailMessage(4355, false, false, -1);
            }
            // first* and second* hold the end points, order and id of the first two shapes in the
            // XML; the frame values come from the marker shape. frameOrder starts at -1000, so if
            // no frame order is read, any parsed shape order (even 0) is greater and the layering
            // test fails whenever a flag is set.
            float firstX1 = 0f;
            float firstY1 = 0f;
            float firstX2 = 0f;
            float firstY2 = 0f;
            float firstOrder = 0f;
            string firstId = "";
            float secondX1 = 0f;
            float secondY1 = 0f;
            float secondX2 = 0f;
            float secondY2 = 0f;
            float secondOrder = 0f;
            string secondId = "";
            float frameLeft = 0f;
            float frameTop = 0f;
            float frameHeight = 0f;
            float frameWidth = 0f;
            float frameOrder = -1000f;
            bool firstFlagged = false;
            bool secondFlagged = false;
            // The document is closed before the saved copy is unpacked, and the 1500 ms pause sits
            // between the close and the extraction.
            ScriptHost.CloseDocument();
            Thread.Sleep(1500);
            // Unpacks the saved copy under the database path into the working folder. If the
            // extraction fails, the whole geometric pass is skipped, its step 4359 fails, and the
            // score keeps only the automation points.
            if (DynamicCallSites.ExtractPackage(string.Concat(StateHolder.DatabasePath, PathParts.Separator, StringTable.Decode(1062398)), filepath))
            {
                // If the unpacked XML file is absent, the geometric pass does not run and only
                // 4359 fails.
                if (File.Exists(string.Concat(filepath, StringTable.Decode(812561))))
                {
                    XmlDocument document = new XmlDocument();
                    // A null XmlResolver keeps XmlDocument.Load from resolving external resources
                    // such as DTDs or entities referenced by the file.
                    document.XmlResolver = null;
                    XmlNodeList shapes, nodes;
                    bool secondInside;
                    double firstAngle, secondAngle, slope, intercept, distance;
                    try
                    {
                        document.Load(string.Concat(filepath, StringTable.Decode(812561)));
                        // The two-argument GetElementsByTagName matches on local name and
                        // namespace URI. shapes[0] and shapes[1] are taken as the first and second
                        // shape in document order.
                        shapes = document.GetElementsByTagName(StringTable.Decode(1062429), StringTable.Decode(1062438));
                        bool otherMarkerFound;
                        if (shapes.Count > 0)
                        {
                            // Attributes are matched by name. For the first two version strings,
                            // coordinate values have one table string removed and another replaced
                            // before float.Parse; other versions remove a different table string.
                            // A value that fails to parse throws into the catch below, and the
                            // rest of the XML pass is abandoned.
                            for (index = 0; index < shapes[0].Attributes.Count; index++)
                            {
                                if (StateHolder.AccessVersion == StringTable.Decode(1986) || StateHolder.AccessVersion == StringTable.Decode(17179))
                                {
                                    if (shapes[0].Attributes[index].Name == StringTable.Decode(1062537))
                                    {
                                        firstX1 = float.Parse(shapes[0].Attributes[index].Value.Replace(StringTable.Decode(16878), "").Replace(StringTable.Decode(1005), StringTable.Decode(33192)));
                                    }
                                    else if (shapes[0].Attributes[index].Name == StringTable.Decode(1062550))
                                    {
                                        firstX2 = float.Parse(shapes[0].Attributes[index].Value.Replace(StringTable.Decode(16878), "").Replace(StringTable.Decode(1005), StringTable.Decode(33192)));
                                    }
                                    else if (shapes[0].Attributes[index].Name == StringTable.Decode(1062563))
                                    {
                                        firstY1 = float.Parse(shapes[0].Attributes[index].Value.Replace(StringTable.Decode(16878), "").Replace(StringTable.Decode(1005), StringTable.Decode(33192)));
                                    }
                                    else if (shapes[0].Attributes[index].Name == StringTable.Decode(1062576))
                                    {
                                        firstY2 = float.Parse(shapes[0].Attributes[index].Value.Replace(StringTable.Decode(16878), "").Replace(StringTable.Decode(1005), StringTable.Decode(33192)));
                                    }
                                    else if (shapes[0].Attributes[index].Name == StringTable.Decode(1062589))
                                    {
                                        // The order attribute is parsed without the clean-up the
                                        // coordinates get.
                                        firstOrder = float.Parse(shapes[0].Attributes[index].Value);
                                    }
                                    else if (shapes[0].Attributes[index].Name == StringTable.Decode(1062614))
                                    {
                                        // The id is lowered so it can be matched against lowered
                                        // attribute values in the lookup below.
                                        firstId = shapes[0].Attributes[index].Value.ToLower();
                                    }
                                }
                                else if (shapes[0].Attributes[index].Name == StringTable.Decode(1062537))
                                {
                                    firstX1 = float.Parse(shapes[0].Attributes[index].Value.Replace(StringTable.Decode(18103), ""));
                                }
                                else if (shapes[0].Attributes[index].Name == StringTable.Decode(1062550))
                                {
                                    firstX2 = float.Parse(shapes[0].Attributes[index].Value.Replace(StringTable.Decode(18103), ""));
                                }
                                else if (shapes[0].Attributes[index].Name == StringTable.Decode(1062563))
                                {
                                    firstY1 = float.Parse(shapes[0].Attributes[index].Value.Replace(StringTable.Decode(18103), ""));
                                }
                                else if (shapes[0].Attributes[index].Name == StringTable.Decode(1062576))
                                {
                                    firstY2 = float.Parse(shapes[0].Attributes[index].Value.Replace(StringTable.Decode(18103), ""));
                                }
                                else if (shapes[0].Attributes[index].Name == StringTable.Decode(1062589))
                                {
                                    firstOrder = float.Parse(shapes[0].Attributes[index].Value);
                                }
                                else if (shapes[0].Attributes[index].Name == StringTable.Decode(1062614))
                                {
                                    firstId = shapes[0].Attributes[index].Value.ToLower();
                                }
                            }
                            // Every node with this name is scanned for an attribute equal to the
                            // first shape's id. On a match, the attributes of its first child are
                            // tested, and firstFlagged is set when a lowered value equals one
                            // table string or contains another.
                            nodes = document.GetElementsByTagName(StringTable.Decode(21116), StringTable.Decode(1062645));
                            for (int nodeIndex = 0; nodeIndex < nodes.Count; nodeIndex++)
                            {
                                for (int attributeIndex = 0; attributeIndex < nodes[nodeIndex].Attributes.Count; attributeIndex++)
                                {
                                    if (nodes[nodeIndex].Attributes[attributeIndex].Value.ToLower() == firstId)
                                    {
                                        for (int childIndex = 0; childIndex < nodes[nodeIndex].ChildNodes[0].Attributes.Count; childIndex++)
                                        {
                                            if (nodes[nodeIndex].ChildNodes[0].Attributes[childIndex].Value.ToLower() == StringTable.Decode(1062270) || nodes[nodeIndex].ChildNodes[0].Attributes[childIndex].Value.ToLower().Contains(StringTable.Decode(1062303)))
                                            {
                                                firstFlagged = true;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // The second shape is read the same way only when at least two shapes
                        // exist. Otherwise its coordinates stay 0, and the geometry below runs on
                        // those zeros.
                        if (shapes.Count > 1)
                        {
                            for (index = 0; index < shapes[1].Attributes.Count; index++)
                            {
                                if (StateHolder.AccessVersion == StringTable.Decode(1986) || StateHolder.AccessVersion == StringTable.Decode(17179))
                                {
                                    if (shapes[1].Attributes[index].Name == StringTable.Decode(1062537))
                                    {
                                        secondX1 = float.Parse(shapes[1].Attributes[index].Value.Replace(StringTable.Decode(16878), "").Replace(StringTable.Decode(1005), StringTable.Decode(33192)));
                                    }
                                    else if (shapes[1].Attributes[index].Name == StringTable.Decode(1062550))
                                    {
                                        secondX2 = float.Parse(shapes[1].Attributes[index].Value.Replace(StringTable.Decode(16878), "").Replace(StringTable.Decode(1005), StringTable.Decode(33192)));
                                    }
                                    else if (shapes[1].Attributes[index].Name == StringTable.Decode(1062563))
                                    {
                                        secondY1 = float.Parse(shapes[1].Attributes[index].Value.Replace(StringTable.Decode(16878), "").Replace(StringTable.Decode(1005), StringTable.Decode(33192)));
                                    }
                                    else if (shapes[1].Attributes[index].Name == StringTable.Decode(1062576))
                                    {
                                        secondY2 = float.Parse(shapes[1].Attributes[index].Value.Replace(StringTable.Decode(16878), "").Replace(StringTable.Decode(1005), StringTable.Decode(33192)));
                                    }
                                    else if (shapes[1].Attributes[index].Name == StringTable.Decode(1062589))
                                    {
                                        secondOrder = float.Parse(shapes[1].Attributes[index].Value);
                                    }
                                    else if (shapes[1].Attributes[index].Name == StringTable.Decode(1062614))
                                    {
                                        secondId = shapes[1].Attributes[index].Value;
                                    }
                                }
                                else if (shapes[1].Attributes[index].Name == StringTable.Decode(1062537))
                                {
                                    secondX1 = float.Parse(shapes[1].Attributes[index].Value.Replace(StringTable.Decode(18103), ""));
                                }
                                else if (shapes[1].Attributes[index].Name == StringTable.Decode(1062550))
                                {
                                    secondX2 = float.Parse(shapes[1].Attributes[index].Value.Replace(StringTable.Decode(18103), ""));
                                }
                                else if (shapes[1].Attributes[index].Name == StringTable.Decode(1062563))
                                {
                                    secondY1 = float.Parse(shapes[1].Attributes[index].Value.Replace(StringTable.Decode(18103), ""));
                                }
                                else if (shapes[1].Attributes[index].Name == StringTable.Decode(1062576))
                                {
                                    secondY2 = float.Parse(shapes[1].Attributes[index].Value.Replace(StringTable.Decode(18103), ""));
                                }
                                else if (shapes[1].Attributes[index].Name == StringTable.Decode(1062589))
                                {
                                    secondOrder = float.Parse(shapes[1].Attributes[index].Value);
                                }
                                else if (shapes[1].Attributes[index].Name == StringTable.Decode(1062614))
                                {
                                    secondId = shapes[1].Attributes[index].Value;
                                }
                            }
                            // Runs the same id lookup for the second shape, and sets secondFlagged
                            // on a match.
                            nodes = document.GetElementsByTagName(StringTable.Decode(21116), StringTable.Decode(1062645));
                            for (int nodeIndex = 0; nodeIndex < nodes.Count; nodeIndex++)
                            {
                                for (int attributeIndex = 0; attributeIndex < nodes[nodeIndex].Attributes.Count; attributeIndex++)
                                {
                                    if (nodes[nodeIndex].Attributes[attributeIndex].Value.ToLower() == secondId)
                                    {
                                        for (int childIndex = 0; childIndex < nodes[nodeIndex].ChildNodes[0].Attributes.Count; childIndex++)
                                        {
                                            if (nodes[nodeIndex].ChildNodes[0].Attributes[childIndex].Value.ToLower() == StringTable.Decode(1062270) || nodes[nodeIndex].ChildNodes[0].Attributes[childIndex].Value.ToLower().Contains(StringTable.Decode(1062303)))
                                            {
                                                secondFlagged = true;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // Nodes of one name are scanned, and their attributes are matched by
                        // value. The frame geometry is read from the element of another name at
                        // the same position shapeIndex, so the two lists are assumed to line up.
                        otherMarkerFound = false;
                        nodes = document.GetElementsByTagName(StringTable.Decode(1062740), StringTable.Decode(1062438));
                        if (nodes.Count > 0)
                        {
                            for (shapeIndex = 0; shapeIndex < nodes.Count; shapeIndex++)
                            {
                                for (attrIndex = 0; attrIndex < nodes[shapeIndex].Attributes.Count; attrIndex++)
                                {
                                    // Each matching node adds a point and marks 4353, then breaks
                                    // out of its attribute loop only. With several matching nodes,
                                    // the frame values come from the last one.
                                    if (nodes[shapeIndex].Attributes[attrIndex].Value.Contains(StringTable.Decode(1062387)))
                                    {
                                        markerFound = true;
                                        shapes = document.GetElementsByTagName(StringTable.Decode(1062775), StringTable.Decode(1062438));
                                        for (index = 0; index < shapes[shapeIndex].Attributes.Count; index++)
                                        {
                                            if (StateHolder.AccessVersion == StringTable.Decode(1986) || StateHolder.AccessVersion == StringTable.Decode(17179))
                                            {
                                                if (shapes[shapeIndex].Attributes[index].Name == StringTable.Decode(1062800))
                                                {
                                                    frameLeft = float.Parse(shapes[shapeIndex].Attributes[index].Value.Replace(StringTable.Decode(16878), "").Replace(StringTable.Decode(1005), StringTable.Decode(33192)));
                                                }
                                                else if (shapes[shapeIndex].Attributes[index].Name == StringTable.Decode(1062811))
                                                {
                                                    frameTop = float.Parse(shapes[shapeIndex].Attributes[index].Value.Replace(StringTable.Decode(16878), "").Replace(StringTable.Decode(1005), StringTable.Decode(33192)));
                                                }
                                                else if (shapes[shapeIndex].Attributes[index].Name == StringTable.Decode(1062822))
                                                {
                                                    frameWidth = float.Parse(shapes[shapeIndex].Attributes[index].Value.Replace(StringTable.Decode(16878), "").Replace(StringTable.Decode(1005), StringTable.Decode(33192)));
                                                }
                                                else if (shapes[shapeIndex].Attributes[index].Name == StringTable.Decode(1062841))
                                                {
                                                    frameHeight = float.Parse(shapes[shapeIndex].Attributes[index].Value.Replace(StringTable.Decode(16878), "").Replace(StringTable.Decode(1005), StringTable.Decode(33192)));
                                                }
                                                else if (shapes[shapeIndex].Attributes[index].Name == StringTable.Decode(1062589))
                                                {
                                                    // Only this branch and the first-shape reads record
                                                    // an order value, which the layering test compares
                                                    // with the shape orders.
                                                    frameOrder = float.Parse(shapes[shapeIndex].Attributes[index].Value);
                                                }
                                            }
                                            else if (shapes[shapeIndex].Attributes[index].Name == StringTable.Decode(1062800))
                                            {
                                                frameLeft = float.Parse(shapes[shapeIndex].Attributes[index].Value.Replace(StringTable.Decode(18103), ""));
                                            }
                                            else if (shapes[shapeIndex].Attributes[index].Name == StringTable.Decode(1062811))
                                            {
                                                frameTop = float.Parse(shapes[shapeIndex].Attributes[index].Value.Replace(StringTable.Decode(18103), ""));
                                            }
                                            else if (shapes[shapeIndex].Attributes[index].Name == StringTable.Decode(1062822))
                                            {
                                                frameWidth = float.Parse(shapes[shapeIndex].Attributes[index].Value.Replace(StringTable.Decode(18103), ""));
                                            }
                                            else if (shapes[shapeIndex].Attributes[index].Name == StringTable.Decode(1062841))
                                            {
                                                frameHeight = float.Parse(shapes[shapeIndex].Attributes[index].Value.Replace(StringTable.Decode(18103), ""));
                                            }
                                            else if (shapes[shapeIndex].Attributes[index].Name == StringTable.Decode(1062589))
                                            {
                                                frameOrder = float.Parse(shapes[shapeIndex].Attributes[index].Value);
                                            }
                                        }
                                        score++;
                                        MaintenanceRunner.MarkPassed(4353, true, false);
                                        break;
                                    }
                                    // An attribute containing the other table string marks both
                                    // 4352 and 4357 but adds only one point. It also sets
                                    // otherMarkerFound, which spares the 4357 failure below.
                                    if (nodes[shapeIndex].Attributes[attrIndex].Value.Contains(StringTable.Decode(1062862)))
                                    {
                                        shapes = document.GetElementsByTagName(StringTable.Decode(1062775), StringTable.Decode(1062438));
                                        MaintenanceRunner.MarkPassed(4352, true, false);
                                        otherMarkerFound = true;
                                        score++;
                                        MaintenanceRunner.MarkPassed(4357, true, false);
                                        for (index = 0; index < shapes[shapeIndex].Attributes.Count; index++)
                                        {
                                            if (StateHolder.AccessVersion == StringTable.Decode(1986) || StateHolder.AccessVersion == StringTable.Decode(17179))
                                            {
                                                if (shapes[shapeIndex].Attributes[index].Name == StringTable.Decode(1062800))
                                                {
                                                    float.Parse(shapes[shapeIndex].Attributes[index].Value.Replace(StringTable.Decode(16878), "").Replace(StringTable.Decode(1005), StringTable.Decode(33192)));
                                                }
                                                else if (shapes[shapeIndex].Attributes[index].Name == StringTable.Decode(1062811))
                                                {
                                                    float.Parse(shapes[shapeIndex].Attributes[index].Value.Replace(StringTable.Decode(16878), "").Replace(StringTable.Decode(1005), StringTable.Decode(33192)));
                                                }
                                                else if (shapes[shapeIndex].Attributes[index].Name == StringTable.Decode(1062822))
                                                {
                                                    float.Parse(shapes[shapeIndex].Attributes[index].Value.Replace(StringTable.Decode(16878), "").Replace(StringTable.Decode(1005), StringTable.Decode(33192)));
                                                }
                                                else if (shapes[shapeIndex].Attributes[index].Name == StringTable.Decode(1062841))
                                                {
                                                    float.Parse(shapes[shapeIndex].Attributes[index].Value.Replace(StringTable.Decode(16878), "").Replace(StringTable.Decode(1005), StringTable.Decode(33192)));
                                                }
                                            }
                                            else if (shapes[shapeIndex].Attributes[index].Name == StringTable.Decode(1062800))
                                            {
                                                float.Parse(shapes[shapeIndex].Attributes[index].Value.Replace(StringTable.Decode(18103), ""));
                                            }
                                            else if (shapes[shapeIndex].Attributes[index].Name == StringTable.Decode(1062811))
                                            {
                                                float.Parse(shapes[shapeIndex].Attributes[index].Value.Replace(StringTable.Decode(18103), ""));
                                            }
                                            else if (shapes[shapeIndex].Attributes[index].Name == StringTable.Decode(1062822))
                                            {
                                                float.Parse(shapes[shapeIndex].Attributes[index].Value.Replace(StringTable.Decode(18103), ""));
                                            }
                                            else if (shapes[shapeIndex].Attributes[index].Name == StringTable.Decode(1062841))
                                            {
                                                float.Parse(shapes[shapeIndex].Attributes[index].Value.Replace(StringTable.Decode(18103), ""));
                                            }
                                        }
                                        break;
                                    }
                                }
                            }
                        }
                        // This failure is appended even if the automation pass already marked 4353
                        // passed, because that pass never sets markerFound.
                        if (!markerFound)
                        {
                            errors += MaintenanceRunner.FailMessage(4353, false, false, -1);
                        }
                        // Layering rule: the unflagged shape (4351) must not sit above the
                        // frame. The test pairs each flag with the other shape's order. A failure
                        // adds the 4351 message without taking a point back.
                        if ((secondFlagged && firstOrder > frameOrder) || (firstFlagged && secondOrder > frameOrder))
                        {
                            errors += MaintenanceRunner.FailMessage(4351, false, false, -1);
                        }
                        // When the automation pass saw the other kind, the first element named by
                        // the table string that the marker search looked for in attribute values
                        // is read. 4357 fails only when neither pass found that kind.
                        if (otherKindFound)
                        {
                            shapes = document.GetElementsByTagName(StringTable.Decode(1062862), StringTable.Decode(1062438));
                            for (index = 0; index < shapes[0].Attributes.Count; index++)
                            {
                                if (StateHolder.AccessVersion == StringTable.Decode(1986) || StateHolder.AccessVersion == StringTable.Decode(17179))
                                {
                                    if (shapes[0].Attributes[index].Name == StringTable.Decode(1062800))
                                    {
                                        float.Parse(shapes[0].Attributes[index].Value.Replace(StringTable.Decode(16878), "").Replace(StringTable.Decode(1005), StringTable.Decode(33192)));
                                    }
                                    else if (shapes[0].Attributes[index].Name == StringTable.Decode(1062811))
                                    {
                                        float.Parse(shapes[0].Attributes[index].Value.Replace(StringTable.Decode(16878), "").Replace(StringTable.Decode(1005), StringTable.Decode(33192)));
                                    }
                                    else if (shapes[0].Attributes[index].Name == StringTable.Decode(1062822))
                                    {
                                        float.Parse(shapes[0].Attributes[index].Value.Replace(StringTable.Decode(16878), "").Replace(StringTable.Decode(1005), StringTable.Decode(33192)));
                                    }
                                    else if (shapes[0].Attributes[index].Name == StringTable.Decode(1062841))
                                    {
                                        float.Parse(shapes[0].Attributes[index].Value.Replace(StringTable.Decode(16878), "").Replace(StringTable.Decode(1005), StringTable.Decode(33192)));
                                    }
                                }
                                else if (shapes[0].Attributes[index].Name == StringTable.Decode(1062800))
                                {
                                    float.Parse(shapes[0].Attributes[index].Value.Replace(StringTable.Decode(18103), ""));
                                }
                                else if (shapes[0].Attributes[index].Name == StringTable.Decode(1062811))
                                {
                                    float.Parse(shapes[0].Attributes[index].Value.Replace(StringTable.Decode(18103), ""));
                                }
                                else if (shapes[0].Attributes[index].Name == StringTable.Decode(1062822))
                                {
                                    float.Parse(shapes[0].Attributes[index].Value.Replace(StringTable.Decode(18103), ""));
                                }
                                else if (shapes[0].Attributes[index].Name == StringTable.Decode(1062841))
                                {
                                    float.Parse(shapes[0].Attributes[index].Value.Replace(StringTable.Decode(18103), ""));
                                }
                            }
                        }
                        else if (!otherMarkerFound)
                        {
                            errors += MaintenanceRunner.FailMessage(4357, false, false, -1);
                        }
                    }
                    catch
                    {
                    }
                    secondInside = false;
                    firstAngle = 0d;
                    secondAngle = 0d;
                    // When the first shape is the flagged one, the coordinates are swapped so that
                    // "first" always names the unflagged shape. Orders and ids are not swapped.
                    if (firstFlagged)
                    {
                        float tempX1 = secondX1;
                        secondX1 = firstX1;
                        firstX1 = tempX1;
                        float tempX2 = secondX2;
                        secondX2 = firstX2;
                        firstX2 = tempX2;
                        float tempY1 = secondY1;
                        secondY1 = firstY1;
                        firstY1 = tempY1;
                        float tempY2 = secondY2;
                        secondY2 = firstY2;
                        firstY2 = tempY2;
                    }
                    // Without keywordInFirst and with X1 < X2, the first shape needs a positive
                    // start and an end past the frame's left and top edges. With keywordInFirst,
                    // the start must also lie before those edges. For example, with the frame at
                    // (100, 50), a start of (150, 10) and an end of (160, 70) passes only this
                    // branch.
                    if (!keywordInFirst)
                    {
                        if (firstX1 < firstX2)
                        {
                            if (firstX1 > 0f && firstY1 > 0f && firstX2 > frameLeft && firstY2 > frameTop)
                            {
                                // The three points passed here are the first shape's end, its
                                // start and the second shape's end. The reversed-orientation case
                                // below passes a different triple, built from the first shape's
                                // own corners.
                                firstAngle = MaintenanceRunner.AngleBetween(firstX2, firstY2, firstX1, firstY1, secondX2, secondY2);
                            }
                            else
                            {
                                errors += MaintenanceRunner.FailMessage(4351, false, false, -1);
                            }
                        }
                        else if (firstX2 > 0f && firstX2 < frameLeft && firstY2 > 0f && firstY2 < frameTop && firstX1 > frameLeft && firstY1 > frameTop)
                        {
                            firstAngle = MaintenanceRunner.AngleBetween(firstX1, firstY2, firstX2, firstY2, firstX1, firstY1);
                        }
                        else
                        {
                            errors += MaintenanceRunner.FailMessage(4351, false, false, -1);
                        }
                    }
                    else if (keywordInFirst)
                    {
                        if (firstX1 < firstX2)
                        {
                            if (firstX1 > 0f && firstX1 < frameLeft && firstY1 > 0f && firstY1 < frameTop && firstX2 > frameLeft && firstY2 > frameTop)
                            {
                                firstAngle = MaintenanceRunner.AngleBetween(firstX2, firstY2, firstX1, firstY1, secondX1, secondY1);
                            }
                            else
                            {
                                errors += MaintenanceRunner.FailMessage(4351, false, false, -1);
                            }
                        }
                        else if (firstX2 > 0f && firstX2 < frameLeft && firstY2 > 0f && firstY2 < frameTop && firstX1 > frameLeft && firstY1 > frameTop)
                        {
                            firstAngle = MaintenanceRunner.AngleBetween(firstX1, firstY2, firstX2, firstY2, firstX1, firstY1);
                        }
                        else
                        {
                            errors += MaintenanceRunner.FailMessage(4351, false, false, -1);
                        }
                    }
                    // The second shape must cross into the frame: its start before two thirds
                    // across and down, and its end past halfway. For example, a frame at left 100
                    // and width 300 needs start x < 300 and end x > 250. A reversed second shape
                    // is checked only when keywordInFirst is set; otherwise nothing is appended
                    // and secondAngle stays 0.
                    if (secondX1 < secondX2)
                    {
                        if (secondX1 < frameLeft + frameWidth * 2f / 3f && secondY1 < frameTop + frameHeight * 2f / 3f && secondX2 > frameLeft + frameWidth / 2f && secondY2 > frameTop + frameHeight / 2f)
                        {
                            secondInside = true;
                            secondAngle = MaintenanceRunner.AngleBetween(secondX1, secondY1, firstX1, firstY1, secondX2, secondY2);
                        }
                        else
                        {
                            errors += MaintenanceRunner.FailMessage(4355, false, false, -1);
                        }
                    }
                    else if (keywordInFirst)
                    {
                        if (secondX2 < frameLeft + frameWidth * 2f / 3f && secondY2 < frameTop + frameHeight * 2f / 3f && secondX1 > frameLeft + frameWidth / 2f && secondY1 > frameTop + frameHeight / 2f)
                        {
                            secondInside = true;
                            secondAngle = MaintenanceRunner.AngleBetween(secondX2, secondY2, firstX1, firstY1, secondX1, secondY1);
                        }
                        else
                        {
                            // The reversed case reports 4358, while the forward case above reports
                            // 4355.
                            errors += MaintenanceRunner.FailMessage(4358, false, false, -1);
                        }
                    }
                    // 4358 earns its point only through secondInside. Its failure text comes from
                    // the reversed branch alone.
                    if (secondInside)
                    {
                        score++;
                        MaintenanceRunner.MarkPassed(4358, true, false);
                    }
                    // The angles must be within 20 of each other and their sum must be nonzero.
                    // For example, 30 and 45 differ by 15 and pass. If neither angle was computed,
                    // both stay 0 and the test fails.
                    if (Math.Abs(firstAngle - secondAngle) <= 20d && (Math.Abs(firstAngle + secondAngle) > 0d || Math.Abs(firstAngle + secondAngle) > 360d))
                    {
                        score++;
                        MaintenanceRunner.MarkPassed(4359, true, false);
                    }
                    else
                    {
                        errors += MaintenanceRunner.FailMessage(4359, false, false, -1);
                    }
                    // The line is built from the first shape as slope = (Y1 + |Y1-Y2|) / (X1 +
                    // |X1-X2|) and intercept = |Y1-Y2| - slope·X1. For start (20, 10) and end
                    // (120, 70): slope = 70/120 ≈ 0.583 and intercept = 60 - 11.67 ≈ 48.33. The
                    // division is in float, so a zero denominator gives infinity or NaN rather
                    // than an exception.
                    slope = (firstY1 + Math.Abs(firstY1 - firstY2)) / (firstX1 + Math.Abs(firstX1 - firstX2));
                    intercept = Math.Abs(firstY1 - firstY2) - slope * firstX1;
                    if (!keywordInFirst)
                    {
                        // The second shape's point distance to the line uses its x and y
                        // coordinates. The result must be within 32 units to score. 4359 can be
                        // scored twice, once here and once by the angle test.
                        distance = Math.Abs((slope * secondX1 + (-1f * secondY1 + intercept)) / Math.Sqrt(Math.Pow(slope, 2d) + Math.Pow(-1d, 2d)));
                    }
                    else
                    {
                        // With keywordInFirst, the second shape's end point is used instead of its
                        // start.
                        distance = Math.Abs((slope * secondX2 + (-1f * secondY2 + intercept)) / Math.Sqrt(Math.Pow(slope, 2d) + Math.Pow(-1d, 2d)));
                    }
                    // The distance is |slope·x - y + intercept| / √(slope²+1). With the line above
                    // and the point (250, 200): |145.83 - 200 + 48.33| = 5.83, and 5.83 / 1.158 ≈
                    // 5.0, which is within 32 and scores. A NaN distance fails, because the
                    // comparison is false.
                    if (Math.Abs(distance) <= 32d)
                    {
                        score++;
                        MaintenanceRunner.MarkPassed(4359, true, false);
                    }
                    else
                    {
                        errors += MaintenanceRunner.FailMessage(4359, false, false, -1);
                    }
                }
                else
                {
                    errors += MaintenanceRunner.FailMessage(4359, false, false, -1);
                }
            }
            else
            {
                errors += MaintenanceRunner.FailMessage(4359, false, false, -1);
            }
            // Only this run kind or batch mode goes through reporting or printing. Any other run
            // returns the raw sum of points.
            if (StateHolder.Kind2 == StringTable.Decode(175247) || StateHolder.IsBatch)
            {
                // An empty error text and no lock close the Office sessions and replace the score
                // with the MaxScore of the entry at ResultIndex. The report text is the score
                // followed by the empty error text. A failed report returns 0 instead of the
                // score.
                if (errors == "" && !MissingArgs.Overrides.Locked)
                {
                    MaintenanceRunner.CloseOfficeSessions();
                    score = DynamicBinder.Entries[StateHolder.ResultIndex].MaxScore;
                    if (ResultReporter.Report(taskId, score, string.Concat(score.ToString(), errors)))
                    {
                        return score;
                    }
                    return 0;
                }
                // With failures, the error text is finalized through the shared flags, the host
                // application is quit, and after a 1 s pause the saved copy (the same file that
                // was unpacked) is reopened with no arguments.
                errors = MaintenanceRunner.FinalizeErrors(errors, ref MaintenanceRunner.SharedFlags);
                ScriptHost.CloseDocument();
                ScriptHost.QuitApplication();
                Thread.Sleep(1000);
                args = new object[0];
                ScriptHost.OpenDocument(ScriptHost.NormalizePath(string.Concat(StateHolder.DatabasePath, PathParts.Separator, StringTable.Decode(1062398))), ScriptHost.Document2, args);
                object reopened = ScriptHost.Document2;
                object reopenedCopy = ScriptHost.Document2;
                // Both references point to the reopened Document2 and are passed by reference. The
                // raw score printed here is also the return value, and ResultReporter is never
                // called on this path.
                MaintenanceRunner.PrintDocument(ref reopened, ref reopenedCopy, errors, score, true, true);
                MaintenanceRunner.CloseOfficeSessions();
                return score;
            }
            return score;
        }
    }
}
