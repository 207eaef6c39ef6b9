using System;

namespace Validation {
  /// <summary>
  /// 执行
  /// </summary>
  internal partial class CheckRunner {
    /// <summary>
    /// 执行
    /// </summary>
    public static int RunCheck( int checkId ) {
      // Removes any earlier OnPollTick handler from pollTimer.Tick and then subscribes it, so the
      // handler stays attached once however often this method is called.
      pollTimer.Tick -= new EventHandler( OnPollTick );
      pollTimer.Tick += new EventHandler( OnPollTick );
      // These locals are shared by every branch below. index holds either a loop position or the
      // item position returned by FindItem. score adds up partial matches for one check. hits
      // stays 0 or 1 and is the pass flag sent to ResultReporter.
      int index = 0;
      int score = 0;
      int hits = 0;
      string found = "";
      string line = "";
      string setting = "";
      string text = "";
      // Browser checks read the candidate's browsing history. Office checks (the else branch) read
      // a document or files saved in the work folder. Any other Kind leaves hits at 0, so the
      // check is reported as failed.
      if( StateHolder.Kind == Difficulty.ExcelKind.Browser ) {
        // Load must run before Parse, and both must finish before StateHolder.History is read by
        // the cases below.
        SearchLog.Load();
        SearchLog.Parse();
        // Each case looks for at least one history entry that meets its rule. The break right
        // after ++hits ends the scan, so hits never goes above 1, however many entries match. An
        // unknown checkId matches no case and leaves hits at 0.
        switch( checkId ) {
          case 7571:
            index = 0;
            while( index < StateHolder.History.Pages.Length ) {
              // The empty branch skips pages whose lowercased title contains neither expected
              // fragment. The decoded fragments must be lowercase, or no title can match them. A
              // page with a matching title passes only if its trimmed, lowercased Status equals
              // the expected value.
              if( StateHolder.History.Pages[ index ].Title.ToLower().Contains( StringTable.Decode( 350231 ) ) == false && StateHolder.History.Pages[ index ].Title.ToLower().Contains( StringTable.Decode( 667848 ) ) == false ) {
              } else
              if( StateHolder.History.Pages[ index ].Status.ToLower().Trim() == StringTable.Decode( 660877 ) ) {
                ++hits;
                break;
              }
              // The index advances on every path that does not break, so the loop ends after the
              // last page when nothing matches.
              ++index;
            }
            break;
          case 7572:
            index = 0;
            while( index < StateHolder.History.Pages.Length ) {
              // This is the first accepted pair: the title contains one fragment and the Category
              // equals a value exactly. If that pair fails, the second pair is tried. Either pair
              // passes the check.
              if( StateHolder.History.Pages[ index ].Title.ToLower().Contains( StringTable.Decode( 350251 ) ) == false ||
                 StateHolder.History.Pages[ index ].Category.ToLower() != StringTable.Decode( 781800 ) ) {
                if( StateHolder.History.Pages[ index ].Title.ToLower().Contains( StringTable.Decode( 781819 ) ) == false ) {
                } else
                if( StateHolder.History.Pages[ index ].Category.ToLower() != StringTable.Decode( 781834 ) ) {
                } else {
                  ++hits;
                  break;
                }
                // Reached only when neither pair matched. Without this increment the loop would
                // recheck the same page forever.
                ++index;
              } else {
                ++hits;
                break;
              }
            }
            break;
          case 7573:
            index = 0;
            while( index < StateHolder.History.Pages.Length ) {
              // The title must contain one of two fragments, and the trimmed, lowercased Value
              // must equal the expected text. After that, Content is checked.
              if( StateHolder.History.Pages[ index ].Title.ToLower().Contains( StringTable.Decode( 350283 ) ) == false && StateHolder.History.Pages[ index ].Title.ToLower().Contains( StringTable.Decode( 781853 ) ) == false ) {
              } else
              if( StateHolder.History.Pages[ index ].Value.ToLower().Trim() == StringTable.Decode( 178644 ) ) {
                // Four separator strings are stripped from Content before the substring test, so
                // spacing or punctuation in what the candidate typed does not change the result.
                // Content is compared without lowercasing, so this test is case-sensitive.
                if( StateHolder.History.Pages[ index ].Content.Replace( StringTable.Decode( 20656 ), "" ).Replace( StringTable.Decode( 16022 ), "" ).Replace( StringTable.Decode( 16030 ), "" ).Replace( StringTable.Decode( 195963 ), "" ).Contains( StringTable.Decode( 781870 ) ) == true ) {
                  ++hits;
                  break;
                }
              }
              ++index;
            }
            break;
          case 7574:
            index = 0;
            while( index < StateHolder.History.Pages.Length ) {
              // Two Category/Action pairs are accepted. A page that matches neither skips straight
              // to the next one through continue. Only a page that matches one of them gets its
              // Status tested.
              if( StateHolder.History.Pages[ index ].Category.ToLower().Contains( StringTable.Decode( 781881 ) ) == false || StateHolder.History.Pages[ index ].Action.ToLower() != StringTable.Decode( 781892 ) ) {
                if( StateHolder.History.Pages[ index ].Category.ToLower().Contains( StringTable.Decode( 781913 ) ) == false || StateHolder.History.Pages[ index ].Action.ToLower() != StringTable.Decode( 781924 ) ) {
                  ++index;
                  continue;
                }
              }
              if( StateHolder.History.Pages[ index ].Status.ToLower().Trim() == StringTable.Decode( 661198 ) ) {
                ++hits;
                break;
              }
              ++index;
            }
            break;
          case 7575:
            index = 0;
            while( index < StateHolder.History.Pages.Length ) {
              // Any of three title fragments is accepted. The Status, Value, Address and Content
              // tests that follow must all pass on the same page.
              if( StateHolder.History.Pages[ index ].Title.ToLower().Contains( StringTable.Decode( 781945 ) ) == false && StateHolder.History.Pages[ index ].Title.ToLower().Contains( StringTable.Decode( 781972 ) ) == false && StateHolder.History.Pages[ index ].Title.ToLower().Contains( StringTable.Decode( 782013 ) ) == false ) {
              } else
              if( StateHolder.History.Pages[ index ].Status.ToLower().Trim() == StringTable.Decode( 178644 ) ) {
                if( StateHolder.History.Pages[ index ].Value.ToLower() == StringTable.Decode( 661281 ) ) {
                  // In both Address and Content, one string is swapped for another and a separator
                  // is removed before lowercasing. This makes equivalent spellings compare equal.
                  if( StateHolder.History.Pages[ index ].Address.Replace( StringTable.Decode( 782030 ), StringTable.Decode( 16030 ) ).Replace( StringTable.Decode( 20656 ), "" ).ToLower().Contains( StringTable.Decode( 782035 ) ) == true ) {
                    if( StateHolder.History.Pages[ index ].Content.Replace( StringTable.Decode( 782030 ), StringTable.Decode( 16030 ) ).Replace( StringTable.Decode( 20656 ), "" ).ToLower().Contains( StringTable.Decode( 782048 ) ) == true ) {
                      ++hits;
                      break;
                    }
                  }
                }
              }
              ++index;
            }
            break;
          case 7576:
            index = 0;
            // This case scans Downloads, not Pages. It accepts two Title/Category pairs, following
            // the same skip-with-continue pattern as check 7574.
            while( index < StateHolder.History.Downloads.Length ) {
              if( StateHolder.History.Downloads[ index ].Title.ToLower().Contains( StringTable.Decode( 170747 ) ) == false || StateHolder.History.Downloads[ index ].Category.ToLower() != StringTable.Decode( 350231 ) ) {
                if( StateHolder.History.Downloads[ index ].Title.ToLower().Contains( StringTable.Decode( 170640 ) ) == false || StateHolder.History.Downloads[ index ].Category.ToLower() != StringTable.Decode( 667848 ) ) {
                  ++index;
                  continue;
                }
              }
              // When AccessVersion equals the first version value, a matching download counts only
              // if exactly three pages were recorded. With any other page count, the scan moves on
              // and can still fail.
              if( StateHolder.AccessVersion == StringTable.Decode( 1986 ) && StateHolder.History.Pages.Length == 3 ) {
                ++hits;
                break;
              }
              // For every other AccessVersion, the first matching download is enough.
              if( StateHolder.AccessVersion != StringTable.Decode( 1986 ) ) {
                ++hits;
                break;
              }
              ++index;
            }
            break;
          case 7577:
            index = 0;
            while( index < StateHolder.History.Pages.Length ) {
              // Passes when any page's lowercased Status contains either fragment. Title is not
              // checked here.
              if( StateHolder.History.Pages[ index ].Status.ToLower().Contains( StringTable.Decode( 782061 ) ) == false && StateHolder.History.Pages[ index ].Status.ToLower().Contains( StringTable.Decode( 782078 ) ) == false ) {
              } else {
                ++hits;
                break;
              }
              ++index;
            }
            break;
        }
      } else if( StateHolder.Kind == Difficulty.ExcelKind.Office ) {
        // Office checks prepare the dispatcher and refresh memory before any document is opened or
        // any file is read.
        CommandDispatcher.ReleaseFolder();
        MemoryCleaner.Refresh();
        // This is the first access version. Open, Attached and Remote states read properties from
        // a live document. The Stored state reads text files saved in the work folder. Any other
        // state is handed to RunDefault.
        if( StateHolder.AccessVersion == StringTable.Decode( 1986 ) ) {
          if( StateHolder.State == Difficulty.PrinterStates.Open || StateHolder.State == Difficulty.PrinterStates.Attached || StateHolder.State == Difficulty.PrinterStates.Remote ) {
            // Each checkId follows the same pattern. Open the document, locate an item with
            // FindItem, compare one or more of its properties, and set hits only when every
            // comparison holds.
            if( checkId == 7571 ) {
              if( StateHolder.State == Difficulty.PrinterStates.Open ) {
                // In the Open state the document is a fixed file name in DocumentFolder, opened
                // with false. Attached and Remote use DocumentName plus a suffix, opened with
                // true.
                if( CommandDispatcher.OpenDocument( StateHolder.DocumentFolder + StringTable.Decode( 782093 ), false, "" ) == true ) {
                  index = 0;
                  // FindItem returns a position greater than 0 when the item is found and 0 when
                  // it is not. Assigning index = 0 first has no effect on the result.
                  index = CommandDispatcher.FindItem( StringTable.Decode( 206738 ), StringTable.Decode( 147197 ) );
                  if( index > 0 ) {
                    // Both sides are lowercased and the property is trimmed, so case and
                    // surrounding spaces in the candidate's value do not matter.
                    if( StateHolder.Document.ReadProperty( index, StringTable.Decode( 782212 ) ).ToLower().ToLower().Trim() == StringTable.Decode( 660877 ).ToLower() ) {
                      // The document is closed and the field nulled before hits is counted. The
                      // catch keeps a failed close from skipping ++hits.
                      try {
                        StateHolder.Document.Close();
                        StateHolder.Document = null;
                      } catch( Exception ) {
                      }
                      ++hits;
                    }
                  }
                }
              } else
              if( StateHolder.State == Difficulty.PrinterStates.Attached || StateHolder.State == Difficulty.PrinterStates.Remote ) {
                if( CommandDispatcher.OpenDocument( StateHolder.DocumentFolder + StateHolder.DocumentName + StringTable.Decode( 782231 ), true, "" ) == true ) {
                  index = 0;
                  index = CommandDispatcher.FindItem( StringTable.Decode( 206738 ), StringTable.Decode( 147197 ) );
                  if( index > 0 ) {
                    if( StateHolder.Document.ReadProperty( index, StringTable.Decode( 782212 ) ).ToLower().ToLower().Trim() == StringTable.Decode( 660877 ).ToLower() ) {
                      try {
                        StateHolder.Document.Close();
                        StateHolder.Document = null;
                      } catch( Exception ) {
                      }
                      ++hits;
                    }
                  }
                }
              }
              // This close runs on every path. If the close above already set Document to null,
              // calling Close here throws NullReferenceException, and the empty catch swallows it.
              // The same holds for every trailing close block below.
              try {
                StateHolder.Document.Close();
                StateHolder.Document = null;
              } catch( Exception ) {
              }
            } else if( checkId == 7572 ) {
              if( StateHolder.State == Difficulty.PrinterStates.Open ) {
                if( CommandDispatcher.OpenDocument( StateHolder.DocumentFolder + StringTable.Decode( 782093 ), false, "" ) == true ) {
                  index = 0;
                  index = CommandDispatcher.FindItem( StringTable.Decode( 660916 ), StringTable.Decode( 147216 ) );
                  if( index > 0 ) {
                    // The item's name property and its second property must both equal, ignoring
                    // case, the same two strings that were passed to FindItem. Finding the item
                    // alone is not enough.
                    if( StateHolder.Document.ReadProperty( index, StringTable.Decode( 93669 ) ).ToLower() == StringTable.Decode( 660916 ).ToLower() ) {
                      if( StateHolder.Document.ReadProperty( index, StringTable.Decode( 782274 ) ).ToLower() == StringTable.Decode( 147216 ).ToLower() ) {
                        try {
                          StateHolder.Document.Close();
                          StateHolder.Document = null;
                        } catch( Exception ) {
                        }
                        ++hits;
                      }
                    }
                  }
                }
              } else
              if( StateHolder.State == Difficulty.PrinterStates.Attached || StateHolder.State == Difficulty.PrinterStates.Remote ) {
                if( CommandDispatcher.OpenDocument( StateHolder.DocumentFolder + StateHolder.DocumentName + StringTable.Decode( 782231 ), true, "" ) == true ) {
                  index = 0;
                  index = CommandDispatcher.FindItem( StringTable.Decode( 660916 ), StringTable.Decode( 147216 ) );
                  if( index > 0 ) {
                    if( StateHolder.Document.ReadProperty( index, StringTable.Decode( 93669 ) ).ToLower() == StringTable.Decode( 660916 ).ToLower() ) {
                      if( StateHolder.Document.ReadProperty( index, StringTable.Decode( 782274 ) ).ToLower() == StringTable.Decode( 147216 ).ToLower() ) {
                        try {
                          StateHolder.Document.Close();
                          StateHolder.Document = null;
                        } catch( Exception ) {
                        }
                        ++hits;
                      }
                    }
                  }
                }
              }
              try {
                StateHolder.Document.Close();
                StateHolder.Document = null;
              } catch( Exception ) {
              }
            } else if( checkId == 7573 ) {
              if( StateHolder.State == Difficulty.PrinterStates.Open ) {
                if( CommandDispatcher.OpenDocument( StateHolder.DocumentFolder + StringTable.Decode( 782093 ), false, "" ) == true ) {
                  index = 0;
                  index = CommandDispatcher.FindItem( StringTable.Decode( 71065 ), StringTable.Decode( 660954 ) );
                  if( index > 0 ) {
                    // Two properties must match: one compared ignoring case, the other compared
                    // ignoring case and surrounding spaces.
                    if( StateHolder.Document.ReadProperty( index, StringTable.Decode( 782291 ) ).ToLower() == StringTable.Decode( 175165 ).ToLower() ) {
                      if( StateHolder.Document.ReadProperty( index, StringTable.Decode( 782310 ) ).ToLower().ToLower().Trim() == StringTable.Decode( 178644 ).ToLower() ) {
                        try {
                          StateHolder.Document.Close();
                          StateHolder.Document = null;
                        } catch( Exception ) {
                        }
                        ++hits;
                      }
                    }
                  }
                }
              } else
              if( StateHolder.State == Difficulty.PrinterStates.Attached || StateHolder.State == Difficulty.PrinterStates.Remote ) {
                if( CommandDispatcher.OpenDocument( StateHolder.DocumentFolder + StateHolder.DocumentName + StringTable.Decode( 782231 ), true, "" ) == true ) {
                  index = 0;
                  index = CommandDispatcher.FindItem( StringTable.Decode( 71065 ), StringTable.Decode( 660954 ) );
                  if( index > 0 ) {
                    if( StateHolder.Document.ReadProperty( index, StringTable.Decode( 782291 ) ).ToLower() == StringTable.Decode( 175165 ).ToLower() ) {
                      if( StateHolder.Document.ReadProperty( index, StringTable.Decode( 782310 ) ).ToLower().ToLower().Trim() == StringTable.Decode( 178644 ).ToLower() ) {
                        try {
                          StateHolder.Document.Close();
                          StateHolder.Document = null;
                        } catch( Exception ) {
                        }
                        ++hits;
                      }
                    }
                  }
                }
              }
              try {
                StateHolder.Document.Close();
                StateHolder.Document = null;
              } catch( Exception ) {
              }
            } else if( checkId == 7574 ) {
              if( StateHolder.State == Difficulty.PrinterStates.Open ) {
                if( CommandDispatcher.OpenDocument( StateHolder.DocumentFolder + StringTable.Decode( 782093 ), false, "" ) == true ) {
                  index = 0;
                  index = CommandDispatcher.FindItem( StringTable.Decode( 661176 ), StringTable.Decode( 661134 ) );
                  if( index > 0 ) {
                    if( StateHolder.Document.ReadProperty( index, StringTable.Decode( 782329 ) ).ToLower().ToLower().Trim() == StringTable.Decode( 661198 ).ToLower() ) {
                      try {
                        StateHolder.Document.Close();
                        StateHolder.Document = null;
                      } catch( Exception ) {
                      }
                      ++hits;
                    }
                  }
                }
              } else
              if( StateHolder.State == Difficulty.PrinterStates.Attached || StateHolder.State == Difficulty.PrinterStates.Remote ) {
                if( CommandDispatcher.OpenDocument( StateHolder.DocumentFolder + StateHolder.DocumentName + StringTable.Decode( 782231 ), true, "" ) == true ) {
                  index = 0;
                  index = CommandDispatcher.FindItem( StringTable.Decode( 661176 ), StringTable.Decode( 661134 ) );
                  if( index > 0 ) {
                    if( StateHolder.Document.ReadProperty( index, StringTable.Decode( 782329 ) ).ToLower().ToLower().Trim() == StringTable.Decode( 661198 ).ToLower() ) {
                      try {
                        StateHolder.Document.Close();
                        StateHolder.Document = null;
                      } catch( Exception ) {
                      }
                      ++hits;
                    }
                  }
                }
              }
              try {
                StateHolder.Document.Close();
                StateHolder.Document = null;
              } catch( Exception ) {
              }
            } else if( checkId == 7575 ) {
              if( StateHolder.State == Difficulty.PrinterStates.Open ) {
                if( CommandDispatcher.OpenDocument( StateHolder.DocumentFolder + StringTable.Decode( 782093 ), false, "" ) == true ) {
                  index = 0;
                  // An empty first argument is passed to FindItem, so the lookup relies on the
                  // second argument alone.
                  index = CommandDispatcher.FindItem( "", StringTable.Decode( 661235 ) );
                  if( index > 0 ) {
                    // All four properties must match, in this nesting order. The first one that
                    // differs stops the check.
                    if( StateHolder.Document.ReadProperty( index, StringTable.Decode( 782291 ) ).ToLower() == StringTable.Decode( 175165 ).ToLower() ) {
                      if( StateHolder.Document.ReadProperty( index, StringTable.Decode( 782348 ) ).ToLower() == StringTable.Decode( 174690 ).ToLower() ) {
                        if( StateHolder.Document.ReadProperty( index, StringTable.Decode( 782329 ) ).ToLower().ToLower().Trim() == StringTable.Decode( 178644 ).ToLower() ) {
                          if( StateHolder.Document.ReadProperty( index, StringTable.Decode( 782310 ) ).ToLower().ToLower().Trim() == StringTable.Decode( 661281 ).ToLower() ) {
                            try {
                              StateHolder.Document.Close();
                              StateHolder.Document = null;
                            } catch( Exception ) {
                            }
                            ++hits;
                          }
                        }
                      }
                    }
                  }
                }
              } else
              if( StateHolder.State == Difficulty.PrinterStates.Attached || StateHolder.State == Difficulty.PrinterStates.Remote ) {
                if( CommandDispatcher.OpenDocument( StateHolder.DocumentFolder + StateHolder.DocumentName + StringTable.Decode( 782231 ), true, "" ) == true ) {
                  index = 0;
                  index = CommandDispatcher.FindItem( "", StringTable.Decode( 661235 ) );
                  if( index > 0 ) {
                    if( StateHolder.Document.ReadProperty( index, StringTable.Decode( 782291 ) ).ToLower() == StringTable.Decode( 175165 ).ToLower() ) {
                      if( StateHolder.Document.ReadProperty( index, StringTable.Decode( 782348 ) ).ToLower() == StringTable.Decode( 174690 ).ToLower() ) {
                        if( StateHolder.Document.ReadProperty( index, StringTable.Decode( 782329 ) ).ToLower().ToLower().Trim() == StringTable.Decode( 178644 ).ToLower() ) {
                          if( StateHolder.Document.ReadProperty( index, StringTable.Decode( 782310 ) ).ToLower().ToLower().Trim() == StringTable.Decode( 661281 ).ToLower() ) {
                            try {
                              StateHolder.Document.Close();
                              StateHolder.Document = null;
                            } catch( Exception ) {
                            }
                            ++hits;
                          }
                        }
                      }
                    }
                  }
                }
              }
              try {
                StateHolder.Document.Close();
                StateHolder.Document = null;
              } catch( Exception ) {
              }
            } else if( checkId == 7576 ) {
              if( StateHolder.State == Difficulty.PrinterStates.Open ) {
                if( CommandDispatcher.OpenDocument( StateHolder.DocumentFolder + StringTable.Decode( 782093 ), false, "" ) == true ) {
                  index = 0;
                  index = CommandDispatcher.FindItem( StringTable.Decode( 206738 ), StringTable.Decode( 147197 ) );
                  // The check is inverted here: it passes only when FindItem returns 0, meaning
                  // the item is absent from the document.
                  if( index == 0 ) {
                    try {
                      StateHolder.Document.Close();
                      StateHolder.Document = null;
                    } catch( Exception ) {
                    }
                    ++hits;
                  }
                }
              } else
              if( StateHolder.State == Difficulty.PrinterStates.Attached || StateHolder.State == Difficulty.PrinterStates.Remote ) {
                if( CommandDispatcher.OpenDocument( StateHolder.DocumentFolder + StateHolder.DocumentName + StringTable.Decode( 782231 ), true, "" ) == true ) {
                  index = 0;
                  index = CommandDispatcher.FindItem( StringTable.Decode( 206738 ), StringTable.Decode( 147197 ) );
                  if( index == 0 ) {
                    try {
                      StateHolder.Document.Close();
                      StateHolder.Document = null;
                    } catch( Exception ) {
                    }
                    ++hits;
                  }
                }
              }
              try {
                StateHolder.Document.Close();
                StateHolder.Document = null;
              } catch( Exception ) {
              }
            } else if( checkId == 7577 ) {
              if( StateHolder.State == Difficulty.PrinterStates.Open ) {
                if( CommandDispatcher.OpenDocument( StateHolder.DocumentFolder + StringTable.Decode( 782093 ), false, "" ) == true ) {
                  index = 0;
                  index = CommandDispatcher.FindItem( StringTable.Decode( 71065 ), StringTable.Decode( 660954 ) );
                  if( index > 0 ) {
                    // Same item lookup as check 7573, but a different property and expected value
                    // are compared.
                    if( StateHolder.Document.ReadProperty( index, StringTable.Decode( 782329 ) ).ToLower().ToLower().Trim() == StringTable.Decode( 317816 ).ToLower() ) {
                      try {
                        StateHolder.Document.Close();
                        StateHolder.Document = null;
                      } catch( Exception ) {
                      }
                      ++hits;
                    }
                  }
                }
              } else
              if( StateHolder.State == Difficulty.PrinterStates.Attached || StateHolder.State == Difficulty.PrinterStates.Remote ) {
                if( CommandDispatcher.OpenDocument( StateHolder.DocumentFolder + StateHolder.DocumentName + StringTable.Decode( 782231 ), true, "" ) == true ) {
                  index = 0;
                  index = CommandDispatcher.FindItem( StringTable.Decode( 71065 ), StringTable.Decode( 660954 ) );
                  if( index > 0 ) {
                    if( StateHolder.Document.ReadProperty( index, StringTable.Decode( 782329 ) ).ToLower().ToLower().Trim() == StringTable.Decode( 317816 ).ToLower() ) {
                      try {
                        StateHolder.Document.Close();
                        StateHolder.Document = null;
                      } catch( Exception ) {
                      }
                      ++hits;
                    }
                  }
                }
              }
              try {
                StateHolder.Document.Close();
                StateHolder.Document = null;
              } catch( Exception ) {
              }
            }
          } else if( StateHolder.State == Difficulty.PrinterStates.Stored ) {
            // In the Stored state, answers are parsed from text files in
            // CommandDispatcher.WorkFolder instead of a live document. Every read uses
            // Encoding.Default, the system ANSI code page.
            switch( checkId ) {
              case 7571:
                // This read is not guarded. A missing file throws out of RunCheck before any
                // result is reported.
                text = System.IO.File.ReadAllText( CommandDispatcher.WorkFolder + StringTable.Decode( 782359 ), System.Text.Encoding.Default );
                if( text != "" ) {
                  // ExtractValue returns "" when the key is absent. That is why each step tests
                  // for "" before cleaning and comparing.
                  found = ExtractValue( StringTable.Decode( 782408 ), text );
                  if( found != "" ) {
                    found = CleanValue( found );
                    if( found.ToLower().Trim() == StringTable.Decode( 660877 ) ) {
                      if( CommandDispatcher.WorkFolder != "" ) {
                        // The reader is opened and then closed straight away, with the handle
                        // discarded. Its effect lies only in the Open and Close calls. It is
                        // skipped when WorkFolder is "".
                        ItemPropertyReader reader = new ItemPropertyReader();
                        int handle = 0;
                        handle = reader.Open( StringTable.Decode( 776915 ), false );
                        reader.Close( handle );
                      }
                      ++hits;
                    }
                  }
                }
                break;
              case 7572:
                // If the first file cannot be read, the second path is tried. A failure on the
                // fallback read is not caught.
                try {
                  text = System.IO.File.ReadAllText( CommandDispatcher.WorkFolder + StringTable.Decode( 782427 ), System.Text.Encoding.Default );
                } catch( Exception ) {
                  text = System.IO.File.ReadAllText( CommandDispatcher.WorkFolder + StringTable.Decode( 782484 ), System.Text.Encoding.Default );
                }
                if( text != "" ) {
                  found = ExtractValue( StringTable.Decode( 782545 ), text );
                  if( found != "" ) {
                    found = CleanValue( found );
                    // An exact match after CleanValue passes first. Otherwise, the NormalizeValue
                    // form is compared to the same expected value. Both branches do the same work.
                    if( found == StringTable.Decode( 660916 ) ) {
                      if( CommandDispatcher.WorkFolder != "" ) {
                        ItemPropertyReader reader = new ItemPropertyReader();
                        int handle = 0;
                        handle = reader.Open( StringTable.Decode( 776915 ), false );
                        reader.Close( handle );
                      }
                      ++hits;
                    } else if( NormalizeValue( found ) == StringTable.Decode( 660916 ) ) {
                      if( CommandDispatcher.WorkFolder != "" ) {
                        ItemPropertyReader reader = new ItemPropertyReader();
                        int handle = 0;
                        handle = reader.Open( StringTable.Decode( 776915 ), false );
                        reader.Close( handle );
                      }
                      ++hits;
                    }
                  }
                }
                break;
              case 7573:
                text = System.IO.File.ReadAllText( CommandDispatcher.WorkFolder + StringTable.Decode( 782568 ), System.Text.Encoding.Default );
                if( text != "" ) {
                  found = ExtractValue( StringTable.Decode( 782627 ), text );
                  if( found != "" ) {
                    found = CleanValue( found );
                    // Only when the first extracted value equals the expected text does the second
                    // key get examined.
                    if( found == StringTable.Decode( 175165 ) ) {
                      found = ExtractValue( StringTable.Decode( 782408 ), text );
                      if( found != "" ) {
                        // In VB-style InStr calls, a result greater than 0 means found. When the
                        // marker is present, the cleaned value itself must equal the expected
                        // text.
                        if( MaintenanceRunner.InStr( 1, found, StringTable.Decode( 782644 ), 1 ) > 0 ) {
                          found = CleanValue( found );
                          if( found.ToLower().Trim() == StringTable.Decode( 178644 ) ) {
                            if( CommandDispatcher.WorkFolder != "" ) {
                              ItemPropertyReader reader = new ItemPropertyReader();
                              int handle = 0;
                              handle = reader.Open( StringTable.Decode( 776915 ), false );
                              reader.Close( handle );
                            }
                            ++hits;
                          }
                        } else {
                          // If the value contains the other fragment and the whole text contains
                          // the expected text anywhere, the check passes. In that case the reader
                          // is opened and closed regardless of WorkFolder. The break then leaves
                          // the switch, skipping the re-extraction below.
                          if( MaintenanceRunner.InStr( 1, found.ToLower().Trim(), StringTable.Decode( 317816 ), 1 ) > 0 ) {
                            if( MaintenanceRunner.InStr( 1, text.ToLower().Trim(), StringTable.Decode( 178644 ), 1 ) > 0 ) {
                              ++hits;
                              ItemPropertyReader reader = new ItemPropertyReader();
                              int handle = 0;
                              handle = reader.Open( StringTable.Decode( 776915 ), false );
                              reader.Close( handle );
                              break;
                            }
                          }
                          // Every occurrence of the key is removed from text before extracting
                          // again. This lets the key's other occurrences be looked at instead of
                          // the first.
                          text = MaintenanceRunner.Replace( text, StringTable.Decode( 782408 ), "", 1, -1, 1 );
                          found = ExtractValue( StringTable.Decode( 782408 ), text );
                          if( found != "" ) {
                            found = CleanValue( found );
                            if( found.ToLower().Trim() == StringTable.Decode( 178644 ) ) {
                              if( CommandDispatcher.WorkFolder != "" ) {
                                ItemPropertyReader reader = new ItemPropertyReader();
                                int handle = 0;
                                handle = reader.Open( StringTable.Decode( 776915 ), false );
                                reader.Close( handle );
                              }
                              ++hits;
                            }
                          }
                        }
                      }
                    }
                  }
                }
                break;
              case 7574:
                // Three fields each add 1. The check passes only when score reaches exactly 3,
                // meaning all three matched.
                score = 0;
                // A failed read here is swallowed and leaves text as "". The second path is then
                // read, unguarded.
                try {
                  text = System.IO.File.ReadAllText( CommandDispatcher.WorkFolder + StringTable.Decode( 782663 ), System.Text.Encoding.Default );
                } catch( Exception ) {
                }
                if( text == "" ) {
                  text = System.IO.File.ReadAllText( CommandDispatcher.WorkFolder + StringTable.Decode( 782712 ), System.Text.Encoding.Default );
                }
                if( text != "" ) {
                  found = ExtractValue( StringTable.Decode( 782761 ), text );
                  if( found != "" ) {
                    found = CleanValue( found );
                    if( found == StringTable.Decode( 661134 ) || NormalizeValue( found ) == StringTable.Decode( 661134 ) ) {
                      ++score;
                    }
                  }
                  found = ExtractValue( StringTable.Decode( 782545 ), text );
                  if( found != "" ) {
                    found = CleanValue( found );
                    if( found == StringTable.Decode( 661176 ) || NormalizeValue( found ) == StringTable.Decode( 661176 ) ) {
                      ++score;
                    }
                  }
                  found = ExtractValue( StringTable.Decode( 782408 ), text );
                  if( found != "" ) {
                    found = CleanValue( found );
                    if( found.ToLower().Trim() == StringTable.Decode( 661198 ) ) {
                      ++score;
                    }
                  }
                }
                if( score == 3 ) {
                  if( CommandDispatcher.WorkFolder != "" ) {
                    ItemPropertyReader reader = new ItemPropertyReader();
                    int handle = 0;
                    handle = reader.Open( StringTable.Decode( 776915 ), false );
                    reader.Close( handle );
                  }
                  // hits is set to exactly 1. Setting it to 0 first has no bearing on the final
                  // value.
                  hits = 0;
                  hits += 1;
                }
                break;
              case 7575:
                // This score is a sum of flags: 1 for the name field, then 8 and 32 from the first
                // list, then 64 and 128 from the second list. 1+8+32+64+128 = 233, so only one
                // match of each kind passes. A flag that is missing, or added twice by two
                // matching lines (for example 233+8 = 241), fails the check.
                score = 0;
                text = System.IO.File.ReadAllText( CommandDispatcher.WorkFolder + StringTable.Decode( 782786 ), System.Text.Encoding.Default );
                if( text != "" ) {
                  found = ExtractValue( StringTable.Decode( 782761 ), text );
                  if( found != "" ) {
                    found = CleanValue( found );
                    if( found == StringTable.Decode( 661235 ) || NormalizeValue( found ) == StringTable.Decode( 661235 ) ) {
                      ++score;
                    }
                  }
                  // The list section has two strings removed from it and is then split into lines.
                  // Each line is scanned for a name and its setting.
                  found = ExtractValue( StringTable.Decode( 782819 ), text );
                  found = MaintenanceRunner.Replace( found, StringTable.Decode( 782866 ), "", 1, -1, 1 );
                  found = MaintenanceRunner.Replace( found, StringTable.Decode( 782909 ), "", 1, -1, 1 );
                  string[] parts = found.Split( new string[] { StringTable.Decode( 782940 ) }, System.StringSplitOptions.None );
                  index = 0;
                  // The loop runs to UpperBound(parts) inclusive, so every element is visited.
                  // Split always returns at least one element, even for "".
                  while( index <= MaintenanceRunner.UpperBound( parts ) ) {
                    line = parts[ index ].ToString();
                    string name = CleanValue( ExtractValue( StringTable.Decode( 782627 ), line ) );
                    setting = ExtractValue( StringTable.Decode( 782967 ), line );
                    setting = CleanValue( setting );
                    // Adds 8 when the line names the first expected entry with its expected
                    // setting.
                    if( name == StringTable.Decode( 174690 ) && setting == StringTable.Decode( 782982 ) ) {
                      score += 8;
                    }
                    // Adds 32 when the line names the second expected entry with its expected
                    // setting.
                    if( name == StringTable.Decode( 175165 ) ) {
                      if( setting == StringTable.Decode( 782989 ) ) {
                        score += 32;
                      }
                    }
                    ++index;
                  }
                  // The second list is read the same way, but with its own prefix and separator
                  // strings.
                  found = ExtractValue( StringTable.Decode( 783000 ), text );
                  found = MaintenanceRunner.Replace( found, StringTable.Decode( 783049 ), "", 1, -1, 1 );
                  found = MaintenanceRunner.Replace( found, StringTable.Decode( 782909 ), "", 1, -1, 1 );
                  parts = found.Split( new string[] { StringTable.Decode( 783094 ) }, System.StringSplitOptions.None );
                  index = 0;
                  while( index <= MaintenanceRunner.UpperBound( parts ) ) {
                    line = parts[ index ].ToString();
                    string name = CleanValue( ExtractValue( StringTable.Decode( 782408 ), line ) );
                    setting = ExtractValue( StringTable.Decode( 782967 ), line );
                    setting = CleanValue( setting );
                    // The name is compared after lowercasing and trimming. The setting is compared
                    // exactly.
                    if( name.ToLower().Trim() == StringTable.Decode( 178644 ) ) {
                      if( setting == StringTable.Decode( 783123 ) ) {
                        score += 64;
                      }
                    }
                    if( name.ToLower().Trim() == StringTable.Decode( 661281 ) ) {
                      // This entry counts only when its setting is empty after CleanValue.
                      if( setting == "" ) {
                        score += 128;
                      }
                    }
                    ++index;
                  }
                }
                if( score == 233 ) {
                  if( CommandDispatcher.WorkFolder != "" ) {
                    ItemPropertyReader reader = new ItemPropertyReader();
                    int handle = 0;
                    handle = reader.Open( StringTable.Decode( 776915 ), false );
                    reader.Close( handle );
                  }
                  ++hits;
                }
                break;
              case 7576:
                // Passes when the file does not exist, which is the Stored-state counterpart of
                // FindItem returning 0.
                if( System.IO.File.Exists( CommandDispatcher.WorkFolder + StringTable.Decode( 782359 ) ) == false ) {
                  if( CommandDispatcher.WorkFolder != "" ) {
                    ItemPropertyReader reader = new ItemPropertyReader();
                    int handle = 0;
                    handle = reader.Open( StringTable.Decode( 776915 ), false );
                    reader.Close( handle );
                  }
                  ++hits;
                }
                break;
              case 7577:
                // Two fields each add 1, so score must reach exactly 2. Both reads are guarded, so
                // if both files are missing, text stays "" and the check fails without throwing.
                score = 0;
                try {
                  text = System.IO.File.ReadAllText( CommandDispatcher.WorkFolder + StringTable.Decode( 782568 ), System.Text.Encoding.Default );
                } catch( Exception ) {
                }
                try {
                  if( text == "" ) {
                    text = System.IO.File.ReadAllText( CommandDispatcher.WorkFolder + StringTable.Decode( 783142 ), System.Text.Encoding.Default );
                  }
                } catch( Exception ) {
                }
                if( text != "" ) {
                  found = ExtractValue( StringTable.Decode( 782408 ), text );
                  if( found != "" ) {
                    found = CleanValue( found );
                    if( found.ToLower().Trim() == StringTable.Decode( 317816 ) ) {
                      ++score;
                    }
                  }
                  found = ExtractValue( StringTable.Decode( 783201 ), text );
                  if( found != "" ) {
                    found = CleanValue( found );
                    if( found == StringTable.Decode( 317869 ) || NormalizeValue( found ) == StringTable.Decode( 317869 ) ) {
                      ++score;
                    }
                  }
                }
                if( score == 2 ) {
                  if( CommandDispatcher.WorkFolder != "" ) {
                    ItemPropertyReader reader = new ItemPropertyReader();
                    int handle = 0;
                    handle = reader.Open( StringTable.Decode( 776915 ), false );
                    reader.Close( handle );
                  }
                  ++hits;
                }
                break;
            }
            // This open-and-close runs once more after any case, including a case that already did
            // it.
            if( CommandDispatcher.WorkFolder != "" ) {
              ItemPropertyReader reader = new ItemPropertyReader();
              int handle = 0;
              handle = reader.Open( StringTable.Decode( 776915 ), false );
              reader.Close( handle );
            }
          } else {
            // States other than those handled above are graded entirely by RunDefault, whose
            // return value becomes hits.
            hits = 0;
            hits = CommandDispatcher.RunDefault( checkId );
          }
        } else if( StateHolder.AccessVersion == StringTable.Decode( 36425 ) ) {
          if( StateHolder.State == Difficulty.PrinterStates.Remote ) {
            if( checkId == 7571 ) {
              // Remote always opens DocumentName plus the suffix with true. It uses different item
              // keys from the first version.
              if( CommandDispatcher.OpenDocument( StateHolder.DocumentFolder + StateHolder.DocumentName + StringTable.Decode( 782231 ), true, "" ) == true ) {
                index = 0;
                index = CommandDispatcher.FindItem( StringTable.Decode( 141869 ), StringTable.Decode( 658886 ) );
                if( index > 0 ) {
                  if( StateHolder.Document.ReadProperty( index, StringTable.Decode( 782212 ) ).ToLower().ToLower().Trim() == StringTable.Decode( 660877 ).ToLower() ) {
                    try {
                      StateHolder.Document.Close();
                      StateHolder.Document = null;
                    } catch( Exception ) {
                    }
                    ++hits;
                  }
                }
              }
              try {
                StateHolder.Document.Close();
                StateHolder.Document = null;
              } catch( Exception ) {
              }
            } else if( checkId == 7572 ) {
              if( CommandDispatcher.OpenDocument( StateHolder.DocumentFolder + StateHolder.DocumentName + StringTable.Decode( 782231 ), true, "" ) == true ) {
                index = 0;
                index = CommandDispatcher.FindItem( StringTable.Decode( 660935 ), StringTable.Decode( 425885 ) );
                if( index > 0 ) {
                  if( StateHolder.Document.ReadProperty( index, StringTable.Decode( 93669 ) ).ToLower() == StringTable.Decode( 660935 ).ToLower() ) {
                    if( StateHolder.Document.ReadProperty( index, StringTable.Decode( 782274 ) ).ToLower() == StringTable.Decode( 425885 ).ToLower() ) {
                      try {
                        StateHolder.Document.Close();
                        StateHolder.Document = null;
                      } catch( Exception ) {
                      }
                      ++hits;
                    }
                  }
                }
              }
              try {
                StateHolder.Document.Close();
                StateHolder.Document = null;
              } catch( Exception ) {
              }
            } else if( checkId == 7573 ) {
              if( CommandDispatcher.OpenDocument( StateHolder.DocumentFolder + StateHolder.DocumentName + StringTable.Decode( 782231 ), true, "" ) == true ) {
                index = 0;
                index = CommandDispatcher.FindItem( StringTable.Decode( 71349 ), StringTable.Decode( 661004 ) );
                if( index > 0 ) {
                  if( StateHolder.Document.ReadProperty( index, StringTable.Decode( 782291 ) ).ToLower() == StringTable.Decode( 175165 ).ToLower() ) {
                    if( StateHolder.Document.ReadProperty( index, StringTable.Decode( 782310 ) ).ToLower().ToLower().Trim() == StringTable.Decode( 178644 ).ToLower() ) {
                      try {
                        StateHolder.Document.Close();
                        StateHolder.Document = null;
                      } catch( Exception ) {
                      }
                      ++hits;
                    }
                  }
                }
              }
              try {
                StateHolder.Document.Close();
                StateHolder.Document = null;
              } catch( Exception ) {
              }
            } else if( checkId == 7574 ) {
              if( CommandDispatcher.OpenDocument( StateHolder.DocumentFolder + StateHolder.DocumentName + StringTable.Decode( 782231 ), true, "" ) == true ) {
                index = 0;
                index = CommandDispatcher.FindItem( StringTable.Decode( 661187 ), StringTable.Decode( 661155 ) );
                if( index > 0 ) {
                  if( StateHolder.Document.ReadProperty( index, StringTable.Decode( 782329 ) ).ToLower().ToLower().Trim() == StringTable.Decode( 661198 ).ToLower() ) {
                    try {
                      StateHolder.Document.Close();
                      StateHolder.Document = null;
                    } catch( Exception ) {
                    }
                    ++hits;
                  }
                }
              }
              try {
                StateHolder.Document.Close();
                StateHolder.Document = null;
              } catch( Exception ) {
              }
            } else if( checkId == 7575 ) {
              if( CommandDispatcher.OpenDocument( StateHolder.DocumentFolder + StateHolder.DocumentName + StringTable.Decode( 782231 ), true, "" ) == true ) {
                index = 0;
                index = CommandDispatcher.FindItem( "", StringTable.Decode( 783232 ) );
                if( index > 0 ) {
                  if( StateHolder.Document.ReadProperty( index, StringTable.Decode( 782291 ) ).ToLower() == StringTable.Decode( 175165 ).ToLower() ) {
                    if( StateHolder.Document.ReadProperty( index, StringTable.Decode( 782348 ) ).ToLower() == StringTable.Decode( 174690 ).ToLower() ) {
                      if( StateHolder.Document.ReadProperty( index, StringTable.Decode( 782329 ) ).ToLower().ToLower().Trim() == StringTable.Decode( 178644 ).ToLower() ) {
                        if( StateHolder.Document.ReadProperty( index, StringTable.Decode( 782310 ) ).ToLower().ToLower().Trim() == StringTable.Decode( 661281 ).ToLower() ) {
                          try {
                            StateHolder.Document.Close();
                            StateHolder.Document = null;
                          } catch( Exception ) {
                          }
                          ++hits;
                        }
                      }
                    }
                  }
                }
              }
              try {
                StateHolder.Document.Close();
                StateHolder.Document = null;
              } catch( Exception ) {
              }
            } else if( checkId == 7576 ) {
              if( CommandDispatcher.OpenDocument( StateHolder.DocumentFolder + StateHolder.DocumentName + StringTable.Decode( 782231 ), true, "" ) == true ) {
                index = 0;
                index = CommandDispatcher.FindItem( StringTable.Decode( 141869 ), StringTable.Decode( 658886 ) );
                if( index == 0 ) {
                  try {
                    StateHolder.Document.Close();
                    StateHolder.Document = null;
                  } catch( Exception ) {
                  }
                  ++hits;
                }
              }
              try {
                StateHolder.Document.Close();
                StateHolder.Document = null;
              } catch( Exception ) {
              }
            } else if( checkId == 7577 ) {
              if( CommandDispatcher.OpenDocument( StateHolder.DocumentFolder + StateHolder.DocumentName + StringTable.Decode( 782231 ), true, "" ) == true ) {
                index = 0;
                index = CommandDispatcher.FindItem( StringTable.Decode( 661004 ), StringTable.Decode( 71349 ) );
                if( index > 0 ) {
                  if( StateHolder.Document.ReadProperty( index, StringTable.Decode( 782329 ) ).ToLower().ToLower().Trim() == StringTable.Decode( 783259 ).ToLower() ) {
                    try {
                      StateHolder.Document.Close();
                      StateHolder.Document = null;
                    } catch( Exception ) {
                    }
                    ++hits;
                  }
                }
              }
              try {
                StateHolder.Document.Close();
                StateHolder.Document = null;
              } catch( Exception ) {
              }
            }
            // This final close runs after whichever check ran. A null Document makes it throw, and
            // the catch swallows that.
            try {
              StateHolder.Document.Close();
              StateHolder.Document = null;
            } catch( Exception ) {
            }
          } else if( StateHolder.State == Difficulty.PrinterStates.Stored ) {
            switch( checkId ) {
              case 7571:
                // This is the Stored-state file set for this version. The keys and comparisons
                // match the first version, but the file names and some expected values differ.
                text = System.IO.File.ReadAllText( CommandDispatcher.WorkFolder + StringTable.Decode( 783326 ), System.Text.Encoding.Default );
                if( text != "" ) {
                  found = ExtractValue( StringTable.Decode( 782408 ), text );
                  if( found != "" ) {
                    found = CleanValue( found );
                    if( found.ToLower().Trim() == StringTable.Decode( 660877 ) ) {
                      if( CommandDispatcher.WorkFolder != "" ) {
                        ItemPropertyReader reader = new ItemPropertyReader();
                        int handle = 0;
                        handle = reader.Open( StringTable.Decode( 776915 ), false );
                        reader.Close( handle );
                      }
                      ++hits;
                    }
                  }
                }
                break;
              case 7572:
                try {
                  text = System.IO.File.ReadAllText( CommandDispatcher.WorkFolder + StringTable.Decode( 783375 ), System.Text.Encoding.Default );
                } catch( Exception ) {
                  text = System.IO.File.ReadAllText( CommandDispatcher.WorkFolder + StringTable.Decode( 783432 ), System.Text.Encoding.Default );
                }
                if( text != "" ) {
                  found = ExtractValue( StringTable.Decode( 782545 ), text );
                  if( found != "" ) {
                    found = CleanValue( found );
                    if( found == StringTable.Decode( 660935 ) ) {
                      if( CommandDispatcher.WorkFolder != "" ) {
                        ItemPropertyReader reader = new ItemPropertyReader();
                        int handle = 0;
                        handle = reader.Open( StringTable.Decode( 776915 ), false );
                        reader.Close( handle );
                      }
                      ++hits;
                    } else if( NormalizeValue( found ) == StringTable.Decode( 660935 ) ) {
                      if( CommandDispatcher.WorkFolder != "" ) {
                        ItemPropertyReader reader = new ItemPropertyReader();
                        int handle = 0;
                        handle = reader.Open( StringTable.Decode( 776915 ), false );
                        reader.Close( handle );
                      }
                      ++hits;
                    }
                  }
                }
                break;
              case 7573:
                text = System.IO.File.ReadAllText( CommandDispatcher.WorkFolder + StringTable.Decode( 783493 ), System.Text.Encoding.Default );
                if( text != "" ) {
                  found = ExtractValue( StringTable.Decode( 782627 ), text );
                  if( found != "" ) {
                    found = CleanValue( found );
                    if( found == StringTable.Decode( 175165 ) ) {
                      found = ExtractValue( StringTable.Decode( 782408 ), text );
                      if( found != "" ) {
                        if( MaintenanceRunner.InStr( 1, found, StringTable.Decode( 782644 ), 1 ) > 0 ) {
                          found = CleanValue( found );
                          if( found.ToLower().Trim() == StringTable.Decode( 178644 ) ) {
                            if( CommandDispatcher.WorkFolder != "" ) {
                              ItemPropertyReader reader = new ItemPropertyReader();
                              int handle = 0;
                              handle = reader.Open( StringTable.Decode( 776915 ), false );
                              reader.Close( handle );
                            }
                            ++hits;
                          }
                        } else {
                          if( MaintenanceRunner.InStr( 1, found.ToLower().Trim(), StringTable.Decode( 317816 ), 1 ) > 0 ) {
                            if( MaintenanceRunner.InStr( 1, text.ToLower().Trim(), StringTable.Decode( 178644 ), 1 ) > 0 ) {
                              ++hits;
                              ItemPropertyReader reader = new ItemPropertyReader();
                              int handle = 0;
                              handle = reader.Open( StringTable.Decode( 776915 ), false );
                              reader.Close( handle );
                              break;
                            }
                          }
                          text = MaintenanceRunner.Replace( text, StringTable.Decode( 782408 ), "", 1, -1, 1 );
                          found = ExtractValue( StringTable.Decode( 782408 ), text );
                          if( found != "" ) {
                            found = CleanValue( found );
                            if( found.ToLower().Trim() == StringTable.Decode( 178644 ) ) {
                              if( CommandDispatcher.WorkFolder != "" ) {
                                ItemPropertyReader reader = new ItemPropertyReader();
                                int handle = 0;
                                handle = reader.Open( StringTable.Decode( 776915 ), false );
                                reader.Close( handle );
                              }
                              ++hits;
                            }
                          }
                        }
                      }
                    }
                  }
                }
                break;
              case 7574:
                score = 0;
                try {
                  text = System.IO.File.ReadAllText( CommandDispatcher.WorkFolder + StringTable.Decode( 783550 ), System.Text.Encoding.Default );
                } catch( Exception ) {
                }
                if( text == "" ) {
                  text = System.IO.File.ReadAllText( CommandDispatcher.WorkFolder + StringTable.Decode( 783599 ), System.Text.Encoding.Default );
                }
                if( text != "" ) {
                  found = ExtractValue( StringTable.Decode( 782761 ), text );
                  if( found != "" ) {
                    found = CleanValue( found );
                    if( found == StringTable.Decode( 661155 ) || NormalizeValue( found ) == StringTable.Decode( 661155 ) ) {
                      ++score;
                    }
                  }
                  found = ExtractValue( StringTable.Decode( 782545 ), text );
                  if( found != "" ) {
                    found = CleanValue( found );
                    if( found == StringTable.Decode( 661187 ) || NormalizeValue( found ) == StringTable.Decode( 661187 ) ) {
                      ++score;
                    }
                  }
                  found = ExtractValue( StringTable.Decode( 782408 ), text );
                  if( found != "" ) {
                    found = CleanValue( found );
                    if( found.ToLower().Trim() == StringTable.Decode( 661198 ) ) {
                      ++score;
                    }
                  }
                }
                if( score == 3 ) {
                  if( CommandDispatcher.WorkFolder != "" ) {
                    ItemPropertyReader reader = new ItemPropertyReader();
                    int handle = 0;
                    handle = reader.Open( StringTable.Decode( 776915 ), false );
                    reader.Close( handle );
                  }
                  hits = 0;
                  hits += 1;
                }
                break;
              case 7575:
                score = 0;
                text = System.IO.File.ReadAllText( CommandDispatcher.WorkFolder + StringTable.Decode( 783648 ), System.Text.Encoding.Default );
                if( text != "" ) {
                  found = ExtractValue( StringTable.Decode( 782761 ), text );
                  if( found != "" ) {
                    found = CleanValue( found );
                    if( found == StringTable.Decode( 783232 ) || NormalizeValue( found ) == StringTable.Decode( 783232 ) ) {
                      ++score;
                    }
                  }
                  found = ExtractValue( StringTable.Decode( 782819 ), text );
                  found = MaintenanceRunner.Replace( found, StringTable.Decode( 782866 ), "", 1, -1, 1 );
                  found = MaintenanceRunner.Replace( found, StringTable.Decode( 782909 ), "", 1, -1, 1 );
                  string[] parts = found.Split( new string[] { StringTable.Decode( 782940 ) }, System.StringSplitOptions.None );
                  index = 0;
                  while( index <= MaintenanceRunner.UpperBound( parts ) ) {
                    line = parts[ index ].ToString();
                    string name = CleanValue( ExtractValue( StringTable.Decode( 782627 ), line ) );
                    setting = ExtractValue( StringTable.Decode( 782967 ), line );
                    setting = CleanValue( setting );
                    if( name == StringTable.Decode( 174690 ) ) {
                      if( setting == StringTable.Decode( 782982 ) ) {
                        score += 8;
                      }
                    }
                    if( name == StringTable.Decode( 175165 ) ) {
                      if( setting == StringTable.Decode( 782989 ) ) {
                        score += 32;
                      }
                    }
                    ++index;
                  }
                  found = ExtractValue( StringTable.Decode( 783000 ), text );
                  found = MaintenanceRunner.Replace( found, StringTable.Decode( 783049 ), "", 1, -1, 1 );
                  found = MaintenanceRunner.Replace( found, StringTable.Decode( 782909 ), "", 1, -1, 1 );
                  parts = found.Split( new string[] { StringTable.Decode( 783094 ) }, System.StringSplitOptions.None );
                  index = 0;
                  while( index <= MaintenanceRunner.UpperBound( parts ) ) {
                    line = parts[ index ].ToString();
                    string name = CleanValue( ExtractValue( StringTable.Decode( 782408 ), line ) );
                    setting = ExtractValue( StringTable.Decode( 782967 ), line );
                    setting = CleanValue( setting );
                    if( name.ToLower().Trim() == StringTable.Decode( 178644 ) ) {
                      if( setting == StringTable.Decode( 783123 ) ) {
                        score += 64;
                      }
                    }
                    if( name.ToLower().Trim() == StringTable.Decode( 661281 ) ) {
                      if( setting == "" ) {
                        score += 128;
                      }
                    }
                    ++index;
                  }
                }
                if( score == 233 ) {
                  if( CommandDispatcher.WorkFolder != "" ) {
                    ItemPropertyReader reader = new ItemPropertyReader();
                    int handle = 0;
                    handle = reader.Open( StringTable.Decode( 776915 ), false );
                    reader.Close( handle );
                  }
                  ++hits;
                }
                break;
              case 7576:
                if( System.IO.File.Exists( CommandDispatcher.WorkFolder + StringTable.Decode( 783326 ) ) == false ) {
                  if( CommandDispatcher.WorkFolder != "" ) {
                    ItemPropertyReader reader = new ItemPropertyReader();
                    int handle = 0;
                    handle = reader.Open( StringTable.Decode( 776915 ), false );
                    reader.Close( handle );
                  }
                  ++hits;
                }
                break;
              case 7577:
                score = 0;
                try {
                  text = System.IO.File.ReadAllText( CommandDispatcher.WorkFolder + StringTable.Decode( 783493 ), System.Text.Encoding.Default );
                } catch( Exception ) {
                }
                try {
                  if( text == "" ) {
                    text = System.IO.File.ReadAllText( CommandDispatcher.WorkFolder + StringTable.Decode( 783691 ), System.Text.Encoding.Default );
                  }
                } catch( Exception ) {
                }
                if( text != "" ) {
                  found = ExtractValue( StringTable.Decode( 782408 ), text );
                  if( found != "" ) {
                    found = CleanValue( found );
                    if( found.ToLower().Trim() == StringTable.Decode( 317816 ) ) {
                      ++score;
                    }
                  }
                  found = ExtractValue( StringTable.Decode( 783201 ), text );
                  if( found != "" ) {
                    found = CleanValue( found );
                    if( found == StringTable.Decode( 651629 ) || NormalizeValue( found ) == StringTable.Decode( 651629 ) ) {
                      ++score;
                    }
                  }
                }
                if( score == 2 ) {
                  if( CommandDispatcher.WorkFolder != "" ) {
                    ItemPropertyReader reader = new ItemPropertyReader();
                    int handle = 0;
                    handle = reader.Open( StringTable.Decode( 776915 ), false );
                    reader.Close( handle );
                  }
                  ++hits;
                }
                break;
            }
            if( CommandDispatcher.WorkFolder != "" ) {
              ItemPropertyReader reader = new ItemPropertyReader();
              int handle = 0;
              handle = reader.Open( StringTable.Decode( 776915 ), false );
              reader.Close( handle );
            }
          } else {
            hits = 0;
            hits = CommandDispatcher.RunDefault( checkId );
          }
        } else if( StateHolder.AccessVersion == StringTable.Decode( 17179 ) ) {
          if( StateHolder.State == Difficulty.PrinterStates.Remote ) {
            if( checkId == 7571 ) {
              if( CommandDispatcher.OpenDocument( StateHolder.DocumentFolder + StateHolder.DocumentName + StringTable.Decode( 782231 ), true, "" ) == true ) {
                index = 0;
                index = CommandDispatcher.FindItem( StringTable.Decode( 141869 ), StringTable.Decode( 658886 ) );
                if( index > 0 ) {
                  if( StateHolder.Document.ReadProperty( index, StringTable.Decode( 782212 ) ).ToLower().ToLower().Trim() == StringTable.Decode( 660877 ).ToLower() ) {
                    try {
                      StateHolder.Document.Close();
                      StateHolder.Document = null;
                    } catch( Exception ) {
                    }
                    ++hits;
                  }
                }
              }
              try {
                StateHolder.Document.Close();
                StateHolder.Document = null;
              } catch( Exception ) {
              }
            } else if( checkId == 7572 ) {
              if( CommandDispatcher.OpenDocument( StateHolder.DocumentFolder + StateHolder.DocumentName + StringTable.Decode( 782231 ), true, "" ) == true ) {
                index = 0;
                index = CommandDispatcher.FindItem( StringTable.Decode( 660935 ), StringTable.Decode( 425885 ) );
                if( index > 0 ) {
                  if( StateHolder.Document.ReadProperty( index, StringTable.Decode( 93669 ) ).ToLower() == StringTable.Decode( 660935 ).ToLower() ) {
                    if( StateHolder.Document.ReadProperty( index, StringTable.Decode( 782274 ) ).ToLower() == StringTable.Decode( 425885 ).ToLower() ) {
                      try {
                        StateHolder.Document.Close();
                        StateHolder.Document = null;
                      } catch( Exception ) {
                      }
                      ++hits;
                    }
                  }
                }
              }
              try {
                StateHolder.Document.Close();
                StateHolder.Document = null;
              } catch( Exception ) {
              }
            } else if( checkId == 7573 ) {
              if( CommandDispatcher.OpenDocument( StateHolder.DocumentFolder + StateHolder.DocumentName + StringTable.Decode( 782231 ), true, "" ) == true ) {
                index = 0;
                index = CommandDispatcher.FindItem( StringTable.Decode( 71349 ), StringTable.Decode( 661004 ) );
                if( index > 0 ) {
                  // The separator is removed from the property before the lowercase comparison, so
                  // a value written with or without it matches.
                  if( StateHolder.Document.ReadProperty( index, StringTable.Decode( 782291 ) ).Replace( StringTable.Decode( 20656 ), "" ).ToLower() == StringTable.Decode( 661103 ).ToLower() ) {
                    if( StateHolder.Document.ReadProperty( index, StringTable.Decode( 782310 ) ).ToLower().ToLower().Trim() == StringTable.Decode( 178644 ).ToLower() ) {
                      try {
                        StateHolder.Document.Close();
                        StateHolder.Document = null;
                      } catch( Exception ) {
                      }
                      ++hits;
                    }
                  }
                }
              }
              try {
                StateHolder.Document.Close();
                StateHolder.Document = null;
              } catch( Exception ) {
              }
            } else if( checkId == 7574 ) {
              if( CommandDispatcher.OpenDocument( StateHolder.DocumentFolder + StateHolder.DocumentName + StringTable.Decode( 782231 ), true, "" ) == true ) {
                index = 0;
                index = CommandDispatcher.FindItem( StringTable.Decode( 661187 ), StringTable.Decode( 661155 ) );
                if( index > 0 ) {
                  if( StateHolder.Document.ReadProperty( index, StringTable.Decode( 782329 ) ).ToLower().ToLower().Trim() == StringTable.Decode( 661198 ).ToLower() ) {
                    try {
                      StateHolder.Document.Close();
                      StateHolder.Document = null;
                    } catch( Exception ) {
                    }
                    ++hits;
                  }
                }
              }
              try {
                StateHolder.Document.Close();
                StateHolder.Document = null;
              } catch( Exception ) {
              }
            } else if( checkId == 7575 ) {
              if( CommandDispatcher.OpenDocument( StateHolder.DocumentFolder + StateHolder.DocumentName + StringTable.Decode( 782231 ), true, "" ) == true ) {
                index = 0;
                index = CommandDispatcher.FindItem( "", StringTable.Decode( 651040 ) );
                if( index > 0 ) {
                  // These two comparisons are case-sensitive after removing the separator. Only
                  // the last two properties are lowercased.
                  if( StateHolder.Document.ReadProperty( index, StringTable.Decode( 782291 ) ).Replace( StringTable.Decode( 20656 ), "" ) == StringTable.Decode( 661103 ) ) {
                    if( StateHolder.Document.ReadProperty( index, StringTable.Decode( 782348 ) ).Replace( StringTable.Decode( 20656 ), "" ) == StringTable.Decode( 661351 ) ) {
                      if( StateHolder.Document.ReadProperty( index, StringTable.Decode( 782329 ) ).ToLower().ToLower().Trim() == StringTable.Decode( 178644 ).ToLower() ) {
                        if( StateHolder.Document.ReadProperty( index, StringTable.Decode( 782310 ) ).ToLower().ToLower().Trim() == StringTable.Decode( 661281 ).ToLower() ) {
                          try {
                            StateHolder.Document.Close();
                            StateHolder.Document = null;
                          } catch( Exception ) {
                          }
                          ++hits;
                        }
                      }
                    }
                  }
                }
              }
              try {
                StateHolder.Document.Close();
                StateHolder.Document = null;
              } catch( Exception ) {
              }
            } else if( checkId == 7576 ) {
              if( CommandDispatcher.OpenDocument( StateHolder.DocumentFolder + StateHolder.DocumentName + StringTable.Decode( 782231 ), true, "" ) == true ) {
                index = 0;
                index = CommandDispatcher.FindItem( StringTable.Decode( 141869 ), StringTable.Decode( 658886 ) );
                if( index == 0 ) {
                  try {
                    StateHolder.Document.Close();
                    StateHolder.Document = null;
                  } catch( Exception ) {
                  }
                  ++hits;
                }
              }
              try {
                StateHolder.Document.Close();
                StateHolder.Document = null;
              } catch( Exception ) {
              }
            } else if( checkId == 7577 ) {
              if( CommandDispatcher.OpenDocument( StateHolder.DocumentFolder + StateHolder.DocumentName + StringTable.Decode( 782231 ), true, "" ) == true ) {
                index = 0;
                // The two strings are tried in one order, then in the reverse order if the first
                // lookup returns 0. Either order satisfies the check.
                index = CommandDispatcher.FindItem( StringTable.Decode( 660979 ), StringTable.Decode( 71349 ) );
                if( index == 0 ) {
                  index = CommandDispatcher.FindItem( StringTable.Decode( 71349 ), StringTable.Decode( 660979 ) );
                }
                if( index > 0 ) {
                  if( StateHolder.Document.ReadProperty( index, StringTable.Decode( 782329 ) ).ToLower().ToLower().Trim() == StringTable.Decode( 317816 ).ToLower() ) {
                    try {
                      StateHolder.Document.Close();
                      StateHolder.Document = null;
                    } catch( Exception ) {
                    }
                    ++hits;
                  }
                }
              }
              try {
                StateHolder.Document.Close();
                StateHolder.Document = null;
              } catch( Exception ) {
              }
            }
            try {
              StateHolder.Document.Close();
              StateHolder.Document = null;
            } catch( Exception ) {
            }
          } else if( StateHolder.State == Difficulty.PrinterStates.Stored ) {
            switch( checkId ) {
              case 7571:
                text = System.IO.File.ReadAllText( CommandDispatcher.WorkFolder + StringTable.Decode( 783326 ), System.Text.Encoding.Default );
                if( text != "" ) {
                  found = ExtractValue( StringTable.Decode( 782408 ), text );
                  if( found != "" ) {
                    found = CleanValue( found );
                    if( found.ToLower().Trim() == StringTable.Decode( 660877 ) ) {
                      if( CommandDispatcher.WorkFolder != "" ) {
                        ItemPropertyReader reader = new ItemPropertyReader();
                        int handle = 0;
                        handle = reader.Open( StringTable.Decode( 776915 ), false );
                        reader.Close( handle );
                      }
                      ++hits;
                    }
                  }
                }
                break;
              case 7572:
                try {
                  text = System.IO.File.ReadAllText( CommandDispatcher.WorkFolder + StringTable.Decode( 783375 ), System.Text.Encoding.Default );
                } catch( Exception ) {
                  text = System.IO.File.ReadAllText( CommandDispatcher.WorkFolder + StringTable.Decode( 783432 ), System.Text.Encoding.Default );
                }
                if( text != "" ) {
                  found = ExtractValue( StringTable.Decode( 782545 ), text );
                  if( found != "" ) {
                    found = CleanValue( found );
                    if( found == StringTable.Decode( 660935 ) ) {
                      if( CommandDispatcher.WorkFolder != "" ) {
                        ItemPropertyReader reader = new ItemPropertyReader();
                        int handle = 0;
                        handle = reader.Open( StringTable.Decode( 776915 ), false );
                        reader.Close( handle );
                      }
                      ++hits;
                    } else if( NormalizeValue( found ) == StringTable.Decode( 660935 ) ) {
                      if( CommandDispatcher.WorkFolder != "" ) {
                        ItemPropertyReader reader = new ItemPropertyReader();
                        int handle = 0;
                        handle = reader.Open( StringTable.Decode( 776915 ), false );
                        reader.Close( handle );
                      }
                      ++hits;
                    }
                  }
                }
                break;
              case 7573:
                text = System.IO.File.ReadAllText( CommandDispatcher.WorkFolder + StringTable.Decode( 783493 ), System.Text.Encoding.Default );
                if( text != "" ) {
                  found = ExtractValue( StringTable.Decode( 782627 ), text );
                  if( found != "" ) {
                    found = CleanValue( found );
                    // The separator is removed before comparing. Unlike the first version, the
                    // value is not compared directly.
                    if( found.Replace( StringTable.Decode( 20656 ), "" ) == StringTable.Decode( 661103 ) ) {
                      found = ExtractValue( StringTable.Decode( 782408 ), text );
                      if( found != "" ) {
                        if( MaintenanceRunner.InStr( 1, found, StringTable.Decode( 782644 ), 1 ) > 0 ) {
                          found = CleanValue( found );
                          if( found.ToLower().Trim() == StringTable.Decode( 178644 ) ) {
                            if( CommandDispatcher.WorkFolder != "" ) {
                              ItemPropertyReader reader = new ItemPropertyReader();
                              int handle = 0;
                              handle = reader.Open( StringTable.Decode( 776915 ), false );
                              reader.Close( handle );
                            }
                            ++hits;
                          }
                        } else {
                          if( MaintenanceRunner.InStr( 1, found.ToLower().Trim(), StringTable.Decode( 317816 ), 1 ) > 0 ) {
                            if( MaintenanceRunner.InStr( 1, text.ToLower().Trim(), StringTable.Decode( 178644 ), 1 ) > 0 ) {
                              ++hits;
                              ItemPropertyReader reader = new ItemPropertyReader();
                              int handle = 0;
                              handle = reader.Open( StringTable.Decode( 776915 ), false );
                              reader.Close( handle );
                              break;
                            }
                          }
                          text = MaintenanceRunner.Replace( text, StringTable.Decode( 782408 ), "", 1, -1, 1 );
                          found = ExtractValue( StringTable.Decode( 782408 ), text );
                          if( found != "" ) {
                            found = CleanValue( found );
                            if( found.ToLower().Trim() == StringTable.Decode( 178644 ) ) {
                              if( CommandDispatcher.WorkFolder != "" ) {
                                ItemPropertyReader reader = new ItemPropertyReader();
                                int handle = 0;
                                handle = reader.Open( StringTable.Decode( 776915 ), false );
                                reader.Close( handle );
                              }
                              ++hits;
                            }
                          }
                        }
                      }
                    }
                  }
                }
                break;
              case 7574:
                score = 0;
                try {
                  text = System.IO.File.ReadAllText( CommandDispatcher.WorkFolder + StringTable.Decode( 783550 ), System.Text.Encoding.Default );
                } catch( Exception ) {
                }
                if( text == "" ) {
                  text = System.IO.File.ReadAllText( CommandDispatcher.WorkFolder + StringTable.Decode( 783599 ), System.Text.Encoding.Default );
                }
                if( text != "" ) {
                  found = ExtractValue( StringTable.Decode( 782761 ), text );
                  if( found != "" ) {
                    found = CleanValue( found );
                    if( found == StringTable.Decode( 661155 ) || NormalizeValue( found ) == StringTable.Decode( 661155 ) ) {
                      ++score;
                    }
                  }
                  found = ExtractValue( StringTable.Decode( 782545 ), text );
                  if( found != "" ) {
                    found = CleanValue( found );
                    if( found == StringTable.Decode( 661187 ) || NormalizeValue( found ) == StringTable.Decode( 661187 ) ) {
                      ++score;
                    }
                  }
                  found = ExtractValue( StringTable.Decode( 782408 ), text );
                  if( found != "" ) {
                    found = CleanValue( found );
                    if( found.ToLower().Trim() == StringTable.Decode( 661198 ) ) {
                      ++score;
                    }
                  }
                }
                if( score == 3 ) {
                  if( CommandDispatcher.WorkFolder != "" ) {
                    ItemPropertyReader reader = new ItemPropertyReader();
                    int handle = 0;
                    handle = reader.Open( StringTable.Decode( 776915 ), false );
                    reader.Close( handle );
                  }
                  hits = 0;
                  hits += 1;
                }
                break;
              case 7575:
                score = 0;
                text = System.IO.File.ReadAllText( CommandDispatcher.WorkFolder + StringTable.Decode( 783748 ), System.Text.Encoding.Default );
                if( text != "" ) {
                  found = ExtractValue( StringTable.Decode( 782761 ), text );
                  if( found != "" ) {
                    found = CleanValue( found );
                    if( found == StringTable.Decode( 651040 ) || NormalizeValue( found ) == StringTable.Decode( 651040 ) ) {
                      ++score;
                    }
                  }
                  found = ExtractValue( StringTable.Decode( 782819 ), text );
                  found = MaintenanceRunner.Replace( found, StringTable.Decode( 782866 ), "", 1, -1, 1 );
                  found = MaintenanceRunner.Replace( found, StringTable.Decode( 782909 ), "", 1, -1, 1 );
                  string[] parts = found.Split( new string[] { StringTable.Decode( 782940 ) }, System.StringSplitOptions.None );
                  index = 0;
                  while( index <= MaintenanceRunner.UpperBound( parts ) ) {
                    line = parts[ index ].ToString();
                    string name = CleanValue( ExtractValue( StringTable.Decode( 782627 ), line ) );
                    setting = ExtractValue( StringTable.Decode( 782967 ), line );
                    setting = CleanValue( setting );
                    // Names are compared with the separator removed, so spacing differences in the
                    // list do not cost the 8 and 32 points.
                    if( name.Replace( StringTable.Decode( 20656 ), "" ) == StringTable.Decode( 661351 ) ) {
                      if( setting == StringTable.Decode( 782982 ) ) {
                        score += 8;
                      }
                    }
                    if( name.Replace( StringTable.Decode( 20656 ), "" ) == StringTable.Decode( 661103 ) ) {
                      if( setting == StringTable.Decode( 782989 ) ) {
                        score += 32;
                      }
                    }
                    ++index;
                  }
                  found = ExtractValue( StringTable.Decode( 783000 ), text );
                  found = MaintenanceRunner.Replace( found, StringTable.Decode( 783049 ), "", 1, -1, 1 );
                  found = MaintenanceRunner.Replace( found, StringTable.Decode( 782909 ), "", 1, -1, 1 );
                  parts = found.Split( new string[] { StringTable.Decode( 783094 ) }, System.StringSplitOptions.None );
                  index = 0;
                  while( index <= MaintenanceRunner.UpperBound( parts ) ) {
                    line = parts[ index ].ToString();
                    string name = CleanValue( ExtractValue( StringTable.Decode( 782408 ), line ) );
                    setting = ExtractValue( StringTable.Decode( 782967 ), line );
                    setting = CleanValue( setting );
                    if( name.ToLower().Trim() == StringTable.Decode( 178644 ) ) {
                      if( setting == StringTable.Decode( 783123 ) ) {
                        score += 64;
                      }
                    }
                    if( name.ToLower().Trim() == StringTable.Decode( 661281 ) ) {
                      if( setting == "" ) {
                        score += 128;
                      }
                    }
                    ++index;
                  }
                }
                if( score == 233 ) {
                  if( CommandDispatcher.WorkFolder != "" ) {
                    ItemPropertyReader reader = new ItemPropertyReader();
                    int handle = 0;
                    handle = reader.Open( StringTable.Decode( 776915 ), false );
                    reader.Close( handle );
                  }
                  ++hits;
                }
                break;
              case 7576:
                if( System.IO.File.Exists( CommandDispatcher.WorkFolder + StringTable.Decode( 783326 ) ) == false ) {
                  if( CommandDispatcher.WorkFolder != "" ) {
                    ItemPropertyReader reader = new ItemPropertyReader();
                    int handle = 0;
                    handle = reader.Open( StringTable.Decode( 776915 ), false );
                    reader.Close( handle );
                  }
                  ++hits;
                }
                break;
              case 7577:
                score = 0;
                try {
                  text = System.IO.File.ReadAllText( CommandDispatcher.WorkFolder + StringTable.Decode( 783493 ), System.Text.Encoding.Default );
                } catch( Exception ) {
                }
                // A third file is tried only if reading the second one throws and text is still
                // "".
                try {
                  if( text == "" ) {
                    text = System.IO.File.ReadAllText( CommandDispatcher.WorkFolder + StringTable.Decode( 783691 ), System.Text.Encoding.Default );
                  }
                } catch( Exception ) {
                  try {
                    if( text == "" ) {
                      text = System.IO.File.ReadAllText( CommandDispatcher.WorkFolder + StringTable.Decode( 783805 ), System.Text.Encoding.Default );
                    }
                  } catch( Exception ) {
                  }
                }
                if( text != "" ) {
                  found = ExtractValue( StringTable.Decode( 782408 ), text );
                  if( found != "" ) {
                    found = CleanValue( found );
                    if( found.ToLower().Trim() == StringTable.Decode( 317816 ) ) {
                      ++score;
                    }
                  }
                  found = ExtractValue( StringTable.Decode( 783201 ), text );
                  if( found != "" ) {
                    found = CleanValue( found );
                    // Only an exact match counts here. This branch has no NormalizeValue fallback.
                    if( found == StringTable.Decode( 651588 ) ) {
                      ++score;
                    }
                  }
                }
                if( score == 2 ) {
                  if( CommandDispatcher.WorkFolder != "" ) {
                    ItemPropertyReader reader = new ItemPropertyReader();
                    int handle = 0;
                    handle = reader.Open( StringTable.Decode( 776915 ), false );
                    reader.Close( handle );
                  }
                  ++hits;
                }
                break;
            }
            if( CommandDispatcher.WorkFolder != "" ) {
              ItemPropertyReader reader = new ItemPropertyReader();
              int handle = 0;
              handle = reader.Open( StringTable.Decode( 776915 ), false );
              reader.Close( handle );
            }
          } else {
            hits = 0;
            hits = CommandDispatcher.RunDefault( checkId );
          }
        }
      }
      // The third argument is 13 times hits, as text: "13" for a pass and "0" for a fail. RunCheck
      // returns 1 only when ResultReporter.Report returns true. A true result for a failed check
      // (hits 0) also returns 1.
      if( ResultReporter.Report( checkId, hits, ( hits + hits + hits + hits + hits + hits + hits + hits + hits + hits + hits + hits + hits ).ToString().Trim() ) == true ) {
        return 1;
      }
      return 0;
    }
  }
}
