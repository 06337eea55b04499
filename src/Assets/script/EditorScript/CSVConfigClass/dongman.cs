/*
 * Parses the "DongmanConfig" CSV into quiz records keyed by m_ID; each row holds a question, the
 * correct answer and three wrong answers. The static Instance builds the dictionary once, and
 * GetValues returns a record or null.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
public class DongmanConfigItem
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
public class DongmanConfig : CSVHelper
{
	public Dictionary<int ,DongmanConfigItem> DongmanConfigList = new Dictionary<int ,DongmanConfigItem>();
	public static DongmanConfig Instance = new DongmanConfig();
	private DongmanConfig()
	{
		string str = GetStrList("DongmanConfig");
		if(!string.IsNullOrEmpty(str))
		{
			DongmanConfigList.Clear();
			string[] rows = str.Split('\n');           
			// j starts at 1 to skip the header line, and blank lines are dropped after the "/p"
			// conversion.
			for (int j = 1; j < rows.Length; j++)
			{
                rows[j] = CSVHelper.Change_p2_n(rows[j]);
                if (string.IsNullOrEmpty(rows[j]))
                {
                    continue;
                }
				// Cells are split on every comma with no quoting, so question and answer text
				// cannot contain a comma. Each row needs at least six cells.
				string[] m_str = rows[j].Split(',');
				DongmanConfigItem item = new DongmanConfigItem();
				
                int.TryParse(m_str[0], out item.m_ID);
				item.m_Question = m_str[1];
				item.m_Correct = m_str[2];
				item.m_Wrong1 = m_str[3];
				item.m_Wrong2 = m_str[4];
				// Only the last cell can carry the '\r' of a CRLF line ending, so only it is
				// trimmed.
				item.m_Wrong3 = m_str[5].TrimEnd('\r');
				
				// A repeated ID makes Add throw.
				DongmanConfigList.Add(item.m_ID, item);
			}
		}
	}
	
    public DongmanConfigItem GetValues(int str)
    {
		if(DongmanConfigList.ContainsKey(str))
			return DongmanConfigList[str];
        return null;
    }
}
