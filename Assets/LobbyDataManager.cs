using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// Serves the game's data sheets. Each sheet ships as a tab-separated file in Resources/Sheets,
/// named after the sheet: a header row of column names, then a row per entry; a list is written
/// as [1,2,3].
/// </summary>
public class LobbyDataManager : Singleton<LobbyDataManager>
{
    public readonly Parsing pParsing = new Parsing();

    /// <summary>
    /// Hands the sheet's rows to callback, each a map from column name to text. The sheets need no
    /// option, so callers pass null.
    /// </summary>
    public void GetMValue(string sheetName, object option, Action<List<Dictionary<string, object>>> callback)
    {
        var rows = new List<Dictionary<string, object>>();
        TextAsset sheet = Resources.Load<TextAsset>("Sheets/" + sheetName);
        if (sheet == null)
            Debug.LogError("No data sheet " + sheetName);
        else
        {
            string[] lines = sheet.text.Split('\n').Select(line => line.TrimEnd('\r')).Where(line => line.Length > 0).ToArray();
            string[] header = lines[0].Split('\t');
            foreach (string line in lines.Skip(1))
            {
                string[] cells = line.Split('\t');
                var row = new Dictionary<string, object>();
                for (int i = 0; i < header.Length; i++)
                    row[header[i]] = i < cells.Length ? cells[i] : "";
                rows.Add(row);
            }
        }
        callback(rows);
    }
}

/// <summary>
/// Writes a sheet row as the JSON object that JsonUtility reads: numbers and lists as they are,
/// other text as strings.
/// </summary>
public class Parsing
{
    public string Make_JsonFormat(Dictionary<string, object> row)
    {
        var json = new StringBuilder("{");
        foreach (KeyValuePair<string, object> cell in row)
        {
            if (json.Length > 1)
                json.Append(',');
            string text = Convert.ToString(cell.Value, CultureInfo.InvariantCulture).Trim();
            bool number = double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out _);
            json.Append(System.Text.Json.JsonSerializer.Serialize(cell.Key)).Append(':')
                .Append(number || text.StartsWith("[") ? text : System.Text.Json.JsonSerializer.Serialize(text));
        }
        return json.Append('}').ToString();
    }
}
