/*
 * Loads the "MusicConfig" CSV into quiz records keyed by m_ID, each with a question, the correct
 * answer and three wrong answers. The dictionary is built once by the static Instance, and
 * GetValues returns null for unknown IDs.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
public class MusicConfigItem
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
public class MusicConfig : CSVHelper
{
	public Dictionary<int ,MusicConfigItem> MusicConfigList = new Dictionary<int ,MusicConfigItem>();
	public static MusicConfig Instance = new MusicConfig();
	private MusicConfig()
	{
		string str = GetStrList("MusicConfig");
		if(!string.IsNullOrEmpty(str))
		{
			MusicConfigList.Clear();
			string[] rows = str.Split('\n');           
			// Skips the header at index 0 and any empty line.
			for (int j = 1; j < rows.Length; j++)
			{
                rows[j] = CSVHelper.Change_p2_n(rows[j]);
                if (string.IsNullOrEmpty(rows[j]))
                {
                    continue;
                }
				// Cells are split on bare commas, so text cannot contain one, and six cells are
				// required.
				string[] m_str = rows[j].Split(',');
				MusicConfigItem item = new MusicConfigItem();
				
                int.TryParse(m_str[0], out item.m_ID);
				item.m_Question = m_str[1];
				item.m_Correct = m_str[2];
				item.m_Wrong1 = m_str[3];
				item.m_Wrong2 = m_str[4];
				// The '\r' from CRLF endings can only be on this last cell.
				item.m_Wrong3 = m_str[5].TrimEnd('\r');
				
				// Duplicate IDs make Add throw.
				MusicConfigList.Add(item.m_ID, item);
			}
		}
	}
	
    public MusicConfigItem GetValues(int str)
    {
		if(MusicConfigList.ContainsKey(str))
			return MusicConfigList[str];
        return null;
    }
}
