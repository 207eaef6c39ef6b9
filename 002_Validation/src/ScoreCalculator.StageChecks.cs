/*
 * Scores stages of a check run by reading cells of ScriptHost.Document2 and comparing their text
 * and grid rows with expectations that depend on StateHolder.AccessVersion. Each of the three
 * methods prepares a folder, calls GetProperty on the document and picks a cell. It then refreshes
 * the host, waits 1.5 seconds, extracts the Validaciones package from the database path and loads
 * its cleaned text into that cell's grid rows. The shared ProcessTextReader.Content is overwritten
 * on each load. Each method ends with a score of 0 or 1, builds a digit string from it and passes
 * both to ResultReporter.Report, returning 1 only when that call returns true.
 */
namespace Validation
{
    using System;
    using System.Threading;
    using System.IO;
    using System.Text;

    partial class ScoreCalculator
    {
        /// <summary>
        /// Awards one point when the first header cells hold the expected texts in order and the
        /// loaded grid has the expected number of rows. BR-853 checks cells 1 to 4 and the other
        /// versions check cells 1 to 3. A mismatch at an earlier cell skips the later ones and
        /// leaves the score at 0.
        /// </summary>
        public static int VerifyBasicStages( int stage )
        {
            // Only one version branch can run and each adds at most one point, so score ends as 0
            // or 1.
            int score = 0;
            ScriptHost.Cell cell; cell = default( ScriptHost.Cell );
            // The package is extracted to this path, and the text file is then looked up by
            // appending Validaciones.txt directly to it.
            string scenarioPath = StateHolder.OutputFolder + "InfoEscenario.xml";
            MaintenanceRunner.PrepareFolder( scenarioPath );
            GetProperty( ScriptHost.Document2, "ValidarValidacionesIndicadores" );
            // Cell 1 is read once before branching. Each branch then replaces cell with the next
            // cell index, so the grid loaded later belongs to the last cell fetched: cell 4 here
            // and cell 3 in the other branches.
            cell = ScriptHost.GetCell( ScriptHost.Document2, 1 );
            // An AccessVersion that matches none of the three branches skips all checks and
            // reports score 0.
            if( StateHolder.AccessVersion == "BR-853" )
            {
                if( cell.Text == "RMS-203" )
                {
                    cell = ScriptHost.GetCell( ScriptHost.Document2, 2 );
                    if( cell.Text == "Cadena de estudio" )
                    {
                        cell = ScriptHost.GetCell( ScriptHost.Document2, 3 );
                        if( cell.Text == "Tipo de gestión" )
                        {
                            cell = ScriptHost.GetCell( ScriptHost.Document2, 4 );
                            if( cell.Text == "Cantidad" )
                            {
                                ScriptHost.Refresh();
                                Thread.Sleep( 1500 );
                                // If extraction fails or the text file is absent, no rows are
                                // loaded, but the row-count test below still runs against whatever
                                // grid the cell already had.
                                if( DynamicCallSites.ExtractPackage( StateHolder.DatabasePath + PathParts.Separator + "ams/AyudaExcel/" + "Validaciones" + ".zip", scenarioPath ) )
                                {
                                    if( System.IO.File.Exists( scenarioPath + "Validaciones.txt" ) )
                                    {
                                        ProcessTextReader.Content = MaintenanceRunner.CleanText( System.IO.File.ReadAllText( scenarioPath + "Validaciones.txt", Encoding.UTF8 ) );
                                        // Rows are passed by ref so LoadRows can replace the
                                        // cell's row array with the parsed content.
                                        ScriptHost.LoadRows( ref cell.Grid.Rows, ProcessTextReader.Content );
                                    }
                                }
                                // An upper bound of 6 means seven rows in the zero-based array.
                                // The BR-371 branch expects an upper bound of 9, which is ten
                                // rows.
                                if( cell.Grid.Rows.GetUpperBound( 0 ) == 6 )
                                {
                                    score++;
                                }
                            }
                        }
                    }
                }
            }


            else if( StateHolder.AccessVersion == "BR-8571" )
            {
                // Follows the same sequence as the BR-853 branch but with only three header cells,
                // so the grid is loaded into cell 3.
                if( cell.Text == "RMS-203" )
                {
                    cell = ScriptHost.GetCell( ScriptHost.Document2, 2 );
                    if( cell.Text == "Tipos de estudio" )
                    {
                        cell = ScriptHost.GetCell( ScriptHost.Document2, 3 );
                        if( cell.Text == "Cantidad de horas" )
                        {
                            ScriptHost.Refresh();
                            Thread.Sleep( 1500 );
                            if( DynamicCallSites.ExtractPackage( StateHolder.DatabasePath + PathParts.Separator + "ams/AyudaExcel/" + "Validaciones" + ".zip", scenarioPath ) )
                            {
                                if( System.IO.File.Exists( scenarioPath + "Validaciones.txt" ) )
                                {
                                    ProcessTextReader.Content = MaintenanceRunner.CleanText( System.IO.File.ReadAllText( scenarioPath + "Validaciones.txt", Encoding.UTF8 ) );
                                    ScriptHost.LoadRows( ref cell.Grid.Rows, ProcessTextReader.Content );
                                }
                            }
                            if( cell.Grid.Rows.GetUpperBound( 0 ) == 6 )
                            {
                                score++;
                            }
                        }
                    }
                }

            }
            else if( StateHolder.AccessVersion == "BR-371" )
            {
                // The first header text for this version comes from StringTable rather than from a
                // literal.
                if( cell.Text == StringTable.Decode( 178481 ) )
                {
                    cell = ScriptHost.GetCell( ScriptHost.Document2, 2 );
                    if( cell.Text == "Tipos de capacitación" )
                    {
                        cell = ScriptHost.GetCell( ScriptHost.Document2, 3 );
                        if( cell.Text == "Nivel" )
                        {
                            ScriptHost.Refresh();
                            Thread.Sleep( 1500 );
                            if( DynamicCallSites.ExtractPackage( StateHolder.DatabasePath + PathParts.Separator + "ams/AyudaExcel/" + "Validaciones" + ".zip", scenarioPath ) )
                            {
                                if( System.IO.File.Exists( scenarioPath + "Validaciones.txt" ) )
                                {
                                    ProcessTextReader.Content = MaintenanceRunner.CleanText( System.IO.File.ReadAllText( scenarioPath + "Validaciones.txt", Encoding.UTF8 ) );
                                    ScriptHost.LoadRows( ref cell.Grid.Rows, ProcessTextReader.Content );
                                }
                            }
                            if( cell.Grid.Rows.GetUpperBound( 0 ) == 9 )
                            {
                                score++;
                            }
                        }
                    }
                }
            }

            // The third argument joins eight multiples of score: 1, 10, 6, 2, 8, 5, 4 and 6 times.
            // With score 1 this gives "110628546", and with score 0 it gives eight zeros,
            // "00000000". Trim leaves both unchanged because no whitespace is produced.
            if( ResultReporter.Report( stage, score, ( score.ToString() + ( score + score + score + score + score + score + score + score + score + score ).ToString() + ( score + score + score + score + score + score ).ToString() + ( score + score ).ToString() + ( score + score + score + score + score + score + score + score ).ToString() + ( score + score + score + score + score ).ToString() + ( score + score + score + score ).ToString() + ( score + score + score + score + score + score ).ToString() ).ToString().Trim() ) == true )
            {
                return 1;
            }
            return 0;
        }
        /// <summary>
        /// Awards one point when the chosen cell's first data row sits near an expected position
        /// with Kind 2 and the cell text begins with a tab and the expected label. The cell index
        /// checked depends on the version: 4, 3 or 1.
        /// </summary>
        public static int VerifyTimedStages( int stage )
        {
            int score = 0;
            ScriptHost.Cell cell; cell = default( ScriptHost.Cell );
            string scenarioPath = StateHolder.OutputFolder + "InfoEscenario.xml";
            MaintenanceRunner.PrepareFolder( scenarioPath );
            GetProperty( ScriptHost.Document2, StringTable.Decode( 820375 ) );
            // Here the versions for the second and third branches come from StringTable, so
            // AccessVersion is compared with decoded values rather than literals.
            if( StateHolder.AccessVersion == "BR-853" )
            {
                cell = ScriptHost.GetCell( ScriptHost.Document2, 4 );
                ScriptHost.Refresh();
                Thread.Sleep( 1500 );
                if( DynamicCallSites.ExtractPackage( StateHolder.DatabasePath + PathParts.Separator + "ams/AyudaExcel/" + "Validaciones" + ".zip", scenarioPath ) )
                {
                    if( System.IO.File.Exists( scenarioPath + "Validaciones.txt" ) )
                    {
                        ProcessTextReader.Content = MaintenanceRunner.CleanText( System.IO.File.ReadAllText( scenarioPath + "Validaciones.txt", Encoding.UTF8 ) );
                        ScriptHost.LoadRows( ref cell.Grid.Rows, ProcessTextReader.Content );
                        // Row index 1 is read without a length check, so the loaded content must
                        // yield at least two rows. The position test allows a difference of under
                        // 10 either way: 8991 to 9009 passes and 9010 fails.
                        if( Math.Abs( cell.Grid.Rows[1].Position - 9000 ) < 10 && cell.Grid.Rows[1].Kind == 2 )
                        {
                            // This branch requires an exact match of the whole text, including the
                            // leading tab (char 9). The other two branches only test a prefix.
                            if( cell.Text == (char) 9 + "Actividades para disminuir problemáticas de seguridad (Nivel 5–Certificación)" )
                            {
                                score++;
                            }
                        }
                    }
                }
            }


            else if( StateHolder.AccessVersion == StringTable.Decode( 17179 ) )
            {
                cell = ScriptHost.GetCell( ScriptHost.Document2, 3 );
                ScriptHost.Refresh();
                Thread.Sleep( 1500 );
                if( DynamicCallSites.ExtractPackage( StateHolder.DatabasePath + PathParts.Separator + "ams/AyudaExcel/" + "Validaciones" + ".zip", scenarioPath ) )
                {
                    if( System.IO.File.Exists( scenarioPath + "Validaciones.txt" ) )
                    {
                        ProcessTextReader.Content = MaintenanceRunner.CleanText( System.IO.File.ReadAllText( scenarioPath + "Validaciones.txt", Encoding.UTF8 ) );
                        ScriptHost.LoadRows( ref cell.Grid.Rows, ProcessTextReader.Content );
                        if( Math.Abs( cell.Grid.Rows[1].Position - 9000 ) < 10 && cell.Grid.Rows[1].Kind == 2 )
                        {
                            // StartsWith lets the cell carry more text after the decoded label and
                            // still count.
                            if( cell.Text.StartsWith( (char) 9 + StringTable.Decode( 178513 ) ) )
                            {
                                score++;
                            }
                        }
                    }
                }

            }
            else if( StateHolder.AccessVersion == StringTable.Decode( 36425 ) )
            {
                cell = ScriptHost.GetCell( ScriptHost.Document2, 1 );
                ScriptHost.Refresh();
                Thread.Sleep( 1500 );
                if( DynamicCallSites.ExtractPackage( StateHolder.DatabasePath + PathParts.Separator + "ams/AyudaExcel/" + "Validaciones" + ".zip", scenarioPath ) )
                {
                    if( System.IO.File.Exists( scenarioPath + "Validaciones.txt" ) )
                    {
                        ProcessTextReader.Content = MaintenanceRunner.CleanText( System.IO.File.ReadAllText( scenarioPath + "Validaciones.txt", Encoding.UTF8 ) );
                        ScriptHost.LoadRows( ref cell.Grid.Rows, ProcessTextReader.Content );
                        // This version expects the row near 5500 instead of 9000, again within 10
                        // either way.
                        if( Math.Abs( cell.Grid.Rows[1].Position - 5500 ) < 10 && cell.Grid.Rows[1].Kind == 2 )
                        {
                            if( cell.Text.StartsWith( (char) 9 + "Comisión de Capacitación" ) )
                            {
                                score++;
                            }
                        }
                    }
                }
            }

            // The multiples of score here are 2, 10, 7, 1, 1, 2, 9 and 3. With score 1 the string
            // is "210711293", and with score 0 it is "00000000".
            if( ResultReporter.Report( stage, score, ( ( score + score ).ToString() + ( score + score + score + score + score + score + score + score + score + score ).ToString() + ( score + score + score + score + score + score + score ).ToString() + score.ToString() + score.ToString() + ( score + score ).ToString() + ( score + score + score + score + score + score + score + score + score ).ToString() + ( score + score + score ).ToString() ).ToString().Trim() ) == true )
            {
                return 1;
            }
            return 0;
        }
        /// <summary>
        /// Awards one point when cell 3's first data row has Kind 0 at the version's expected
        /// position and the cell text matches one of the accepted forms.
        /// </summary>
        public static int VerifyPenaltyStages( int stage )
        {
            int score = 0;
            ScriptHost.Cell cell; cell = default( ScriptHost.Cell );
            string scenarioPath = StateHolder.OutputFolder + "InfoEscenario.xml";
            MaintenanceRunner.PrepareFolder( scenarioPath );
            GetProperty( ScriptHost.Document2, "ValidarValidacionesIndicadores" );
            // Cell 3 is used for every version, and the package is loaded before the version is
            // tested, so extraction and loading run even when no branch matches.
            cell = ScriptHost.GetCell( ScriptHost.Document2, 3 );
            ScriptHost.Refresh();
            Thread.Sleep( 1500 );
            if( DynamicCallSites.ExtractPackage( StateHolder.DatabasePath + PathParts.Separator + "ams/AyudaExcel/" + "Validaciones" + ".zip", scenarioPath ) )
            {
                if( System.IO.File.Exists( scenarioPath + "Validaciones.txt" ) )
                {
                    ProcessTextReader.Content = MaintenanceRunner.CleanText( System.IO.File.ReadAllText( scenarioPath + "Validaciones.txt", Encoding.UTF8 ) );
                    ScriptHost.LoadRows( ref cell.Grid.Rows, ProcessTextReader.Content );
                    // The version check sits inside the file-exists block, so a missing
                    // Validaciones.txt leaves the score at 0 for all versions.
                    if( StateHolder.AccessVersion == "BR-853" )
                    {
                        if( Math.Abs( cell.Grid.Rows[1].Position - 9000 ) < 10 && cell.Grid.Rows[1].Kind == 0 )
                        {
                            // Removing every " - " sequence lets text such as "Actividades para
                            // disminuir problemáticas de seguridad - " match as well as the plain
                            // label.
                            if( cell.Text.Replace( " - ", "" ) == "Actividades para disminuir problemáticas de seguridad" )
                            {
                                score++;
                            }
                        }
                    }
                    else if( StateHolder.AccessVersion == "BR-8571" )
                    {
                        // For BR-8571 the expected position is 3500 rather than 9000, and the text
                        // must equal one of two tab-joined pairs from StringTable.
                        if( Math.Abs( cell.Grid.Rows[1].Position - 3500 ) < 10 && cell.Grid.Rows[1].Kind == 0 )
                        {
                            // Either pair is accepted. Each pair is a first part, a tab (char 9)
                            // and a second part.
                            if( cell.Text == StringTable.Decode( 1094152 ) + (char) 9 + StringTable.Decode( 1094171 ) || cell.Text == StringTable.Decode( 1094214 ) + (char) 9 + StringTable.Decode( 1094231 ) )
                            {
                                score++;
                            }
                        }
                    }
                    else if( StateHolder.AccessVersion == "BR-371" )
                    {
                        if( Math.Abs( cell.Grid.Rows[1].Position - 9000 ) < 10 && cell.Grid.Rows[1].Kind == 0 )
                        {
                            // BR-371 returns to the 9000 position and also accepts either of two
                            // tab-joined pairs.
                            if( cell.Text == StringTable.Decode( 1094276 ) + (char) 9 + StringTable.Decode( 1094331 ) || cell.Text == StringTable.Decode( 1094400 ) + (char) 9 + StringTable.Decode( 1094453 ) )
                            {
                                score++;
                            }
                        }
                    }
                }
            }
            // The multiples are 7, 6, 10, 4, 1, 10, 9 and 8 times score, giving "7610411098" for
            // score 1 and "00000000" for score 0.
            if( ResultReporter.Report( stage, score, ( ( score + score + score + score + score + score + score ).ToString() + ( score + score + score + score + score + score ).ToString() + ( score + score + score + score + score + score + score + score + score + score ).ToString() + ( score + score + score + score ).ToString() + score.ToString() + ( score + score + score + score + score + score + score + score + score + score ).ToString() + ( score + score + score + score + score + score + score + score + score ).ToString() + ( score + score + score + score + score + score + score + score ).ToString() ).ToString().Trim() ) == true )
            {
                return 1;
            }
            return 0;
        }
    }
}
