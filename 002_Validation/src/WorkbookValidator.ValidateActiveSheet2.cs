/*
 * Scores the active Excel sheet for a numbered task and passes the score to ResultReporter.Report.
 * A counter, numVictorias, grows by one for each check that passes. The first check is that the
 * sheet is not in filter mode; then comes a chain of nine cell tests at rows 50–52, where each
 * test runs only if the one before it passed. Only when the whole chain passes (ganaIzq) do the
 * later checks run: the heights of rows 1–43, rows 60–63 matched against rows 1, 9, 26 and 29 over
 * columns A–H, and row 64 A–H being empty. The method returns 1 when the report succeeds, else 0.
 */
using System;
using System.Collections.Generic;
using Microsoft.Office.Interop.Excel;

namespace Validation
{
    partial class WorkbookValidator
    {
        public static int ValidateActiveSheet2(int taskNumber)
        {
            // The highest reachable numVictorias is 93: 10 through the chain, 43 rows, 32 row
            // matches and 8 empty cells.
            int numVictorias = 0;
            int i = 0;
            bool ganaIzq = false;

            // With no workbook open, ActiveWorkbook is never read, and the method returns 0
            // without calling Report.
            var activeWb = ExcelHost.Application2.Workbooks.Count > 0 ? ExcelHost.ActiveWorkbook : null;
            if (activeWb != null)
            {
                var hoja = activeWb.ActiveSheet;
                // A sheet in filter mode skips every check, so Report still runs, but with a score
                // of 0.
                if (!activeWb.ActiveSheet.FilterMode)
                {
                    numVictorias++;
                    // Each key maps to five expected values for A50, B50, C50, A51 and A52, in
                    // that order; the second and third keys carry the same five values.
                    Dictionary<string, string[]> reglas = new Dictionary<string, string[]>();
                    reglas.Add(StringTable.Decode(1986),
                        new string[] { StringTable.Decode(377025), StringTable.Decode(394966), StringTable.Decode(135139), StringTable.Decode(394882), StringTable.Decode(394981) });
                    reglas.Add(StringTable.Decode(36425),
                        new string[] { StringTable.Decode(281320), StringTable.Decode(394996), StringTable.Decode(135420), StringTable.Decode(33326), StringTable.Decode(284016) });
                    reglas.Add(StringTable.Decode(2416),
                        new string[] { StringTable.Decode(281320), StringTable.Decode(394996), StringTable.Decode(135420), StringTable.Decode(33326), StringTable.Decode(284016) });
                    reglas.Add(StringTable.Decode(17179),
                        new string[] { StringTable.Decode(394912), StringTable.Decode(395009), StringTable.Decode(348260), StringTable.Decode(394940), StringTable.Decode(395022) });
                    Range celda = (Range)hoja.Cells[50, 1];
                    // The value set is picked by StateHolder.AccessVersion, and a version that is
                    // not among the four keys throws KeyNotFoundException. These five tests ignore
                    // case, and Convert.ToString turns an empty cell into an empty string rather
                    // than null.
                    if (String.Compare(reglas[StateHolder.AccessVersion][0], Convert.ToString((object)celda.Value)/*OBTENER NOMBRE REGLA CELDA A50*/, true) == 0)
                    {
                        numVictorias++;
                        celda = (Range)hoja.Cells[50, 2];
                        if (String.Compare(reglas[StateHolder.AccessVersion][1], Convert.ToString((object)celda.Value) /*OBTENER NOMBRE REGLA CELDA B50*/, true) == 0)
                        {
                            numVictorias++;
                            celda = (Range)hoja.Cells[50, 3];
                            if (String.Compare(reglas[StateHolder.AccessVersion][2], Convert.ToString((object)celda.Value)/*OBTENER NOMBRE REGLA CELDA C50*/, true) == 0)
                            {
                                numVictorias++;
                                celda = (Range)hoja.Cells[51, 1];
                                if (String.Compare(reglas[StateHolder.AccessVersion][3], Convert.ToString((object)celda.Value)/*OBTENER NOMBRE REGLA CELDA A51*/, true) == 0)
                                {
                                    numVictorias++;
                                    celda = (Range)hoja.Cells[52, 1];
                                    if (String.Compare(reglas[StateHolder.AccessVersion][4], Convert.ToString((object)celda.Value)/*OBTENER NOMBRE REGLA CELDA A52*/, true) == 0)
                                    {
                                        numVictorias++;
                                        celda = (Range)hoja.Cells[51, 2];
                                        // From B51 on, the tests use Equals, so they are
                                        // case-sensitive.
                                        if (Convert.ToString((object)celda.Value).Equals(StringTable.Decode(395029)))
                                        {
                                            numVictorias++;
                                            celda = (Range)hoja.Cells[51, 3];
                                            if (Convert.ToString((object)celda.Value).Equals(StringTable.Decode(394955)))
                                            {
                                                numVictorias++;
                                                celda = (Range)hoja.Cells[52, 2];
                                                if (Convert.ToString((object)celda.Value).Equals(StringTable.Decode(395036)))
                                                {
                                                    numVictorias++;
                                                    celda = (Range)hoja.Cells[52, 3];
                                                    if (Convert.ToString((object)celda.Value).Equals(StringTable.Decode(395043)))
                                                    {
                                                        numVictorias++;
                                                        // Reaching this point means all ten increments so
                                                        // far have landed, so numVictorias is 10; only then
                                                        // do the checks below run.
                                                        ganaIzq = true;
                                                    }
                                                }
                                            }

                                        }
                                    }
                                }
                            }
                        }
                    }

                    if (ganaIzq)
                    {
                        i = 1;
                        while(i<=43)
                        {
                            // Each row from 1 to 43 whose height is above zero adds one, up to 43;
                            // a hidden row reports a height of 0 and so adds nothing.
                            if((Convert.ToDouble(((Worksheet)activeWb.ActiveSheet).Rows[i].Height))>0)  //OBTIENE ALTO DE LAS FILAS DE 1 A 43
                            {
                                numVictorias++;
                            }
                            i++;
                        }

                        i = 1;
                        while (i <= 8)
                        {
                            // hoja and activeWb.ActiveSheet refer to the sheet read at the start,
                            // so each pass compares row 60 with row 1, row 61 with row 9, row 62
                            // with row 26 and row 63 with row 29 in column i, for up to 32 points.
                            // Two empty cells convert to equal empty strings and also count.
                            if (Convert.ToString((object)hoja.Cells[60, i].Value) == Convert.ToString((object)activeWb.ActiveSheet.Cells[1, i].Value)) //VALIDA 8 COLUMNAS A,B,C,D,E,F,G,H
                            {                                                                                 
                                numVictorias++;
                            }

                            if (Convert.ToString((object)hoja.Cells[61, i].Value) == Convert.ToString((object)activeWb.ActiveSheet.Cells[9, i].Value))
                            {
                                numVictorias++;
                            }

                            if (Convert.ToString((object)hoja.Cells[62, i].Value) == Convert.ToString((object)activeWb.ActiveSheet.Cells[26, i].Value))
                            {
                                numVictorias++;
                            }

                            if (Convert.ToString((object)hoja.Cells[63, i].Value) == Convert.ToString((object)activeWb.ActiveSheet.Cells[29, i].Value))
                            {
                                numVictorias++;
                            }
                            i++;
                        }
                        i = 1;
                        while (i <= 8)
                        {
                            // Each empty cell in A64–H64 adds one, up to 8.
                            if (hoja.Cells[64, i].Value == null)
                            {
                                numVictorias++;
                            }
                            i++;
                        }
                    }
                }
                
                
                // The third argument is five times the score as text; for example, a full score of
                // 93 gives "465". A true result from Report maps to 1; anything else falls through
                // to 0.
                if (ResultReporter.Report(taskNumber, numVictorias, (numVictorias + numVictorias + numVictorias + numVictorias + numVictorias).ToString().Trim()) == true)
                {
                    return 1;
                }
            }
            return 0;
        }
    }
}
