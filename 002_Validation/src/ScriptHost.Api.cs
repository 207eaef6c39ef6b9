using System;
using System.Collections.Generic;
using System.IO;

namespace Validation
{
	internal partial class ScriptHost
	{
		/// <summary>
		/// Paragraph index of a document (numbered as the host numbers them, from 1), read
		/// late-bound into a Cell: its text, its format's Kind and Size, its tab stops
		/// (Grid.Rows) and the parts of its text with their format (Parts, PartCount).
		/// A paragraph the document lacks makes the host throw.
		/// </summary>
		public static ScriptHost.Cell GetCell(object document, int index)
		{
			dynamic paragraph = ((dynamic)document)[index];
			ScriptHost.Cell cell = default(ScriptHost.Cell);
			cell.Text = (string)paragraph.Text;
			cell.Format.Kind = (int)paragraph.Format.Kind;
			cell.Format.Size = (int)paragraph.Format.Size;
			List<ScriptHost.TabStop> rows = new List<ScriptHost.TabStop>();
			foreach (dynamic stop in paragraph.Grid.Rows)
			{
				ScriptHost.TabStop row = default(ScriptHost.TabStop);
				row.Position = (int)stop.Position;
				row.Kind = (int)stop.Kind;
				rows.Add(row);
			}
			cell.Grid.Rows = rows.ToArray();
			List<ScriptHost.TextPart> parts = new List<ScriptHost.TextPart>();
			foreach (dynamic piece in paragraph.Parts)
			{
				ScriptHost.TextPart part = default(ScriptHost.TextPart);
				part.Text = (string)piece.Text;
				part.Format.FontName = (string)piece.Format.FontName;
				part.Format.FontSize = (double)piece.Format.FontSize;
				part.Format.FontColor = (int)piece.Format.FontColor;
				part.Format.BackColor = (int)piece.Format.BackColor;
				part.Format.Bold = (bool)piece.Format.Bold;
				part.Format.Italic = (bool)piece.Format.Italic;
				part.Format.Underline = (int)piece.Format.Underline;
				part.Format.Alignment = (int)piece.Format.Alignment;
				part.Format.Offset = (double)piece.Format.Offset;
				parts.Add(part);
			}
			cell.Parts = parts.ToArray();
			cell.PartCount = cell.Parts.Length;
			return cell;
		}

		/// <summary>
		/// The cell at address (e.g. column letter and row number) of table (sheet) table of a
		/// document, read late-bound: its text, font colour and alignment. A cell or table the
		/// document lacks makes the host throw.
		/// </summary>
		public static ScriptHost.ApiResponse FindElement(object document, int table, string address)
		{
			dynamic element = ((dynamic)document)[table][address];
			ScriptHost.ApiResponse response = default(ScriptHost.ApiResponse);
			response.Text = (string)element.Text;
			response.Font.Color = (int)element.Font.Color;
			response.Paragraph.Alignment = (int)element.Paragraph.Alignment;
			return response;
		}

		/// <summary>
		/// How many rows and columns table (sheet) index of a document holds, read late-bound.
		/// A table the document lacks makes the host throw.
		/// </summary>
		public static ScriptHost.ApiResult GetTableInfo(object document, int index)
		{
			dynamic table = ((dynamic)document)[index];
			ScriptHost.ApiResult result = default(ScriptHost.ApiResult);
			result.RowCount = (int)table.RowCount;
			result.ColumnCount = (int)table.ColumnCount;
			return result;
		}

		/// <summary>
		/// Replaces rows with the tab stops written in content, the text of a file the host saved
		/// as CleanText gives it back: one stop a line (CleanText has made each line break a
		/// space), its numbers in the order of TabStop's fields (Position, Alignment, Leader,
		/// Kind) separated by tabs. Fields left out stay 0.
		/// </summary>
		public static void LoadRows(ref ScriptHost.TabStop[] rows, string content)
		{
			List<ScriptHost.TabStop> stops = new List<ScriptHost.TabStop>();
			foreach (string line in content.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
			{
				string[] fields = line.Split('\t');
				ScriptHost.TabStop stop = default(ScriptHost.TabStop);
				stop.Position = int.Parse(fields[0]);
				stop.Alignment = fields.Length > 1 ? int.Parse(fields[1]) : 0;
				stop.Leader = fields.Length > 2 ? int.Parse(fields[2]) : 0;
				stop.Kind = fields.Length > 3 ? int.Parse(fields[3]) : 0;
				stops.Add(stop);
			}
			rows = stops.ToArray();
		}

		/// <summary>
		/// Has the host save the graded document (Document2) to its file, so that the file the
		/// checks unpack next holds what the document holds now.
		/// </summary>
		public static void Refresh()
		{
			((dynamic)Document2).Save();
		}

		/// <summary>Has the host close the graded document (Document2).</summary>
		public static void CloseDocument()
		{
			((dynamic)Document2).Close();
		}

		/// <summary>Has the host of the graded document (Document2) quit.</summary>
		public static void QuitApplication()
		{
			((dynamic)Document2).Quit();
		}

		/// <summary>
		/// Has the host open the file at path, with the load arguments args, in document (the
		/// graded document's object, which then holds that file).
		/// </summary>
		public static void OpenDocument(string path, object document, object[] args)
		{
			((dynamic)document).Open(path, args);
		}

		/// <summary>The full form of a path the checks build, as the host opens it.</summary>
		public static string NormalizePath(string path)
		{
			return Path.GetFullPath(path);
		}
	}
}
