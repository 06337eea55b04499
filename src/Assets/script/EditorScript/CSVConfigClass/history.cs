/*
 * Reads the "HistoryConfig" CSV into quiz records keyed by m_ID: a question, the correct answer
 * and three wrong answers per row after the header. The static Instance fills the dictionary once,
 * and GetValues returns the record or null.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
public class HistoryConfigItem
{
    /// <summary>
    /// ID
    /// </summary>
    public int m_ID;
	
	/// <summary>
	/// 问题
	/// </summary>
	public string m_Question;
	
	/// <summary>
	/// 答案
	/// </summary>
	public string m_Correct;
	
	/// <summary>
	/// 答案
	/// </summary>
	public string m_Wrong1;

	/// <summary>
	/// 答案
	/// </summary>
	public string m_Wrong2;

	/// <summary>
	/// 答案
	/// </summary>
	public string m_Wrong3;

}
public class HistoryConfig : CSVHelper
{
	public Dictionary<int ,HistoryConfigItem> HistoryConfigList = new Dictionary<int ,HistoryConfigItem>();
	public static HistoryConfig Instance = new HistoryConfig();
	private HistoryConfig()
	{
		string str = GetStrList("HistoryConfig");
		if(!string.IsNullOrEmpty(str))
		{
			HistoryConfigList.Clear();
			string[] rows = str.Split('\n');           
			// j starts at 1 to skip the header; empty lines are ignored.
			for (int j = 1; j < rows.Length; j++)
			{
                rows[j] = CSVHelper.Change_p2_n(rows[j]);
                if (string.IsNullOrEmpty(rows[j]))
                {
                    continue;
                }
				// No quoting is handled, so commas inside text split cells, and a row with fewer
				// than six cells throws.
				string[] m_str = rows[j].Split(',');
				HistoryConfigItem item = new HistoryConfigItem();
				
                int.TryParse(m_str[0], out item.m_ID);
				item.m_Question = m_str[1];
				item.m_Correct = m_str[2];
				item.m_Wrong1 = m_str[3];
				item.m_Wrong2 = m_str[4];
				// Removes the '\r' a CRLF line ending leaves on the last cell.
				item.m_Wrong3 = m_str[5].TrimEnd('\r');
				
				// A repeated ID makes Add throw.
				HistoryConfigList.Add(item.m_ID, item);
			}
		}
	}
	
    public HistoryConfigItem GetValues(int str)
    {
		if(HistoryConfigList.ContainsKey(str))
			return HistoryConfigList[str];
        return null;
    }
}
