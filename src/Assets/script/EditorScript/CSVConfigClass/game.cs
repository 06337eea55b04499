/*
 * Holds two loaders with identical quiz layouts: EnjoyConfig reads the "EnjoyConfig" CSV and
 * GameConfig reads the "GameConfig" CSV. Each turns every row after the header into a record of
 * ID, question, correct answer and three wrong answers, keyed by ID. Each builds its dictionary
 * once when its static Instance is created, and each GetValues returns null for a missing ID.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
public class EnjoyConfigItem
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
public class EnjoyConfig : CSVHelper
{
	public Dictionary<int ,EnjoyConfigItem> EnjoyConfigList = new Dictionary<int ,EnjoyConfigItem>();
	public static EnjoyConfig Instance = new EnjoyConfig();
	private EnjoyConfig()
	{
		string str = GetStrList("EnjoyConfig");
		if(!string.IsNullOrEmpty(str))
		{
			EnjoyConfigList.Clear();
			string[] rows = str.Split('\n');           
			// Starting at 1 skips the header line.
			for (int j = 1; j < rows.Length; j++)
			{
                rows[j] = CSVHelper.Change_p2_n(rows[j]);
                if (string.IsNullOrEmpty(rows[j]))
                {
                    continue;
                }
				// Splitting ignores quotes, so cell text cannot contain commas, and a row needs
				// six cells.
				string[] m_str = rows[j].Split(',');
				EnjoyConfigItem item = new EnjoyConfigItem();
				
                int.TryParse(m_str[0], out item.m_ID);
				item.m_Question = m_str[1];
				item.m_Correct = m_str[2];
				item.m_Wrong1 = m_str[3];
				item.m_Wrong2 = m_str[4];
				// Strips the '\r' that CRLF line endings leave on the last cell.
				item.m_Wrong3 = m_str[5].TrimEnd('\r');
				
				// Repeated IDs make Add throw.
				EnjoyConfigList.Add(item.m_ID, item);
			}
		}
	}
	
    public EnjoyConfigItem GetValues(int str)
    {
		if(EnjoyConfigList.ContainsKey(str))
			return EnjoyConfigList[str];
        return null;
    }
}

public class GameConfigItem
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
public class GameConfig : CSVHelper
{
	public Dictionary<int ,GameConfigItem> GameConfigList = new Dictionary<int ,GameConfigItem>();
	public static GameConfig Instance = new GameConfig();
	private GameConfig()
	{
		string str = GetStrList("GameConfig");
		if(!string.IsNullOrEmpty(str))
		{
			GameConfigList.Clear();
			string[] rows = str.Split('\n');           
			// Starting at 1 skips the header line; empty lines are passed over.
			for (int j = 1; j < rows.Length; j++)
			{
                rows[j] = CSVHelper.Change_p2_n(rows[j]);
                if (string.IsNullOrEmpty(rows[j]))
                {
                    continue;
                }
				// A row must have at least six comma-separated cells, and no cell may contain a
				// comma.
				string[] m_str = rows[j].Split(',');
				GameConfigItem item = new GameConfigItem();
				
                int.TryParse(m_str[0], out item.m_ID);
				item.m_Question = m_str[1];
				item.m_Correct = m_str[2];
				item.m_Wrong1 = m_str[3];
				item.m_Wrong2 = m_str[4];
				// Only the final cell can end in '\r' from CRLF text.
				item.m_Wrong3 = m_str[5].TrimEnd('\r');
				
				// A duplicate ID makes Add throw; an ID cell that does not parse becomes key 0.
				GameConfigList.Add(item.m_ID, item);
			}
		}
	}
	
    public GameConfigItem GetValues(int str)
    {
		if(GameConfigList.ContainsKey(str))
			return GameConfigList[str];
        return null;
    }
}
