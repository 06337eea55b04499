/*
 * Parses the "HumenSoundsConfig" CSV into records keyed by m_ID. In the same pass it sorts each
 * row's m_SoundID into one of four lists according to its m_YesOrNo and m_Sex values. The lists
 * and the dictionary are filled once, when the static Instance is created.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
public class HumenSoundsConfigItem
{
    /// <summary>
    /// ID
    /// </summary>
    public int m_ID;
	
	/// <summary>
	/// 是否正确
	/// </summary>
	public int m_YesOrNo;
	
	/// <summary>
	/// Sex
	/// </summary>
	public int m_Sex;
	
	/// <summary>
	/// SoundID
	/// </summary>
	public int m_SoundID;

}
public class HumenSoundsConfig : CSVHelper
{
	public Dictionary<int ,HumenSoundsConfigItem> HumenSoundsConfigList = new Dictionary<int ,HumenSoundsConfigItem>();
	
	/// <summary>
	/// The names follow the branch below. m_2_1 holds sound IDs with m_YesOrNo 2 and m_Sex 1, m_2_2
	/// holds m_YesOrNo 2 with any other sex, and the m_3 lists take every other m_YesOrNo value.
	/// </summary>
	public List<int> m_2_1_List = new List<int>();

	public List<int> m_2_2_List = new List<int>();
	
	public List<int> m_3_1_List = new List<int>();

	public List<int> m_3_2_List = new List<int>();
	
	public static HumenSoundsConfig Instance = new HumenSoundsConfig();
	private HumenSoundsConfig()
	{
		string str = GetStrList("HumenSoundsConfig");
		if(!string.IsNullOrEmpty(str))
		{
			HumenSoundsConfigList.Clear();
			m_2_1_List.Clear();
			m_2_2_List.Clear();
			m_3_1_List.Clear();
			m_3_2_List.Clear();
			
			string[] rows = str.Split('\n');           
			for (int j = 1; j < rows.Length; j++)
			{
                rows[j] = CSVHelper.Change_p2_n(rows[j]);
                if (string.IsNullOrEmpty(rows[j]))
                {
                    continue;
                }
				string[] m_str = rows[j].Split(',');
				HumenSoundsConfigItem item = new HumenSoundsConfigItem();
				
				int.TryParse(m_str[0], out item.m_ID);
				int.TryParse(m_str[1], out item.m_YesOrNo);
				int.TryParse(m_str[2], out item.m_Sex);
				int.TryParse(m_str[3], out item.m_SoundID);
				
				// A repeated ID makes Add throw before the sound ID reaches any list.
				HumenSoundsConfigList.Add(item.m_ID, item);
				// Any m_YesOrNo other than 2, including 0 from a cell that failed to parse, goes
				// to the 3 lists. For example, row "5,2,1,21003" adds 21003 to m_2_1_List, and
				// "6,1,2,31004" adds 31004 to m_3_2_List.
				if(item.m_YesOrNo == 2)
				{
					if(item.m_Sex == 1)
					{//男孩
						m_2_1_List.Add(item.m_SoundID);
					}
					else
					{//女孩
						m_2_2_List.Add(item.m_SoundID);
					}
				}
				else
				{
					if(item.m_Sex == 1)
					{//男孩
						m_3_1_List.Add(item.m_SoundID);
					}
					else
					{//女孩
						m_3_2_List.Add(item.m_SoundID);
					}
				}
			}
		}
	}
	
    public HumenSoundsConfigItem GetValues(int str)
    {
		if(HumenSoundsConfigList.ContainsKey(str))
			return HumenSoundsConfigList[str];
        return null;
    }
}
