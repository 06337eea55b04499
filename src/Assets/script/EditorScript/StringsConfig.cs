/*
 * Builds a key-to-text table from the "StringsConfig" CSV, where each row is a key followed by its
 * text. Lookups fall back to "UNKNOWN" for a missing key.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class StringsConfig : CSVHelper
{
    public Dictionary<string, string> NormalStrings = new Dictionary<string, string>();

    public static StringsConfig Instance = new StringsConfig();

    private StringsConfig()
    {
        string str = GetStrList("StringsConfig");
        if (!string.IsNullOrEmpty(str))
        {
            string[] rows = str.Split('\n');
            // Unlike the other loaders, j starts at 0, so the first line is read as data too.
            for (int j = 0; j < rows.Length; j++)
            {
                rows[j] = CSVHelper.Change_p2_n(rows[j]);
                if (string.IsNullOrEmpty(rows[j]))
                {
                    continue;
                }
                string[] valus = rows[j].Split(',');
                // A row with a non-empty key but no comma throws IndexOutOfRangeException on
                // valus[1]. Cells after the second are dropped, so text cannot contain a comma.
                if (!string.IsNullOrEmpty(valus[0]) && !string.IsNullOrEmpty(valus[1]))
                {
                    // A repeated key makes Add throw. Only the value is trimmed of '\r'.
                    NormalStrings.Add(valus[0], valus[1].TrimEnd('\r'));
                }
                else
                {
                    Debug.LogError(rows[j] + " is emperty.");
                }
            }
        }
    }
    public string GetString(string str)
    {
        if(NormalStrings.ContainsKey(str))
        {
            return NormalStrings[str];
        }
        else
        {
            return "UNKNOWN";
        }
    }
}
