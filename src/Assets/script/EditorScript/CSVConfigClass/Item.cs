/*
 * Loads the "ItemConfig" CSV text into ItemConfigItem rows keyed by m_index. The rows come from
 * CSVHelper's table and are parsed once, when the static Instance is created; GetValues returns a
 * row, or null for an unknown index.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
public class ItemConfigItem
{
    /// <summary>
    /// 当前冒险岛
    /// </summary>
    public int m_index;
	
	/// <summary>
	/// 充值SP
	/// </summary>
	public int m_SP;
	
	/// <summary>
	/// 购买道具
	/// </summary>
	public int m_item;

}
public class ItemConfig : CSVHelper
{
	public Dictionary<int ,ItemConfigItem> ItemConfigList = new Dictionary<int ,ItemConfigItem>();
	public static ItemConfig Instance = new ItemConfig();
	private ItemConfig()
	{
		string str = GetStrList("ItemConfig");
		if(!string.IsNullOrEmpty(str))
		{
			ItemConfigList.Clear();
			
			string[] rows = str.Split('\n');           
			// j starts at 1 to skip the header line.
			for (int j = 1; j < rows.Length; j++)
			{
                rows[j] = CSVHelper.Change_p2_n(rows[j]);
                if (string.IsNullOrEmpty(rows[j]))
                {
                    continue;
                }
				string[] m_str = rows[j].Split(',');
				ItemConfigItem item = new ItemConfigItem();
				
				int.TryParse(m_str[0], out item.m_index);
				// Column 1 goes to m_item and column 2 to m_SP, which is the reverse of the field
				// order above. A cell that fails to parse leaves 0, and a row with fewer than
				// three cells throws IndexOutOfRangeException.
				int.TryParse(m_str[1], out item.m_item);
				int.TryParse(m_str[2], out item.m_SP);
				
				// Add throws on a repeated index, so every data row needs a distinct first cell.
				ItemConfigList.Add(item.m_index, item);
			}
		}
	}
	
    public ItemConfigItem GetValues(int str)
    {
		if(ItemConfigList.ContainsKey(str))
			return ItemConfigList[str];
        return null;
    }
}
