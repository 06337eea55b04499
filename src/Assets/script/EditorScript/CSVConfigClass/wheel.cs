/*
 * Loads the "HappyWheelItemConfig" CSV into WheelConfigItem rows keyed by the number in their
 * first cell. Every cell of the row is kept as a raw string for callers to read.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class WheelConfigItem
{
	/// <summary>
	/// 类型
	/// </summary>
	public int Tixing;
	/// <summary>
	/// Holds all cells of the row, including the first at index 0. The last cell may still end in
	/// '\r' on CRLF files, since nothing trims it.
	/// </summary>
	public string[] m_items;
}

public class WheelConfig : CSVHelper
{

    public Dictionary<int, WheelConfigItem> WheelConfigList = new Dictionary<int, WheelConfigItem>();
    public static WheelConfig Instance = new WheelConfig();

    private WheelConfig()
    {
        string str = GetStrList("HappyWheelItemConfig");
        if (!string.IsNullOrEmpty(str))
        {
            WheelConfigList.Clear();
            string[] rows = str.Split('\n');
            for (int j = 1; j < rows.Length; j++)
            {
                rows[j] = CSVHelper.Change_p2_n(rows[j]);
                if (string.IsNullOrEmpty(rows[j]))
                {
                    continue;
                }
                string[] m_str = rows[j].Split(',');
                WheelConfigItem item = new WheelConfigItem();
                int.TryParse(m_str[0], out item.Tixing);
				item.m_items = m_str;
                // Keyed by Tixing, so two rows with the same first value make Add throw, and rows
                // whose first cell does not parse share key 0.
                WheelConfigList.Add(item.Tixing, item);
            }
        }
    }
    public WheelConfigItem GetValues(int str)
    {
        if (WheelConfigList.ContainsKey(str))
            return WheelConfigList[str];
        return null;
    }
}
