using System;

/// <summary>
/// Splits CSV text into a grid indexed [row, column]. Lines may end in LF or CRLF, a trailing
/// newline adds no row, and short rows are padded with empty cells.
/// </summary>
public class CSVReader {

	public static string[,] SplitCsvGrid(string csvText)
	{
		string[] lines = csvText.Replace("\r\n", "\n").Split('\n');
		int rowCount = lines.Length;
		if (rowCount > 0 && lines[rowCount - 1] == "") {
			rowCount--;
		}

		string[][] cells = new string[rowCount][];
		int columnCount = 0;
		for (int i = 0; i < rowCount; i++) {
			cells[i] = lines[i].Split(',');
			columnCount = Math.Max(columnCount, cells[i].Length);
		}

		string[,] grid = new string[rowCount, columnCount];
		for (int i = 0; i < rowCount; i++) {
			for (int j = 0; j < columnCount; j++) {
				grid[i, j] = j < cells[i].Length ? cells[i][j] : "";
			}
		}
		return grid;
	}
}
