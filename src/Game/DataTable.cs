/*
 * Load splits the text asset into lines and takes the first non-blank line as the header.
 * ReadHeader maps each header name to a public instance field of T, or to null when T has no such
 * field. Every later non-blank line becomes a new T whose known columns are filled by SetField.
 * Problems are logged and never thrown, so a bad cell or column still yields a row.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Game
{
    /// <summary>
    /// Reads a tab-separated table from Resources: the first line names the columns, each later
    /// line is one row. A column fills the public field of the same name (int or string).
    /// </summary>
    public static class DataTable
    {
        /// <summary>
        /// Rows of <c>Resources/&lt;path&gt;</c>, in file order; empty when the file is missing.
        /// Empty or missing int cells stay 0, empty or missing string cells become "".
        /// </summary>
        public static List<T> Load<T>(string path) where T : new()
        {
            List<T> rows = new List<T>();
            TextAsset asset = Resources.Load<TextAsset>(path);
            if (asset == null)
            {
                Debug.LogError("DataTable: missing table " + path);
                return rows;
            }

            // Splitting on '\n' and trimming '\r' from each line reads both LF and CRLF files.
            string[] lines = asset.text.Split('\n');
            FieldInfo[] columns = null;
            for (int i = 0; i < lines.Length; ++i)
            {
                string line = lines[i].TrimEnd('\r');
                // Whitespace-only lines are skipped everywhere, so leading blank lines never
                // become the header.
                if (line.Trim().Length == 0)
                {
                    continue;
                }
                string[] cells = line.Split('\t');
                if (columns == null)
                {
                    columns = ReadHeader<T>(path, cells);
                    continue;
                }

                T row = new T();
                // The loop follows the header, not the row. Extra cells are ignored, and missing
                // ones read as "": with header "Id\tGold" and row "5", Gold stays 0.
                for (int c = 0; c < columns.Length; ++c)
                {
                    if (columns[c] == null)
                    {
                        continue;
                    }
                    string cell = c < cells.Length ? cells[c].Trim() : "";
                    // i counts raw lines, blank ones included, so i + 1 is the 1-based line in the
                    // file.
                    SetField(path, i + 1, columns[c], row, cell);
                }
                rows.Add(row);
            }
            return rows;
        }

        private static FieldInfo[] ReadHeader<T>(string path, string[] cells)
        {
            FieldInfo[] columns = new FieldInfo[cells.Length];
            for (int c = 0; c < cells.Length; ++c)
            {
                string name = cells[c].Trim();
                // No IgnoreCase flag is passed, so the header must match the field name exactly:
                // "id" does not fill Id. If two columns name the same field, the later one wins.
                columns[c] = typeof(T).GetField(name, BindingFlags.Public | BindingFlags.Instance);
                if (columns[c] == null)
                {
                    Debug.LogError("DataTable: " + path + " has column " + name + " that " + typeof(T).Name + " lacks");
                }
            }
            return columns;
        }

        private static void SetField(string path, int lineNumber, FieldInfo field, object row, string cell)
        {
            if (field.FieldType == typeof(string))
            {
                field.SetValue(row, cell);
            }
            else if (field.FieldType == typeof(int))
            {
                int value = 0;
                // A failed parse, such as "12a" or a value beyond int range, leaves value at 0.
                // The row gets 0 and the error is logged.
                if (cell.Length > 0 && !int.TryParse(cell, out value))
                {
                    Debug.LogError("DataTable: " + path + " line " + lineNumber + ", " + field.Name + " is not an integer: " + cell);
                }
                field.SetValue(row, value);
            }
            else
            {
                // A field of any other type keeps its default, and the row is still added.
                Debug.LogError("DataTable: " + field.Name + " has a type tables cannot fill: " + field.FieldType.Name);
            }
        }
    }
}
