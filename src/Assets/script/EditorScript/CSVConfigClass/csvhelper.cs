/*
 * Reads every asset under Resources/CSVConfigs into a static name-to-text table shared by all
 * derived config classes, which fetch their own text by asset name through GetStrList. Each
 * derived constructor runs this base constructor first, so every config singleton clears and
 * reloads the whole table.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CSVHelper
{
	public List<string> Crows = new List<string>();
	private string[] m_rows;
	private string[] m_str;
	public static Dictionary<string, string> m_CSVlistAll = new Dictionary<string, string> ();
	
	public CSVHelper()
	{
		m_CSVlistAll.Clear();
		Inistialize();
	}
	
	void Inistialize()
	{
        UnityEngine.Object[] csvFiles = Resources.LoadAll("CSVConfigs");
        for (int i = 0; i < csvFiles.Length; i++)
        {
            TextAsset text = csvFiles[i] as TextAsset;
            if(text)
            {
                // Assets with empty text are not stored, so GetStrList later logs them as missing
                // and returns an empty string.
                if (!string.IsNullOrEmpty(text.text))
                {
                    // Add throws if two loaded assets share a name.
                    m_CSVlistAll.Add(text.name, text.text);
                }
            }
            else
            {
                Debug.LogError("Does not exist '" + i + "' config!");
            }
        }
	}
	
	public string GetStrList(string strName)
	{
		if (m_CSVlistAll.ContainsKey (strName))
			return m_CSVlistAll [strName];
		else
		{
			Debug.LogError("Does not exist '" + strName + "'!");
			return string.Empty;
		}
	}

    /// <summary>
    /// Turns each "/p" into a newline, so "a/pb" becomes "a", a line break, then "b". Callers apply
    /// it after splitting rows on '\n', so the new breaks stay inside one cell.
    /// </summary>
    public static string Change_p2_n(string m_str)
    {
        if (m_str.Contains("/p"))
        {
            m_str = m_str.Replace("/p", "\n");
        }
        return m_str;
    }
}
