/*
 * Scores a shape-drawing task in two passes over the same open document. The first pass walks the
 * document's shapes by index through GetProperty, adding points per shape type and setting the
 * isStair and isLeft flags. The document is then refreshed, the package under DatabasePath is
 * extracted into a prepared folder, and one XML part is parsed for the coordinates of two elements
 * and of a shape format, with isStair enabling one extra read. Those coordinates feed an angle
 * comparison through MaintenanceRunner.AngleBetween, a containment test and a point-to-line
 * distance test, each worth one point. Finally, depending on StateHolder, the total may be capped
 * and reported through ResultReporter, and the office sessions closed.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Automation;
using System.Xml;


namespace Validation
{
    partial class ScoreCalculator
    {

        /// <summary>
        /// Scores one shape-drawing task and returns the point total. Points come from shape
        /// properties read through GetShapeValue, then from the geometry of the frame, the text box
        /// and the picture in the saved and unpacked document. When StateHolder.Kind2 matches the
        /// decoded value or StateHolder.IsBatch is set, the total is capped at the task maximum and
        /// reported.
        /// </summary>
        public static int ScoreShapes(int taskId)
        {
            /*
             * 1 - перевіряю атрибути тегів
             * 2 - перевіряю складові кадру
             * 3 - перевірка прямокутника
             * 4 - кут між діагоналями
             * 
            */


            // ------ перевірка атрибутів ------
            int ind = 0;
            // Running point total. Every check below adds exactly 1, so the result is the number
            // of checks passed, and it is lowered only by the cap in the branch at the end.
            int scoreLine = 0;
            // Destination for the unpacked document. The XML part read later is located inside it
            // with a further decoded suffix.
            string extractFolder = StateHolder.OutputFolder +
                             StringTable.Decode(812350);

            // Called on extractFolder before the shape pass and before ExtractPackage writes into
            // the same folder.
            MaintenanceRunner.PrepareFolder(extractFolder);


            object strLoad = GetProperty(ScriptHost.Document2,
                StringTable.Decode(820375)); 
            // Document2 is passed by ref, so ActivateDocument may replace the document object that
            // every later GetProperty call reads. The returned flag is never used afterwards.
            bool ready = ActivateDocument(ref ScriptHost.Document2);
            // Set by any shape of the second matched type. It later decides whether the extra XML
            // read for that shape runs.
            bool isStair = false;
            // Set only where the picture property matched and the font property is empty. It later
            // switches which corner pairs the angle, containment and distance tests use.
            bool isLeft = false;
            // Shape count read from the document. int.Parse throws if the property is not a whole
            // number, and nothing in this method catches it. A count of zero skips the per-shape
            // scoring entirely.
            int quantityShapes = int.Parse(GetProperty(ScriptHost.Document2,
                    StringTable.Decode(926821)).ToString());

            // Exactly four shapes earns one point. Three or five earn none, but the loop below
            // still scores each shape that is present.
            if (quantityShapes == 4)
            { scoreLine = scoreLine + 1; }


            // Each shape is addressed by a property path built from a decoded prefix, the index
            // and a decoded suffix, so index 2 reads prefix + "2" + suffix. Three shape types are
            // scored, and any other type adds nothing.
            for (ind = 0; ind < quantityShapes; ind++)
            {
                // тестую на прямокутник

                string typeShape = GetProperty(ScriptHost.Document2,
                    StringTable.Decode(1062087) + ind + StringTable.Decode(1037773)).ToString();
                // Both sides are lowercased, so the type match ignores case.
                if (typeShape.ToLower() ==
                                                    StringTable.Decode(1062128).ToLower())
                {
                    // drawPict, drawFont and size are read from the same shape index with different
                    // suffixes. size must parse as an int, otherwise the exception escapes the
                    // method.
                    string drawPict = GetProperty(ScriptHost.Document2,
                        StringTable.Decode(1062087) + ind + StringTable.Decode(1062189)).ToString();
                    string drawFont = GetProperty(ScriptHost.Document2,
                        StringTable.Decode(1062087) + ind + StringTable.Decode(1062220)).ToString();

                    int size = int.Parse(GetProperty(ScriptHost.Document2,
                        StringTable.Decode(1062087) + ind + StringTable.Decode(1062247)).ToString());

                    // Both properties empty earns a point, plus a second point when size passes
                    // the tolerance. Example: size 77 gives 2 points here, size 80 gives 1.
                    if (drawPict == "" && drawFont == "")
                    {
                        scoreLine = scoreLine + 1;
                        // Size tolerance: size must lie within 1 of 101 or of 76. The strict < 2
                        // accepts 100 to 102 and 75 to 77, and rejects 99 or 103.
                        if (Math.Abs(size - 101)<2 || Math.Abs(size - 76) < 2)
                        { scoreLine = scoreLine + 1; }
                    }
                    // With the picture property empty, the lowercased font property is checked for
                    // any of five decoded substrings. A hit earns a point, and size within
                    // tolerance earns another. The same five substrings are tested against the
                    // picture property below.
                    if (drawPict=="")
                    {
                        if (drawFont.ToLower().Contains(StringTable.Decode(1062270)) ||
                            drawFont.ToLower().Contains(StringTable.Decode(1062281)) ||
                            drawFont.ToLower().Contains(StringTable.Decode(1062292)) ||
                            drawFont.ToLower().Contains(StringTable.Decode(1062303)) ||
                            drawFont.ToLower().Contains(StringTable.Decode(1062324)))
                        {
                            scoreLine = scoreLine + 1;
                            if (Math.Abs(size - 101) < 2 || Math.Abs(size - 76) < 2)
                            { scoreLine = scoreLine + 1; }                            
                        }
                    }
                    // Guard: unless the lowercased picture property contains at least one of the
                    // five substrings, the rest of this shape's checks are skipped and the loop
                    // moves to the next index.
                    if (!drawPict.ToLower().Contains(StringTable.Decode(1062270)) &&
                        !drawPict.ToLower().Contains(StringTable.Decode(1062281)) &&
                        !drawPict.ToLower().Contains(StringTable.Decode(1062292)) &&
                        !drawPict.ToLower().Contains(StringTable.Decode(1062303)) &&
                        !drawPict.ToLower().Contains(StringTable.Decode(1062324))) { continue; }
                    // Reached only when the picture property matched. An empty font property earns
                    // a point and marks isLeft for the geometry tests, and size within tolerance
                    // earns another. Example: picture match, empty font and size 101 give 2 points
                    // and isLeft true.
                    if (drawFont == "")
                    {
                        scoreLine = scoreLine + 1;
                        isLeft = true;
                        if (Math.Abs(size - 101) < 2 || Math.Abs(size - 76) < 2)
                        { scoreLine = scoreLine + 1; }
                    }

                }

                else if (typeShape.ToLower() ==
                                                    StringTable.Decode(1052817).ToLower())
                {
                    // Any shape of this type sets isStair for the XML block and earns a point for
                    // its presence. With two such shapes, the presence point is earned twice.
                    isStair = true;
                    scoreLine = scoreLine + 1;

                    // The same property is read twice, once per comparison. A match with either of
                    // the two decoded values earns one more point.
                    if (GetProperty(ScriptHost.Document2,
                        StringTable.Decode(1062087) + ind + StringTable.Decode(1062351)).ToString() == StringTable.Decode(354697) ||
                        GetProperty(ScriptHost.Document2,
                        StringTable.Decode(1062087) + ind + StringTable.Decode(1062351)).ToString() == StringTable.Decode(1003910))
                    {
                        scoreLine = scoreLine + 1;
                    }


                }
                else if (typeShape.ToLower() ==
                                                    StringTable.Decode(1026348).ToLower())
                {
                    // Only the property side is lowercased before this comparison with the decoded
                    // value. A match earns one point.
                    if (GetProperty(ScriptHost.Document2,
                        StringTable.Decode(1062087) + ind + StringTable.Decode(1062374)).ToString().ToLower() == StringTable.Decode(1062387))
                    {
                        scoreLine = scoreLine + 1;
                    }

                    // This property must parse as an int, or the exception leaves the method. One
                    // point is earned when it equals any of the three listed values.
                    int bb= int.Parse(GetProperty(ScriptHost.Document2,
                        StringTable.Decode(1062087) + ind + StringTable.Decode(1062351)).ToString());

                    if (bb==8388608 || bb==16724787 || bb==15539236)
                    {
                        scoreLine = scoreLine + 1;
                    }


                }
            }

            // зачищаю змінні
            float boxX1 = 0;
            // Box, picture and shape-format coordinates start at zero and keep that value when the
            // XML is missing or lacks the attribute. Several geometry tests below require values
            // above zero or beyond shapeLeft/shapeTop, so zeros make them fail.
            float boxY1 = 0;
            float boxX2 = 0;
            float boxY2 = 0;
            string boxId = "";
            float shapeLeft = 0;
            float shapeTop = 0;
            float shapeWidth = 0;
            float shapeHeight = 0;
            string picId = "";
            float picX1 = 0;
            float picX2 = 0;
            float picY2 = 0;
            float picY1 = 0;
            // Set while reading the XML when the element linked to the box id carries a matching
            // child attribute. When true, box and picture coordinates are swapped before the
            // geometry tests.
            bool pictureOverText = false;    

            // Refresh and the 1.5 second pause both complete before the package is extracted and
            // its XML part is read.
            ScriptHost.Refresh();
            System.Threading.Thread.Sleep(1500);           


            // Extraction reads the file under DatabasePath and writes into extractFolder. If it fails,
            // every XML-based point is skipped and only the shape-property points count.
            if (DynamicCallSites.ExtractPackage(StateHolder.DatabasePath +
                                PathParts.Separator + 
                                StringTable.Decode(1062398), extractFolder))
            {
                // The try block and all geometry tests that follow are nested inside this test. An
                // extracted package without this part therefore yields the same total as a failed
                // extraction.
                if (File.Exists(extractFolder + StringTable.Decode(812561)))
                {
                    XmlDocument res_document = new XmlDocument();
                    // With a null resolver, external entities and DTDs referenced by the part are
                    // not fetched while loading.
                    res_document.XmlResolver = null;
                    // Any exception inside is swallowed by the empty catch, whether from Load,
                    // from a float.Parse on an unexpected value or from a missing node. Values
                    // assigned before the throw are kept, and the geometry tests still run with
                    // the remaining coordinates at zero.
                    try
                    {
                        res_document.Load(extractFolder + StringTable.Decode(812561));

                        // Elements with this tag and namespace: the first is read as the box
                        // (coordinates and id), the second, if present, as the picture. Their
                        // document order decides which is which, and the pictureOverText swap can
                        // later reverse that.
                        XmlNodeList nodes = res_document.GetElementsByTagName(StringTable.Decode(1062429), StringTable.Decode(1062438));
                        if (nodes.Count > 0)
                        {
                            // Each attribute is matched by name to one of four coordinates, a zoom
                            // value or the id. The parse form depends on
                            // StateHolder.AccessVersion: for the two listed versions one substring
                            // is removed and another replaced before parsing, and for any other
                            // version a different substring is removed.
                            for (int k = 0; k < nodes[0].Attributes.Count; k++)
                            {
                                if (StateHolder.AccessVersion == StringTable.Decode(1986) || 
                                    StateHolder.AccessVersion == StringTable.Decode(17179))
                                {
                                    if (nodes[0].Attributes[k].Name == StringTable.Decode(1062537))
                                    {
                                        // float.Parse uses the current culture's number format, so
                                        // the text left after the replacements must fit that
                                        // format or the try block ends here.
                                        boxX1 = float.Parse(nodes[0].Attributes[k].Value.Replace(StringTable.Decode(16878), "").Replace(StringTable.Decode(1005), StringTable.Decode(33192)));
                                    }
                                    else if (nodes[0].Attributes[k].Name == StringTable.Decode(1062550))
                                    {
                                        boxX2 = float.Parse(nodes[0].Attributes[k].Value.Replace(StringTable.Decode(16878), "").Replace(StringTable.Decode(1005), StringTable.Decode(33192)));

                                    }
                                    else if (nodes[0].Attributes[k].Name == StringTable.Decode(1062563))
                                    {
                                        boxY1 = float.Parse(nodes[0].Attributes[k].Value.Replace(StringTable.Decode(16878), "").Replace(StringTable.Decode(1005), StringTable.Decode(33192)));
                                    }
                                    else if (nodes[0].Attributes[k].Name == StringTable.Decode(1062576))
                                    {
                                        boxY2 = float.Parse(nodes[0].Attributes[k].Value.Replace(StringTable.Decode(16878), "").Replace(StringTable.Decode(1005), StringTable.Decode(33192)));
                                    }
                                    else if (nodes[0].Attributes[k].Name == StringTable.Decode(1062589))
                                    {
                                        float CoefZoom = float.Parse(nodes[0].Attributes[k].Value);
                                    }
                                    else if (nodes[0].Attributes[k].Name == StringTable.Decode(1062614))
                                    {
                                        // Lowercased so that it matches the lowercased link
                                        // attribute values compared below.
                                        boxId = nodes[0].Attributes[k].Value.ToLower();
                                    }
                                }
                                else
                                {
                                    if (nodes[0].Attributes[k].Name == StringTable.Decode(1062537))
                                    {
                                        boxX1 = float.Parse(nodes[0].Attributes[k].Value.Replace(StringTable.Decode(18103), ""));
                                    }
                                    else if (nodes[0].Attributes[k].Name == StringTable.Decode(1062550))
                                    {
                                        boxX2 = float.Parse(nodes[0].Attributes[k].Value.Replace(StringTable.Decode(18103), ""));

                                    }
                                    else if (nodes[0].Attributes[k].Name == StringTable.Decode(1062563))
                                    {
                                        boxY1 = float.Parse(nodes[0].Attributes[k].Value.Replace(StringTable.Decode(18103), ""));
                                    }
                                    else if (nodes[0].Attributes[k].Name == StringTable.Decode(1062576))
                                    {
                                        boxY2 = float.Parse(nodes[0].Attributes[k].Value.Replace(StringTable.Decode(18103), ""));
                                    }
                                    else if (nodes[0].Attributes[k].Name == StringTable.Decode(1062589))
                                    {
                                        float CoefZoom = float.Parse(nodes[0].Attributes[k].Value);
                                    }
                                    else if (nodes[0].Attributes[k].Name == StringTable.Decode(1062614))
                                    {
                                        boxId = nodes[0].Attributes[k].Value.ToLower();
                                    }

                                }


                            }

                            // Every element with this tag and namespace is scanned. For one whose
                            // attribute value equals boxId, the first child's attributes are
                            // tested, and a value equal to the first of the five decoded strings
                            // or containing the fourth sets pictureOverText. Several matches only
                            // set the same flag.
                            XmlNodeList links = res_document.GetElementsByTagName(StringTable.Decode(21116), StringTable.Decode(1062645));

                            // пробую прочитати координати текст-боксу
                            for (int j = 0; j < links.Count; j++)
                            {
                                for (int k = 0; k < links[j].Attributes.Count; k++)
                                {
                                    if (links[j].Attributes[k].Value.ToLower() == boxId)
                                    {
                                        for (int n = 0; n < links[j].ChildNodes[0].Attributes.Count; n++)
                                        {
                                            if (links[j].ChildNodes[0].Attributes[n].Value.ToLower() == StringTable.Decode(1062270) ||
                                                links[j].ChildNodes[0].Attributes[n].Value.ToLower().Contains(StringTable.Decode(1062303)))
                                            {
                                                pictureOverText = true;
                                            }
                                        }
                                    }
                                }
                            }

                           
                        }

                        // When a second element is present, its attributes fill the picture
                        // coordinates and picId by the same name and version rules as the box.
                        if (nodes.Count > 1)
                        {
                            // пробую прочитати координати малюнку
                            for (int k = 0; k < nodes[1].Attributes.Count; k++)
                            {
                                if (StateHolder.AccessVersion == StringTable.Decode(1986) ||
                                    StateHolder.AccessVersion == StringTable.Decode(17179))
                                {
                                    if (nodes[1].Attributes[k].Name == StringTable.Decode(1062537))
                                    {
                                        picX1 = float.Parse(nodes[1].Attributes[k].Value.Replace(StringTable.Decode(16878), "").Replace(StringTable.Decode(1005), StringTable.Decode(33192)));
                                    }
                                    else if (nodes[1].Attributes[k].Name == StringTable.Decode(1062550))
                                    {
                                        picX2 = float.Parse(nodes[1].Attributes[k].Value.Replace(StringTable.Decode(16878), "").Replace(StringTable.Decode(1005), StringTable.Decode(33192)));

                                    }
                                    else if (nodes[1].Attributes[k].Name == StringTable.Decode(1062563))
                                    {
                                        picY1 = float.Parse(nodes[1].Attributes[k].Value.Replace(StringTable.Decode(16878), "").Replace(StringTable.Decode(1005), StringTable.Decode(33192)));
                                    }
                                    else if (nodes[1].Attributes[k].Name == StringTable.Decode(1062576))
                                    {
                                        picY2 = float.Parse(nodes[1].Attributes[k].Value.Replace(StringTable.Decode(16878), "").Replace(StringTable.Decode(1005), StringTable.Decode(33192)));
                                    }
                                    else if (nodes[1].Attributes[k].Name == StringTable.Decode(1062589))
                                    {
                                        float CoefZoom = float.Parse(nodes[1].Attributes[k].Value);
                                    }
                                    else if (nodes[1].Attributes[k].Name == StringTable.Decode(1062614))
                                    {
                                        picId = nodes[1].Attributes[k].Value;
                                    }
                                }
                                else
                                {
                                    if (nodes[1].Attributes[k].Name == StringTable.Decode(1062537))
                                    {
                                        picX1 = float.Parse(nodes[1].Attributes[k].Value.Replace(StringTable.Decode(18103), ""));
                                    }
                                    else if (nodes[1].Attributes[k].Name == StringTable.Decode(1062550))
                                    {
                                        picX2 = float.Parse(nodes[1].Attributes[k].Value.Replace(StringTable.Decode(18103), ""));

                                    }
                                    else if (nodes[1].Attributes[k].Name == StringTable.Decode(1062563))
                                    {
                                        picY1 = float.Parse(nodes[1].Attributes[k].Value.Replace(StringTable.Decode(18103), ""));
                                    }
                                    else if (nodes[1].Attributes[k].Name == StringTable.Decode(1062576))
                                    {
                                        picY2 = float.Parse(nodes[1].Attributes[k].Value.Replace(StringTable.Decode(18103), ""));
                                    }
                                    else if (nodes[1].Attributes[k].Name == StringTable.Decode(1062589))
                                    {
                                        float CoefZoom = float.Parse(nodes[1].Attributes[k].Value);
                                    }
                                    else if (nodes[1].Attributes[k].Name == StringTable.Decode(1062614))
                                    {
                                        picId = nodes[1].Attributes[k].Value;
                                    }

                                }


                            }

                            // шукаю атрибути тексту на малюнку
                            XmlNodeList links = res_document.GetElementsByTagName(StringTable.Decode(21116), StringTable.Decode(1062645));

                            for (int j = 0; j < links.Count; j++)
                            {
                                for (int k = 0; k < links[j].Attributes.Count; k++)
                                {
                                    if (links[j].Attributes[k].Value.ToLower() == picId)
                                    {
                                        for (int n = 0; n < links[j].ChildNodes[0].Attributes.Count; n++)
                                        {
                                            if (links[j].ChildNodes[0].Attributes[n].Value.ToLower() != StringTable.Decode(1062270))
                                            {
                                                bool hasText = links[j].ChildNodes[0].Attributes[n].Value.ToLower().Contains(StringTable.Decode(1062303));
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // теж самое для форматів автофігур
                        nodes = res_document.GetElementsByTagName(StringTable.Decode(1062740), StringTable.Decode(1062438));

                        // For each element of this third tag, the attribute loop looks for a value
                        // containing either of two decoded strings. The first matching attribute
                        // ends that element's loop through break, so each element adds at most one
                        // point here, and the outer loop continues with the next element.
                        if (nodes.Count > 0)
                        {

                            for (int n = 0; n < nodes.Count; n++)
                            {
                                for (int k = 0; k < nodes[n].Attributes.Count; k++)
                                {
                                    // This is the same decoded value that the third shape type's
                                    // property is compared with in the first pass. Element n of
                                    // the second tag's list is paired with element n here purely
                                    // by position and supplies shapeLeft, shapeTop, shapeWidth and
                                    // shapeHeight. A later matching element overwrites earlier
                                    // values.
                                    if (nodes[n].Attributes[k].Value.Contains(StringTable.Decode(1062387)))
                                    {
                                        XmlNodeList nodes2 = res_document.GetElementsByTagName(StringTable.Decode(1062775), StringTable.Decode(1062438));


                                        for (int j = 0; j < nodes2[n].Attributes.Count; j++)
                                        {
                                            if (StateHolder.AccessVersion == StringTable.Decode(1986) ||
                                                StateHolder.AccessVersion == StringTable.Decode(17179))
                                            {
                                                if (nodes2[n].Attributes[j].Name == StringTable.Decode(1062800))
                                                {
                                                    shapeLeft = float.Parse(nodes2[n].Attributes[j].Value.Replace(StringTable.Decode(16878), "").Replace(StringTable.Decode(1005), StringTable.Decode(33192)));
                                                }
                                                else if (nodes2[n].Attributes[j].Name == StringTable.Decode(1062811))
                                                {
                                                    shapeTop = float.Parse(nodes2[n].Attributes[j].Value.Replace(StringTable.Decode(16878), "").Replace(StringTable.Decode(1005), StringTable.Decode(33192)));

                                                }
                                                else if (nodes2[n].Attributes[j].Name == StringTable.Decode(1062822))
                                                {
                                                    shapeWidth = float.Parse(nodes2[n].Attributes[j].Value.Replace(StringTable.Decode(16878), "").Replace(StringTable.Decode(1005), StringTable.Decode(33192)));
                                                }
                                                else if (nodes2[n].Attributes[j].Name == StringTable.Decode(1062841))
                                                {
                                                    shapeHeight = float.Parse(nodes2[n].Attributes[j].Value.Replace(StringTable.Decode(16878), "").Replace(StringTable.Decode(1005), StringTable.Decode(33192)));
                                                }
                                                else if (nodes2[n].Attributes[j].Name == StringTable.Decode(1062589))
                                                {
                                                    float CoefZoom = float.Parse(nodes2[n].Attributes[j].Value);
                                                }

                                            }
                                            else
                                            {
                                                if (nodes2[n].Attributes[j].Name == StringTable.Decode(1062800))
                                                {
                                                    shapeLeft = float.Parse(nodes2[n].Attributes[j].Value.Replace(StringTable.Decode(18103), ""));
                                                }
                                                else if (nodes2[n].Attributes[j].Name == StringTable.Decode(1062811))
                                                {
                                                    shapeTop = float.Parse(nodes2[n].Attributes[j].Value.Replace(StringTable.Decode(18103), ""));

                                                }
                                                else if (nodes2[n].Attributes[j].Name == StringTable.Decode(1062822))
                                                {
                                                    shapeWidth = float.Parse(nodes2[n].Attributes[j].Value.Replace(StringTable.Decode(18103), ""));
                                                }
                                                else if (nodes2[n].Attributes[j].Name == StringTable.Decode(1062841))
                                                {
                                                    shapeHeight = float.Parse(nodes2[n].Attributes[j].Value.Replace(StringTable.Decode(18103), ""));
                                                }
                                                else if (nodes2[n].Attributes[j].Name == StringTable.Decode(1062589))
                                                {
                                                    float CoefZoom = float.Parse(nodes2[n].Attributes[j].Value);
                                                }

                                            }
                                        }
                                        // One point for each element whose attribute matched,
                                        // added after its paired format values are read.
                                        scoreLine = scoreLine + 1;
                                        break;
                                    }
                                    // The second decoded value is also the tag name queried under
                                    // isStair below. Here the point is added before the paired
                                    // element's attributes are parsed, so a parse failure that
                                    // follows still leaves the point counted.
                                    if (nodes[n].Attributes[k].Value.Contains(StringTable.Decode(1062862)))
                                    {
                                        XmlNodeList nodes2 = res_document.GetElementsByTagName(StringTable.Decode(1062775), StringTable.Decode(1062438));

                                        scoreLine = scoreLine + 1;

                                        for (int j = 0; j < nodes2[n].Attributes.Count; j++)
                                        {
                                            if (StateHolder.AccessVersion == StringTable.Decode(1986) ||
                                                StateHolder.AccessVersion == StringTable.Decode(17179))
                                            {
                                                if (nodes2[n].Attributes[j].Name == StringTable.Decode(1062800))
                                                {
                                                    float.Parse(nodes2[n].Attributes[j].Value.Replace(StringTable.Decode(16878), "").Replace(StringTable.Decode(1005), StringTable.Decode(33192)));
                                                }
                                                else if (nodes2[n].Attributes[j].Name == StringTable.Decode(1062811))
                                                {
                                                    float.Parse(nodes2[n].Attributes[j].Value.Replace(StringTable.Decode(16878), "").Replace(StringTable.Decode(1005), StringTable.Decode(33192)));

                                                }
                                                else if (nodes2[n].Attributes[j].Name == StringTable.Decode(1062822))
                                                {
                                                    float.Parse(nodes2[n].Attributes[j].Value.Replace(StringTable.Decode(16878), "").Replace(StringTable.Decode(1005), StringTable.Decode(33192)));
                                                }
                                                else if (nodes2[n].Attributes[j].Name == StringTable.Decode(1062841))
                                                {
                                                    float.Parse(nodes2[n].Attributes[j].Value.Replace(StringTable.Decode(16878), "").Replace(StringTable.Decode(1005), StringTable.Decode(33192)));
                                                }
                                            }
                                            else
                                            {
                                                if (nodes2[n].Attributes[j].Name == StringTable.Decode(1062800))
                                                {
                                                    float.Parse(nodes2[n].Attributes[j].Value.Replace(StringTable.Decode(18103), ""));
                                                }
                                                else if (nodes2[n].Attributes[j].Name == StringTable.Decode(1062811))
                                                {
                                                    float.Parse(nodes2[n].Attributes[j].Value.Replace(StringTable.Decode(18103), ""));

                                                }
                                                else if (nodes2[n].Attributes[j].Name == StringTable.Decode(1062822))
                                                {
                                                    float.Parse(nodes2[n].Attributes[j].Value.Replace(StringTable.Decode(18103), ""));
                                                }
                                                else if (nodes2[n].Attributes[j].Name == StringTable.Decode(1062841))
                                                {
                                                    float.Parse(nodes2[n].Attributes[j].Value.Replace(StringTable.Decode(18103), ""));
                                                }
                                            }

                                        }
                                        break;
                                    }
                                }
                            }
                        }

                        // Runs only when isStair was set in the first pass. It parses the first
                        // element with this tag under the same version rules, and an absent
                        // element or an unparsable value throws and ends the try block.
                        if (isStair)
                        {
                            XmlNodeList nodes2 = res_document.GetElementsByTagName(StringTable.Decode(1062862), StringTable.Decode(1062438));

                            for (int j = 0; j < nodes2[0].Attributes.Count; j++)
                            {
                                if (StateHolder.AccessVersion == StringTable.Decode(1986) ||
                                                StateHolder.AccessVersion == StringTable.Decode(17179))
                                {
                                    if (nodes2[0].Attributes[j].Name == StringTable.Decode(1062800))
                                    {
                                        float.Parse(nodes2[0].Attributes[j].Value.Replace(StringTable.Decode(16878), "").Replace(StringTable.Decode(1005), StringTable.Decode(33192)));
                                    }
                                    else if (nodes2[0].Attributes[j].Name == StringTable.Decode(1062811))
                                    {
                                        float.Parse(nodes2[0].Attributes[j].Value.Replace(StringTable.Decode(16878), "").Replace(StringTable.Decode(1005), StringTable.Decode(33192)));

                                    }
                                    else if (nodes2[0].Attributes[j].Name == StringTable.Decode(1062822))
                                    {
                                        float.Parse(nodes2[0].Attributes[j].Value.Replace(StringTable.Decode(16878), "").Replace(StringTable.Decode(1005), StringTable.Decode(33192)));
                                    }
                                    else if (nodes2[0].Attributes[j].Name == StringTable.Decode(1062841))
                                    {
                                        float.Parse(nodes2[0].Attributes[j].Value.Replace(StringTable.Decode(16878), "").Replace(StringTable.Decode(1005), StringTable.Decode(33192)));
                                    }

                                }
                                else
                                {
                                    if (nodes2[0].Attributes[j].Name == StringTable.Decode(1062800))
                                    {
                                        float.Parse(nodes2[0].Attributes[j].Value.Replace(StringTable.Decode(18103), ""));
                                    }
                                    else if (nodes2[0].Attributes[j].Name == StringTable.Decode(1062811))
                                    {
                                        float.Parse(nodes2[0].Attributes[j].Value.Replace(StringTable.Decode(18103), ""));

                                    }
                                    else if (nodes2[0].Attributes[j].Name == StringTable.Decode(1062822))
                                    {
                                        float.Parse(nodes2[0].Attributes[j].Value.Replace(StringTable.Decode(18103), ""));
                                    }
                                    else if (nodes2[0].Attributes[j].Name == StringTable.Decode(1062841))
                                    {
                                        float.Parse(nodes2[0].Attributes[j].Value.Replace(StringTable.Decode(18103), ""));
                                    }
                                }
                            }

                        }
                    }
                    catch { }

                
                    // зачищаю знов змінні
                    bool textInPicture = false;
                    // Both angles stay 0 unless a corner test below passes. The angle check
                    // further down needs a non-zero sum, so when neither angle is computed it
                    // earns nothing.
                    double frameAngle = 0;
                    double pictureAngle = 0;

                    // Example: a box at x 40–200 and a picture at x 60–120 become, after the swap,
                    // a box at 60–120 and a picture at 40–200. Every test below then treats the
                    // other element as the box.
                    if (pictureOverText)
                    {
                        // якшо знайдений малюнок над текстом то міняю з ним координатами
                        float oldPicX1 = picX1;
                        picX1 = boxX1;
                        boxX1 = oldPicX1;
                        float oldPicX2 = picX2;
                        picX2 = boxX2;
                        boxX2 = oldPicX2;
                        float oldPicY1 = picY1;
                        picY1 = boxY1;
                        boxY1 = oldPicY1;
                        float oldPicY2 = picY2;
                        picY2 = boxY2;
                        boxY2 = oldPicY2;
                    }

                    // 2 перевірка складових кадру
                    if (!isLeft)
                    {

                        // перевіряю напис на діаграмі
                        if (boxX1 < boxX2)
                        {
                            // Without isLeft and with the box's first corner left of its second,
                            // the first corner need only be positive and the second must lie
                            // beyond shapeLeft/shapeTop. The angle then uses the box's second
                            // corner, the box's first corner and the picture's second corner, in
                            // that order.
                            if (boxX1 > 0 && boxY1 > 0 && boxX2 > shapeLeft && boxY2 > shapeTop)
                            {
                                frameAngle = MaintenanceRunner.AngleBetween(boxX2, boxY2, boxX1, boxY1, picX2, picY2);

                            }
                        }
                        else if (boxX2 > 0 && boxX2 < shapeLeft && boxY2 > 0 && boxY2 < shapeTop && boxX1 > shapeLeft && boxY1 > shapeTop)
                        {
                            // Box stored with reversed corners (X1 >= X2): the second corner must
                            // lie between the origin and the shape's top-left, and the first
                            // beyond it. This call uses only box points, pairing boxX1 with boxY2
                            // for its first point.
                            frameAngle = MaintenanceRunner.AngleBetween(boxX1, boxY2, boxX2, boxY2, boxX1, boxY1);

                        }

                    }
                    else
                    {
                        if (boxX1 < boxX2)
                        {
                            // With isLeft, a normal-order box must also have its first corner
                            // before shapeLeft/shapeTop, and the angle uses the picture's first
                            // corner instead of its second.
                            if (boxX1 > 0 && boxX1 < shapeLeft && boxY1 > 0 && boxY1 < shapeTop && boxX2 > shapeLeft && boxY2 > shapeTop)
                            {
                                frameAngle = MaintenanceRunner.AngleBetween(boxX2, boxY2, boxX1, boxY1, picX1, picY1);
                            }
                        }
                        else if (boxX2 > 0 && boxX2 < shapeLeft && boxY2 > 0 && boxY2 < shapeTop && boxX1 > shapeLeft && boxY1 > shapeTop)
                        {
                            // Same reversed-corner condition and call as in the branch without
                            // isLeft.
                            frameAngle = MaintenanceRunner.AngleBetween(boxX1, boxY2, boxX2, boxY2, boxX1, boxY1);
                        }

                    }

                    // Containment against the shape-format bounds: the picture's first corner must
                    // lie before two thirds of the shape's width and height, and its second corner
                    // past half. Example: shapeLeft 100 and shapeWidth 300 require picX1 < 300 and
                    // picX2 > 250. The y axis uses shapeTop and shapeHeight the same way.
                    if (picX1 < picX2)
                    {
                        if (picX1 < shapeLeft + shapeWidth * 2f / 3f && picY1 < shapeTop + shapeHeight * 2f / 3f && picX2 > shapeLeft + shapeWidth / 2f && picY2 > shapeTop + shapeHeight / 2f)
                        {
                            textInPicture = true;
                            // Uses the picture's first corner, the box's first corner and the
                            // picture's second corner. The result is compared with frameAngle
                            // below.
                            pictureAngle = MaintenanceRunner.AngleBetween(picX1, picY1, boxX1, boxY1, picX2, picY2);


                        }
                    }
                    else if (isLeft)
                    {
                        if (picX2 < shapeLeft + shapeWidth * 2f / 3f && picY2 < shapeTop + shapeHeight * 2f / 3f && picX1 > shapeLeft + shapeWidth / 2f && picY1 > shapeTop + shapeHeight / 2f)
                        {
                            textInPicture = true;
                            pictureAngle = MaintenanceRunner.AngleBetween(picX2, picY2, boxX1, boxY1, picX1, picY1);
                        }
                    }


                    // якшо знайдено напис всередині малюнку
                    if (textInPicture)
                    {
                        // One point when either containment test passed.
                        scoreLine = scoreLine + 1;
                    }





                    // тепер перевремо нажим в серединності

                    if (Math.Abs(frameAngle - pictureAngle) <= 20)
                    {
                        if ((Math.Abs(frameAngle + pictureAngle) > 0) || (Math.Abs(frameAngle + pictureAngle) > 360))
                        {
                            scoreLine = scoreLine + 1;
                        }
                    }

                    // перевірка на прямокутник

                

                    double slope = (boxY1 + Math.Abs(boxY1 - boxY2)) /
                        (boxX1 + Math.Abs(boxX1 - boxX2));

                    // Continuing the example: 200 - 0.833 × 100 ≈ 116.7. Together with slope this
                    // defines the line y = slope·x + offset used below.
                    double offset = Math.Abs(boxY1 - boxY2) - slope * boxX1;
                    double distance;

                    // The point-to-line distance uses the picture's x and y coordinates, taking
                    // picX1/picY1 or picX2/picY2 depending on isLeft.
                    if (!isLeft)
                    {
                        // Standard point-to-line distance |slope·x − y + offset| / √(slope² + 1).
                        // Example: a picture corner at (150,240) with the values above gives |125
                        // − 240 + 116.7| / 1.30 ≈ 1.3.
                        distance = Math.Abs((slope * picX1 +
                            (-1f * picY1 + offset)) / Math.Sqrt(Math.Pow(slope, 2) + Math.Pow(-1, 2)));
                    }
                    else
                    {
                        distance = Math.Abs((slope * picX2 +
                            (-1f * picY2 + offset)) / Math.Sqrt(Math.Pow(slope, 2) + Math.Pow(-1, 2)));
                    }

                    // Within 32 units earns the last geometry point, so the example's 1.3 passes.
                    // A NaN distance fails this comparison.
                    if (Math.Abs(distance) <= 32)
                    {
                        scoreLine = scoreLine + 1;
                    }

                }
            }



            // Capping and reporting apply only when Kind2 equals the decoded value or IsBatch is
            // set. Otherwise the raw total is returned and no office sessions are closed.
            if (StateHolder.Kind2 == StringTable.Decode(175247) ||
                StateHolder.IsBatch)
            {
                // Reaching the maximum of the entry at StateHolder.ResultIndex caps the total, but
                // only while the overrides are not locked. Example: a maximum of 10 and a raw 12
                // give 10.
                if (scoreLine >= DynamicBinder.Entries[StateHolder.ResultIndex].MaxScore &&
                    !MissingArgs.Overrides.Locked)
                {
                    scoreLine = DynamicBinder.Entries[StateHolder.ResultIndex].MaxScore;
                    // Office sessions are closed before the report is sent.
                    MaintenanceRunner.CloseOfficeSessions();

                    // Report receives the task id and the fixed values 1 and "28". If it returns
                    // false, the method returns 0 instead of the capped score.
                    if (ResultReporter.Report(taskId, 1, 28.ToString()))
                    {
                        return scoreLine;
                    }
                    return 0;
                }

                // Below the maximum, or when the overrides are locked, sessions are closed and the
                // uncapped total is returned without a report.
                MaintenanceRunner.CloseOfficeSessions();
                return scoreLine;
            }
            else
            {
                return scoreLine;
            }

        }

    }

    
}
