/*
 * Loads an XML document from a path with MSXML and rebuilds the class's shared state from it. It
 * returns false on a parse error, a missing root node or any exception thrown while reading. The
 * first pass fills Elements from one section's child nodes and Entries from another's; each array
 * keeps slot 0 unused and grows by one per item. Elements are then filtered into shapes and
 * labelled entries are gathered, the first shape with a particular Axis seeds the Error tree, and
 * Entries that connect shapes are collected into Groups with steps and links. Groups, steps and
 * links are reordered and published through Output, and the remaining labelled entries and shapes
 * are attached through FindNode calls.
 */
using System;

namespace Validation
{
    internal partial class DynamicCallSites
    {
        public static bool TryLoad(string path)
        {
            MSXML.DOMDocument doc;
            MSXML.IXMLDOMNode root;
            MSXML.IXMLDOMNode textList;
            MSXML.IXMLDOMNode textNode;
            int i = default(int);
            int j = default(int);
            DynamicCallSites.RouteGroup swap;
            bool done = default(bool);
            swap = default(DynamicCallSites.RouteGroup);
            // Title is cleared first, so a document without the title attribute leaves it empty
            // instead of holding the value from an earlier load.
            Title = "";
            doc = new MSXML.DOMDocumentClass();
            // External resources are not resolved and the document is validated while parsing.
            // With async off, load returns only after parsing ends, which the parseError check
            // right after depends on.
            doc.resolveExternals = false;
            doc.validateOnParse = true;
            doc.async = false;
            doc.load(path);
            // A non-null reason means the parse failed; at this point only Title has been changed.
            if (doc.parseError.reason != null)
            {

                return false;
            }

            // Resizing to one slot drops anything past slot 0 from an earlier load. Real elements
            // are appended from index 1, and every later loop starts at 1.
            Array.Resize(ref Elements, 1);
            root = doc.selectSingleNode(StringTable.Decode(321512));
            if (root == null) return false;
            // The text of an MSXML node is the concatenated text of the node and all its
            // descendants.
            ProcessTextReader.Text = root.text;
            // Everything from here runs inside a catch-all, so a failed int.Parse, a null node or
            // a COM error makes the method return false.
            try
            {
                DynamicCallSites.ChildEntry[] labelled;
                DynamicCallSites.ChartSeriesInfo[] shapes;
                int lastShape;
                int target;
                int stepIndex;
                int groupIndex;
                int linkIndex;
                int entryIndex;
                int position;
                int stepTotal;
                int total;
                foreach (MSXML.IXMLDOMNode node in root.childNodes)
                {
                    // Matching uses Contains, so any child whose name includes the decoded text is
                    // read as an element, not only an exact match.
                    if (node.nodeName.Contains(StringTable.Decode(321559)))
                    {
                        // Grows Elements by one slot; the new last slot, found through UpperBound,
                        // receives every recognised attribute of this node.
                        Array.Resize(ref Elements, Elements.GetUpperBound(0) + 2);
                        for (i = 0; i <= node.attributes.length - 1; i++)
                        {
                            string attrName;
                            // Attribute names are lowercased before comparison, and values are
                            // copied unchanged.
                            attrName = node.attributes.get_item(i).nodeName.ToString().ToLower();
                            if (attrName == StringTable.Decode(321572))
                            {
                                Elements[UpperBound(Elements)].Title = node.attributes.get_item(i).nodeValue.ToString();

                            }
                            else if (attrName == StringTable.Decode(321478))
                            {
                                Elements[UpperBound(Elements)].Axis = node.attributes.get_item(i).nodeValue.ToString();
                                // For an element with this Axis value, the first attribute of a
                                // selected child whose name contains a given text becomes the
                                // class-level Title. If that child is missing, continue moves on
                                // to the element's next attribute.
                                if (Elements[UpperBound(Elements)].Axis == StringTable.Decode(1911))
                                {
                                    MSXML.IXMLDOMNode titleNode;
                                    titleNode = node.selectSingleNode(StringTable.Decode(321598));
                                    if (titleNode == null) continue;
                                    for (j = 0; j <= titleNode.attributes.length - 1; j++)
                                    {
                                        if (titleNode.attributes.get_item(j).nodeName.ToString().Contains(StringTable.Decode(321617)))
                                        {
                                            Title = titleNode.attributes.get_item(j).nodeValue.ToString();

                                            break;
                                        }
                                    }
                                }

                            }
                            else if (attrName == StringTable.Decode(321587))
                            {
                                Elements[UpperBound(Elements)].Series = node.attributes.get_item(i).nodeValue.ToString();

                            }

                        }

                        // Footer is built by appending each matching text child's typed value
                        // followed by a separator string.
                        textList = node.selectSingleNode(StringTable.Decode(321634));
                        if (textList != null)
                        {

                            for (i = 0; i <= textList.childNodes.length - 1; i++)
                            {
                                if (textList.childNodes.get_item(i).nodeName.Contains(StringTable.Decode(321653)))
                                {
                                    textNode = textList.childNodes.get_item(i).selectSingleNode(StringTable.Decode(321660));

                                    // Footer starts as null on a fresh slot, and string
                                    // concatenation treats null as empty, so the first part is not
                                    // preceded by anything.
                                    if (textNode != null) Elements[UpperBound(Elements)].Footer = Elements[UpperBound(Elements)].Footer + textNode.nodeTypedValue.ToString() + StringTable.Decode(20656);

                                }

                            }


                            // The null check skips elements whose text list had no matching
                            // children, leaving their Footer null. Trim removes only leading and
                            // trailing white space.
                            if (Elements[UpperBound(Elements)].Footer != null) Elements[UpperBound(Elements)].Footer = Elements[UpperBound(Elements)].Footer.Trim();

                        }

                    }

                }

                Array.Resize(ref Entries, 1);
                // If this section is missing, root is null and reading childNodes throws, which
                // the catch turns into a false return.
                root = doc.selectSingleNode(StringTable.Decode(321667));

                foreach (MSXML.IXMLDOMNode entryNode in root.childNodes)
                {
                    // Entries grows for every child node before the name check, so a child that
                    // does not match leaves a slot whose fields stay unset.
                    Array.Resize(ref Entries, Entries.GetUpperBound(0) + 2);
                    if (entryNode.nodeName.Contains(StringTable.Decode(321716)))
                    {
                        for (i = 0; i <= entryNode.attributes.length - 1; i++)
                        {
                            string attrName;
                            attrName = entryNode.attributes.get_item(i).nodeName.ToLower();
                            if (attrName == StringTable.Decode(321572))
                            {
                                Entries[UpperBound(Entries)].Name2 = entryNode.attributes.get_item(i).nodeValue.ToString();

                            }
                            else if (attrName == StringTable.Decode(321746))
                            {
                                Entries[UpperBound(Entries)].Key = entryNode.attributes.get_item(i).nodeValue.ToString();

                            }
                            else if (attrName == StringTable.Decode(321757))
                            {
                                Entries[UpperBound(Entries)].Value2 = entryNode.attributes.get_item(i).nodeValue.ToString();

                            }
                            else if (attrName == StringTable.Decode(321478))
                            {
                                Entries[UpperBound(Entries)].Kind = entryNode.attributes.get_item(i).nodeValue.ToString();

                            }
                            else if (attrName == StringTable.Decode(321770))
                            {
                                Entries[UpperBound(Entries)].Position = entryNode.attributes.get_item(i).nodeValue.ToString();

                            }
                            else if (attrName == StringTable.Decode(321731))
                            {
                                Entries[UpperBound(Entries)].Hint = entryNode.attributes.get_item(i).nodeValue.ToString();

                            }
                            else if (attrName == StringTable.Decode(321783))
                            {
                                Entries[UpperBound(Entries)].Label = entryNode.attributes.get_item(i).nodeValue.ToString();

                            }
                            else if (attrName == StringTable.Decode(321804))
                            {
                                Entries[UpperBound(Entries)].Role = entryNode.attributes.get_item(i).nodeValue.ToString();

                            }

                        }

                    }

                }

                // Both lists start with an unused slot 0, like Elements and Entries, so the loops
                // over them begin at 1.
                labelled = null;
                shapes = null;
                Array.Resize(ref labelled, 1);
                Array.Resize(ref shapes, 1);

                for (i = 1; i <= UpperBound(Entries); i++)
                {
                    // Only entries with a non-empty Label are gathered; these are the entries
                    // later attached into the Error tree.
                    if (Entries[i].Label != "" && Entries[i].Label != null)
                    {
                        Array.Resize(ref labelled, UpperBound(labelled) + 2);
                        labelled[UpperBound(labelled)] = Entries[i];
                    }

                }

                for (i = 1; i <= UpperBound(Elements); i++)
                {
                    // An element is kept as a shape when its Axis and Series are both empty or
                    // both null, or when its Axis equals either of two specific values. A mix of
                    // null and empty excludes it.
                    if ((Elements[i].Axis == "" && Elements[i].Series == "") || (Elements[i].Axis == null && Elements[i].Series == null))
                    {
                        Array.Resize(ref shapes, UpperBound(shapes) + 2);
                        shapes[UpperBound(shapes)] = Elements[i];
                    }
                    else if (Elements[i].Axis == StringTable.Decode(1911) || Elements[i].Axis == StringTable.Decode(321825))
                    {
                        Array.Resize(ref shapes, UpperBound(shapes) + 2);
                        shapes[UpperBound(shapes)] = Elements[i];
                    }

                }


                // Only the first shape with this Axis seeds the Error tree. Its Title names the
                // root, the first labelled entry keyed by that Title names the root's child, and
                // the break ends the search.
                for (i = 1; i <= UpperBound(shapes); i++)
                {
                    if (shapes[i].Axis == StringTable.Decode(1911))
                    {
                        Error = new Diagnostic();
                        Error.Initialize();
                        Error.Name = shapes[i].Title;


                        for (j = 1; j <= UpperBound(labelled); j++)
                        {
                            if (labelled[j].Key == shapes[i].Title)
                            {
                                Error.Child.Initialize();
                                Error.Child.Name = labelled[j].Value2;
                                // Clearing Name2 marks this entry as placed, so the attach loop
                                // below skips it because that loop only handles entries with a
                                // non-empty Name2.
                                labelled[j].Name2 = "";

                                break;
                            }

                        }

                        // Clearing the root shape's Title stops it from matching any Entry key or
                        // Value2 in the grouping loop.
                        shapes[i].Title = "";
                        break;
                    }

                }

                lastShape = 0;
                target = 0;
                stepIndex = 0;
                groupIndex = 0;
                linkIndex = 0;
                entryIndex = 0;
                position = 0;
                stepTotal = 0;
                total = 0;

                // Groups is rebuilt from slot 1. groupIndex counts the groups created, and
                // lastShape records which source shape the current group belongs to.
                Array.Resize(ref Groups, 1);
                for (i = 1; i <= UpperBound(shapes); i++)
                {
                    // A source shape has no Axis. Each Entry whose Key equals its Title points to
                    // target shapes whose Title equals the Entry's Value2. Example: shape A with
                    // entries Key=A/Value2=B and Key=A/Value2=C gives one group with Path2 from
                    // A's Footer and two steps labelled with B's and C's Footers.
                    if (shapes[i].Axis == "" || shapes[i].Axis == null)
                    {
                        for (j = 1; j <= UpperBound(Entries); j++)
                        {
                            if (shapes[i].Title == Entries[j].Key)
                            {
                                for (target = 1; target <= UpperBound(shapes); target++)
                                {
                                    if (shapes[target].Title == Entries[j].Value2 && shapes[target].Title != shapes[i].Title)
                                    {

                                        // A new group starts the first time a source shape yields
                                        // a target. Later targets of the same shape add steps to
                                        // that group, and the step and link counters restart at
                                        // zero for each new group.
                                        if (lastShape != i)
                                        {

                                            groupIndex = groupIndex + 1;
                                            Array.Resize(ref Groups, groupIndex + 1);
                                            Groups[groupIndex].Path2 = shapes[i].Footer;
                                            lastShape = i;
                                            stepIndex = 0;
                                            linkIndex = 0;
                                        }

                                        stepIndex = stepIndex + 1;
                                        Array.Resize(ref Groups[groupIndex].Steps, stepIndex + 1);
                                        Groups[groupIndex].HasSteps = true;
                                        Groups[groupIndex].StepCount = Groups[groupIndex].StepCount + 1;
                                        Groups[groupIndex].Steps[stepIndex].Label = shapes[target].Footer;
                                        stepTotal = stepTotal + 1;
                                        // Scans all entries. The Position of the last entry whose
                                        // Value2 equals the target title becomes the step's Value
                                        // and is kept in position. The Position of an entry whose
                                        // Value2 equals the source title sets the group's Rank. A
                                        // Position that is not an integer makes int.Parse throw,
                                        // and the load returns false.
                                        for (entryIndex = 1; entryIndex <= UpperBound(Entries); entryIndex++)
                                        {
                                            if (Entries[entryIndex].Value2 == shapes[target].Title)
                                            {
                                                Groups[groupIndex].Steps[stepIndex].Value = int.Parse(Entries[entryIndex].Position);
                                                position = int.Parse(Entries[entryIndex].Position);
                                            }

                                            if (Entries[entryIndex].Value2 == shapes[i].Title)
                                            {
                                                Groups[groupIndex].Rank = int.Parse(Entries[entryIndex].Position);
                                            }

                                        }

                                        // Targets with this Axis are also recorded as links. The
                                        // link's Value is position, which holds the value from the
                                        // entry scan just above or, if nothing matched there, the
                                        // value left by an earlier step.
                                        if (shapes[target].Axis == StringTable.Decode(321825))
                                        {
                                            Groups[groupIndex].IsLinked = true;
                                            Groups[groupIndex].LinkCount = Groups[groupIndex].LinkCount + 1;

                                            linkIndex = linkIndex + 1;
                                            Array.Resize(ref Groups[groupIndex].Links, linkIndex + 1);
                                            Groups[groupIndex].Links[linkIndex].Label = shapes[target].Footer;
                                            Groups[groupIndex].Links[linkIndex].Value = position;
                                        }

                                    }

                                }

                            }

                        }

                    }

                }

                // Count is one more than the number of steps across all groups, so three steps
                // give 4. It is taken here because stepTotal is reused below as a group index.
                total = stepTotal + 1;
                // Each pass compares the group at i with the group at j - 1 and swaps them when
                // the one at i has the smaller Rank; swap holds a group during the exchange.
                for (i = 1; i <= UpperBound(Groups); i++)
                    for (j = 2; j <= UpperBound(Groups); j++)
                    {
                        if (Groups[i].Rank < Groups[j - 1].Rank)
                        {
                            swap = Groups[i];
                            Groups[i] = Groups[j - 1];
                            Groups[j - 1] = swap;
                        }

                    }


                // Applies the same compare-and-swap to each group's steps by Value. swap.Steps,
                // resized to one slot, holds a step during the exchange, and groups without steps
                // are skipped.
                for (stepTotal = 1; stepTotal <= UpperBound(Groups); stepTotal++)
                {
                    if (Groups[stepTotal].StepCount > 0)
                    {
                        for (i = 1; i <= UpperBound(Groups[stepTotal].Steps); i++)
                            for (j = 2; j <= UpperBound(Groups[stepTotal].Steps); j++)
                            {
                                if (Groups[stepTotal].Steps[i].Value < Groups[stepTotal].Steps[j - 1].Value)
                                {
                                    Array.Resize(ref swap.Steps, 1);
                                    swap.Steps[0] = Groups[stepTotal].Steps[i];
                                    Groups[stepTotal].Steps[i] = Groups[stepTotal].Steps[j - 1];
                                    Groups[stepTotal].Steps[j - 1] = swap.Steps[0];
                                }

                            }

                    }

                }

                // Applies the same compare-and-swap to each group's links by Value, using
                // swap.Links as the one-slot holder.
                for (stepTotal = 1; stepTotal <= UpperBound(Groups); stepTotal++)
                {
                    if (Groups[stepTotal].LinkCount > 0)
                    {
                        for (i = 1; i <= UpperBound(Groups[stepTotal].Links); i++)
                            for (j = 2; j <= UpperBound(Groups[stepTotal].Links); j++)
                            {
                                if (Groups[stepTotal].Links[i].Value < Groups[stepTotal].Links[j - 1].Value)
                                {
                                    Array.Resize(ref swap.Links, 1);
                                    swap.Links[0] = Groups[stepTotal].Links[i];
                                    Groups[stepTotal].Links[i] = Groups[stepTotal].Links[j - 1];
                                    Groups[stepTotal].Links[j - 1] = swap.Links[0];
                                }

                            }


                    }

                }

                // Arrays are reference types, so Output.Entries refers to the Groups array itself
                // rather than a copy.
                Output.Entries = Groups;
                Output.Count = total;

                done = false;
                // Each pass tries to attach every entry that has not yet been placed under a node
                // already in the tree. Repeating the passes lets a child whose parent was attached
                // later in the same pass be placed on a later pass. The loop ends only after a
                // pass that places no entry.
                do
                {
                    done = true;
                    for (i = 1; i <= UpperBound(labelled); i++)
                    {
                        if (labelled[i].Name2 != null && labelled[i].Name2 != "")
                        {
                            // FindNode is called with the entry's Key and the Error tree. When it
                            // returns true, Status.Child is initialised and named from Value2, and
                            // Name2 is cleared so the entry is not attached twice. done is reset
                            // so that another pass runs.
                            if (FindNode(labelled[i].Key, Error) == true)
                            {
                                done = false;
                                Status.Child.Initialize();
                                Status.Child.Name = labelled[i].Value2;
                                labelled[i].Name2 = "";
                            }

                        }
                    }

                } while (!(done));
                // For each shape for which FindNode returns true, its Footer is copied into
                // Status.Text. IsAssistant is set when its Axis equals the value that marked links
                // above. The root shape's Title was cleared earlier, so it is looked up as an
                // empty string.
                for (i = 1; i <= UpperBound(shapes); i++)
                {
                    if (FindNode(shapes[i].Title, Error) == true)
                    {
                        if (shapes[i].Axis == StringTable.Decode(321825)) Status.IsAssistant = true;
                        Status.Text = shapes[i].Footer;
                    }

                }

            }
            catch
            {

                // Any exception in the parsing, grouping or attaching steps ends in false. State
                // written before the failure, such as Elements, Entries or Groups, is not rolled
                // back.
                return false;
            }

            return true;
        }

    }

}
