// Replacement for the maker's cloud spreadsheet service: a sheet is read from the CSV file
// <folder>/<sheetId>/<sheetName>.csv on this machine. The folder is the setting LANRIDOR_CLOUD_DIR,
// else the sheets/ folder that ships beside the program.
using System;
using System.IO;
using System.Reflection;

namespace LANRIDOR {
	public static class LANRIDORCloud {
		public static string folder = Environment.GetEnvironmentVariable("LANRIDOR_CLOUD_DIR") ?? Path.Combine(AppContext.BaseDirectory, "sheets");

		// The header row names T's public fields; each further row is one T. A missing sheet gives null.
		public static T[] ReadSheet<T>(string sheetId, string sheetName) where T : new() {
			string path = Path.Combine(folder, sheetId, sheetName + ".csv");
			if (!File.Exists(path)) {
				return null;
			}
			string[] lines = File.ReadAllLines(path);
			string[] header = lines[0].Split(',');
			T[] rows = new T[lines.Length - 1];
			for (int i = 0; i < rows.Length; i++) {
				string[] cells = lines[i + 1].Split(',');
				object row = new T();
				for (int j = 0; j < header.Length && j < cells.Length; j++) {
					FieldInfo field = typeof(T).GetField(header[j].Trim());
					field?.SetValue(row, Convert.ChangeType(cells[j].Trim(), field.FieldType));
				}
				rows[i] = (T)row;
			}
			return rows;
		}
	}
}
