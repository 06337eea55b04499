/*
 * Loads the "Item_Config" CSV the same way: it skips the header line, maps each later row to an
 * Item_datas keyed by m_ID, and GetValues returns null for unknown IDs.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
public class Item_datas
{
    /// <summary>
    /// ID
    /// </summary>
    public int m_ID;
	
	/// <summary>
	/// 充值金额
	/// </summary>
	public int m_Price;
	
	/// <summary>
	/// 充值天朝币
	/// </summary>
	public int m_ItemNum;
	
	public string m_Title;

}
public class Item_Config : CSVHelper
{
	public Dictionary<int ,Item_datas> ItemConfigList = new Dictionary<int ,Item_datas>();
	public static Item_Config Instance = new Item_Config();
	private Item_Config()
	{
		string str = GetStrList("Item_Config");
		if(!string.IsNullOrEmpty(str))
		{
			ItemConfigList.Clear();
			string[] rows = str.Split('\n');           
			for (int j = 1; j < rows.Length; j++)
			{
                rows[j] = CSVHelper.Change_p2_n(rows[j]);
                if (string.IsNullOrEmpty(rows[j]))
                {
                    continue;
                }
				string[] m_str = rows[j].Split(',');
				Item_datas item = new Item_datas();
				
				int.TryParse(m_str[0], out item.m_ID);
				// Column 1 is m_ItemNum and column 2 is m_Price, not the declaration order.
				// int.TryParse leaves 0 on text it cannot read.
				int.TryParse(m_str[1], out item.m_ItemNum);
				int.TryParse(m_str[2], out item.m_Price);
				// Rows were split on '\n', so a CRLF file leaves '\r' on the last cell, which this
				// strips. The title is the fourth cell, so a row needs at least four cells.
				item.m_Title = m_str[3].TrimEnd('\n').TrimEnd('\r');
				
				// A repeated ID makes Add throw.
				ItemConfigList.Add(item.m_ID, item);
			}
		}
	}
	
    public Item_datas GetValues(int str)
    {
		if(ItemConfigList.ContainsKey(str))
			return ItemConfigList[str];
        return null;
    }
}
