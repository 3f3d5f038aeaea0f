// Stand-in for the JALMENIA.GoogleDoc plug-in's spreadsheet reader (API, CellRange): reads the sheets from CSV files in the game's resources.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace JALMENIA.GoogleDoc
{
	/// <summary>
	/// A cell such as "A5": column letters, then the 1-based row number.
	/// </summary>
	public class CellRange
	{
		internal int column;
		internal int row;

		public CellRange (string cell)
		{
			int i = 0;
			column = 0;
			for (; i < cell.Length && char.IsLetter (cell [i]); i++)
			{
				column = column * 26 + (char.ToUpper (cell [i]) - 'A' + 1);
			}
			column -= 1;
			row = int.Parse (cell.Substring (i));
		}
	}

	/// <summary>
	/// A document is a folder in Resources, a sheet one CSV file in it ("Puzzles Localization/Levels.csv").
	/// Each sheet is parsed once and kept.
	/// </summary>
	public static class API
	{
		static Dictionary<string, List<List<string>>> sheets = new Dictionary<string, List<List<string>>> ();

		/// <summary>
		/// The values of the range's row from its cell to the row's last value. An empty or missing row gives an empty list.
		/// </summary>
		public static List<T> GetList<T> (string docName, CellRange range, string sheetName)
		{
			var result = new List<T> ();
			var rows = GetSheet (docName, sheetName);
			if (range.row < 1 || range.row > rows.Count)
			{
				return result;
			}

			var row = rows [range.row - 1];
			int last = row.Count - 1;
			while (last >= range.column && row [last].Length == 0)
			{
				last--;
			}
			for (int i = range.column; i <= last; i++)
			{
				result.Add ((T)Convert.ChangeType (row [i], typeof (T)));
			}
			return result;
		}

		internal static List<List<string>> GetSheet (string docName, string sheetName)
		{
			string path = docName + "/" + sheetName;
			List<List<string>> rows;
			if (!sheets.TryGetValue (path, out rows))
			{
				var asset = Resources.Load<TextAsset> (path);
				if (asset == null)
				{
					Debug.LogError ("GoogleDoc: sheet not found: " + path);
					rows = new List<List<string>> ();
				}
				else
				{
					rows = ParseCsv (asset.text);
				}
				sheets.Add (path, rows);
			}
			return rows;
		}

		/// <summary>
		/// Comma-separated; a field in double quotes may hold commas, line breaks and doubled quotes.
		/// </summary>
		static List<List<string>> ParseCsv (string text)
		{
			var rows = new List<List<string>> ();
			var row = new List<string> ();
			var field = new StringBuilder ();
			bool quoted = false;
			for (int i = 0; i < text.Length; i++)
			{
				char c = text [i];
				if (quoted)
				{
					if (c == '"' && i + 1 < text.Length && text [i + 1] == '"')
					{
						field.Append ('"');
						i++;
					}
					else if (c == '"')
					{
						quoted = false;
					}
					else
					{
						field.Append (c);
					}
				}
				else if (c == '"')
				{
					quoted = true;
				}
				else if (c == ',')
				{
					row.Add (field.ToString ());
					field.Length = 0;
				}
				else if (c == '\n')
				{
					row.Add (field.ToString ());
					field.Length = 0;
					rows.Add (row);
					row = new List<string> ();
				}
				else if (c != '\r' && c != '\uFEFF')
				{
					field.Append (c);
				}
			}
			if (field.Length > 0 || row.Count > 0)
			{
				row.Add (field.ToString ());
				rows.Add (row);
			}
			return rows;
		}
	}
}
