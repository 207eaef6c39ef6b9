using System;

namespace Validation
{
    internal partial class CommandDispatcher
    {
        /// <summary>
        /// Reads the entries held in the given text and fills the matching slots of the result,
        /// which is passed by reference.
        /// </summary>
        public static void ParseRecord(string text, ref ParseResult2 result)
        {
            // Loop position, counting entries from 1.
            int index = 0;
            // Number of entries the text declares.
            int count = 0;
            // Raw 12-character block for the current entry.
            string block = "";

            // Only texts longer than HexBase + 4 are read at all; shorter texts leave every slot
            // of the result as the caller passed it in.
            if (text.Length > HexBase + 4)
            {
                // The entry count is a single character read at offset 5, so at most the values
                // that one character can convert to are ever read; a count of zero or less skips
                // the loop and leaves the result untouched.
                count = MaintenanceRunner.ToInt(MaintenanceRunner.Mid(text, 5, 1));
                index = 1;
                for (; index <= count; ++index)
                {
                    // Entries are read as fixed 12-character blocks starting at HexBase - 7, so
                    // entry index begins (index - 1) * 12 characters after the first; the count is not
                    // checked against the text length, so later entries may come back short or
                    // empty.
                    block = MaintenanceRunner.Mid(text, HexBase - 7 + (index - 1) * 12, 12);
                    // An empty block is skipped and fills no slot, but the loop still counts it,
                    // so the positions stored in Priority stay tied to the block index, not to the
                    // number of entries matched.
                    if (block.Length > 0)
                    {
                        // The code is the first two characters of the normalized entry, and it
                        // alone decides which of the eleven slots is filled; an entry whose code
                        // matches none of them is ignored.
                        string code = MaintenanceRunner.Left(NormalizeRecord(block), 2);
                        // The codes are tested in this fixed order and the first match wins, so
                        // each entry fills at most one slot; note that two of the slot codes are
                        // also the codes tested for the status field.
                        if (code == StringTable.Decode(323769))
                        {
                            // Priority is the entry's 1-based position in the text, so if two
                            // entries carry the same code the later one overwrites the earlier
                            // one's fields in this slot.
                            result.First.Priority = index;
                            result.First.IsActive = true;
                            // The status is the two characters at offset 9 of the normalized
                            // entry; one code gives Maximized, a second gives Windowed, and
                            // anything else, including an empty or short substring, falls through
                            // to Minimized.
                            if (MaintenanceRunner.Mid(NormalizeRecord(block), 9, 2) == StringTable.Decode(324207))
                            {
                                result.First.Mode = CommandDispatcher.ValueKind.Maximized;
                            }
                            else if (MaintenanceRunner.Mid(NormalizeRecord(block), 9, 2) == StringTable.Decode(792236))
                            {
                                result.First.Mode = CommandDispatcher.ValueKind.Windowed;
                            }
                            else
                            {
                                result.First.Mode = CommandDispatcher.ValueKind.Minimized;
                            }
                            // The number is everything from offset 15 + 2 of the normalized entry
                            // onward (length -1 is passed to Mid), cleaned by NormalizeValue and
                            // parsed in base HexBase; Convert.ToInt32 throws on characters that
                            // are not valid in that base, and the exception leaves the slots
                            // filled so far already written.
                            result.First.Index = System.Convert.ToInt32(CheckRunner.NormalizeValue(MaintenanceRunner.Mid(NormalizeRecord(block), 15 + 2, -1)), HexBase);
                        }
                        else if (code == StringTable.Decode(323774))
                        {
                            result.Second.Priority = index;
                            result.Second.IsActive = true;
                            if (MaintenanceRunner.Mid(NormalizeRecord(block), 9, 2) == StringTable.Decode(324207))
                            {
                                result.Second.Mode = CommandDispatcher.ValueKind.Maximized;
                            }
                            else if (MaintenanceRunner.Mid(NormalizeRecord(block), 9, 2) == StringTable.Decode(792236))
                            {
                                result.Second.Mode = CommandDispatcher.ValueKind.Windowed;
                            }
                            else
                            {
                                result.Second.Mode = CommandDispatcher.ValueKind.Minimized;
                            }
                            result.Second.Index = System.Convert.ToInt32(CheckRunner.NormalizeValue(MaintenanceRunner.Mid(NormalizeRecord(block), 15 + 2, -1)), HexBase);
                        }
                        else if (code == StringTable.Decode(323792))
                        {
                            result.Third.Priority = index;
                            result.Third.IsActive = true;
                            if (MaintenanceRunner.Mid(NormalizeRecord(block), 9, 2) == StringTable.Decode(324207))
                            {
                                result.Third.Mode = CommandDispatcher.ValueKind.Maximized;
                            }
                            else if (MaintenanceRunner.Mid(NormalizeRecord(block), 9, 2) == StringTable.Decode(792236))
                            {
                                result.Third.Mode = CommandDispatcher.ValueKind.Windowed;
                            }
                            else
                            {
                                result.Third.Mode = CommandDispatcher.ValueKind.Minimized;
                            }
                            result.Third.Index = System.Convert.ToInt32(CheckRunner.NormalizeValue(MaintenanceRunner.Mid(NormalizeRecord(block), 15 + 2, -1)), HexBase);
                        }
                        else if (code == StringTable.Decode(324207))
                        {
                            result.Fourth.Priority = index;
                            result.Fourth.IsActive = true;
                            if (MaintenanceRunner.Mid(NormalizeRecord(block), 9, 2) == StringTable.Decode(324207))
                            {
                                result.Fourth.Mode = CommandDispatcher.ValueKind.Maximized;
                            }
                            else if (MaintenanceRunner.Mid(NormalizeRecord(block), 9, 2) == StringTable.Decode(792236))
                            {
                                result.Fourth.Mode = CommandDispatcher.ValueKind.Windowed;
                            }
                            else
                            {
                                result.Fourth.Mode = CommandDispatcher.ValueKind.Minimized;
                            }
                            result.Fourth.Index = System.Convert.ToInt32(CheckRunner.NormalizeValue(MaintenanceRunner.Mid(NormalizeRecord(block), 15 + 2, -1)), HexBase);
                        }
                        else if (code == StringTable.Decode(330464))
                        {
                            result.Fifth.Priority = index;
                            result.Fifth.IsActive = true;
                            if (MaintenanceRunner.Mid(NormalizeRecord(block), 9, 2) == StringTable.Decode(324207))
                            {
                                result.Fifth.Mode = CommandDispatcher.ValueKind.Maximized;
                            }
                            else if (MaintenanceRunner.Mid(NormalizeRecord(block), 9, 2) == StringTable.Decode(792236))
                            {
                                result.Fifth.Mode = CommandDispatcher.ValueKind.Windowed;
                            }
                            else
                            {
                                result.Fifth.Mode = CommandDispatcher.ValueKind.Minimized;
                            }
                            result.Fifth.Index = System.Convert.ToInt32(CheckRunner.NormalizeValue(MaintenanceRunner.Mid(NormalizeRecord(block), 15 + 2, -1)), HexBase);
                        }
                        else if (code == StringTable.Decode(792236))
                        {
                            result.Sixth.Priority = index;
                            result.Sixth.IsActive = true;
                            if (MaintenanceRunner.Mid(NormalizeRecord(block), 9, 2) == StringTable.Decode(324207))
                            {
                                result.Sixth.Mode = CommandDispatcher.ValueKind.Maximized;
                            }
                            else if (MaintenanceRunner.Mid(NormalizeRecord(block), 9, 2) == StringTable.Decode(792236))
                            {
                                result.Sixth.Mode = CommandDispatcher.ValueKind.Windowed;
                            }
                            else
                            {
                                result.Sixth.Mode = CommandDispatcher.ValueKind.Minimized;
                            }
                            // Unlike every other slot, this number is parsed with int.Parse rather
                            // than Convert.ToInt32 with HexBase, so the same text gives a
                            // different value here than in the other ten slots.
                            result.Sixth.Index = int.Parse(CheckRunner.NormalizeValue(MaintenanceRunner.Mid(NormalizeRecord(block), 15 + 2, -1)));
                        }
                        else if (code == StringTable.Decode(792241))
                        {
                            result.Seventh.Priority = index;
                            result.Seventh.IsActive = true;
                            if (MaintenanceRunner.Mid(NormalizeRecord(block), 9, 2) == StringTable.Decode(324207))
                            {
                                result.Seventh.Mode = CommandDispatcher.ValueKind.Maximized;
                            }
                            else if (MaintenanceRunner.Mid(NormalizeRecord(block), 9, 2) == StringTable.Decode(792236))
                            {
                                result.Seventh.Mode = CommandDispatcher.ValueKind.Windowed;
                            }
                            else
                            {
                                result.Seventh.Mode = CommandDispatcher.ValueKind.Minimized;
                            }
                            result.Seventh.Index = System.Convert.ToInt32(CheckRunner.NormalizeValue(MaintenanceRunner.Mid(NormalizeRecord(block), 15 + 2, -1)), HexBase);
                        }
                        else if (code == StringTable.Decode(282810))
                        {
                            result.Eighth.Priority = index;
                            result.Eighth.IsActive = true;
                            if (MaintenanceRunner.Mid(NormalizeRecord(block), 9, 2) == StringTable.Decode(324207))
                            {
                                result.Eighth.Mode = CommandDispatcher.ValueKind.Maximized;
                            }
                            else if (MaintenanceRunner.Mid(NormalizeRecord(block), 9, 2) == StringTable.Decode(792236))
                            {
                                result.Eighth.Mode = CommandDispatcher.ValueKind.Windowed;
                            }
                            else
                            {
                                result.Eighth.Mode = CommandDispatcher.ValueKind.Minimized;
                            }
                            result.Eighth.Index = System.Convert.ToInt32(CheckRunner.NormalizeValue(MaintenanceRunner.Mid(NormalizeRecord(block), 15 + 2, -1)), HexBase);
                        }
                        else if (code == StringTable.Decode(280894))
                        {
                            result.Ninth.Priority = index;
                            result.Ninth.IsActive = true;
                            if (MaintenanceRunner.Mid(NormalizeRecord(block), 9, 2) == StringTable.Decode(324207))
                            {
                                result.Ninth.Mode = CommandDispatcher.ValueKind.Maximized;
                            }
                            else if (MaintenanceRunner.Mid(NormalizeRecord(block), 9, 2) == StringTable.Decode(792236))
                            {
                                result.Ninth.Mode = CommandDispatcher.ValueKind.Windowed;
                            }
                            else
                            {
                                result.Ninth.Mode = CommandDispatcher.ValueKind.Minimized;
                            }
                            result.Ninth.Index = System.Convert.ToInt32(CheckRunner.NormalizeValue(MaintenanceRunner.Mid(NormalizeRecord(block), 15 + 2, -1)), HexBase);
                        }
                        else if (code == StringTable.Decode(792246))
                        {
                            result.Tenth.Priority = index;
                            result.Tenth.IsActive = true;
                            if (MaintenanceRunner.Mid(NormalizeRecord(block), 9, 2) == StringTable.Decode(324207))
                            {
                                result.Tenth.Mode = CommandDispatcher.ValueKind.Maximized;
                            }
                            else if (MaintenanceRunner.Mid(NormalizeRecord(block), 9, 2) == StringTable.Decode(792236))
                            {
                                result.Tenth.Mode = CommandDispatcher.ValueKind.Windowed;
                            }
                            else
                            {
                                result.Tenth.Mode = CommandDispatcher.ValueKind.Minimized;
                            }
                            result.Tenth.Index = System.Convert.ToInt32(CheckRunner.NormalizeValue(MaintenanceRunner.Mid(NormalizeRecord(block), 15 + 2, -1)), HexBase);
                        }
                        else if (code == StringTable.Decode(421617))
                        {
                            result.Eleventh.Priority = index;
                            result.Eleventh.IsActive = true;
                            if (MaintenanceRunner.Mid(NormalizeRecord(block), 9, 2) == StringTable.Decode(324207))
                            {
                                result.Eleventh.Mode = CommandDispatcher.ValueKind.Maximized;
                            }
                            else if (MaintenanceRunner.Mid(NormalizeRecord(block), 9, 2) == StringTable.Decode(792236))
                            {
                                result.Eleventh.Mode = CommandDispatcher.ValueKind.Windowed;
                            }
                            else
                            {
                                result.Eleventh.Mode = CommandDispatcher.ValueKind.Minimized;
                            }
                            result.Eleventh.Index = System.Convert.ToInt32(CheckRunner.NormalizeValue(MaintenanceRunner.Mid(NormalizeRecord(block), 15 + 2, -1)), HexBase);
                        }
                    }
                }
            }
        }
    }
}
