/*
 * Hero.Myhero is one shared object that keeps the client's copy of the player's role, filled from
 * the server at login. GetSP adds the stamina earned while offline. RefreshItem applies a purchase
 * or reward, and CalculateBeforeSave records the result of a finished stage. save pushes progress
 * to the server, and serverReturn resets the menu markers. Each method that changes server-side
 * data sends its request through PhotonGame.Instance, and skips the request when no instance
 * exists.
 */
using System.Collections.Generic;
using UnityEngine;
using CGProtocol;

//玩家角色数据 (服务器角色的客户端副本)
public class Hero
{
	public static Hero Myhero = new Hero();

	//登录, 服务器返回
	public int m_roleID;
	public bool m_haveConnected;
	public bool m_GettedRoledata0;
	public bool m_GettedRoledata1;
	public bool m_GettedSP;
	public string m_Buyitembill = string.Empty;

	//体力, 道具
	public int m_SP;
	public int m_SPCD;
	public long m_OnLineTime;
	public long m_OffLineTime;
	public int m_itemNum;
	public int m_UsedHelp;
	public int m_HaveReminded;
	public int m_FirstWheel;

	//进度: 题型 -> 关卡 -> 最好成绩, -1 为未解锁
	public Dictionary<int, Dictionary<int, int>> m_CorrectNumberList = new Dictionary<int, Dictionary<int, int>>();
	public List<int> m_TixingUnlock = new List<int>();
	public int m_TixingToStart;
	public int m_TiXingToUnlock;
	public int m_CurrentStage;
	public int m_SelectedStage;

	//界面状态
	public int m_ShowStage;
	public int m_ShowStar = -1;
	public int m_ShowUnlock = -1;
	public bool m_isUnlockNew;
	public bool m_isUnlockNewType;
	public bool m_isReturn;
	public int m_isSceneIN;
	public GameObject m_lastBtn;

	//遥控器, 手柄
	public bool m_Canpress_xiaomi = true;
	public int m_JoystickConnected;
	public bool m_NibiruReturn;

	//各题型第一关在角色数据中的位置
	private static roleDataLocate[] m_TixingLocate =
	{
		roleDataLocate.Enjoy, roleDataLocate.Encyclopedia, roleDataLocate.Music, roleDataLocate.History,
		roleDataLocate.Game, roleDataLocate.Dongman, roleDataLocate.Sports
	};

	//离线期间恢复的体力: 每 300 秒 1 点, 上限 100
	public void GetSP()
	{
		// The time away is online minus offline, and a negative value counts as zero. For example,
		// 1000 s away gives 1000/300 = 3 points, but with m_SP at 98 the gain is capped to 2. Only
		// the gain is sent to the server. The countdown becomes 300 − 1000%300 = 200. It is left
		// unchanged when SP is already 100 or more.
		long m_away = m_OnLineTime - m_OffLineTime;
		if (m_away < 0)
		{
			m_away = 0;
		}
		int m_gain = (int) (m_away / 300);
		if (m_gain > 100 - m_SP)
		{
			m_gain = 100 - m_SP;
		}
		if (m_gain > 0)
		{
			m_SP += m_gain;
			if (PhotonGame.Instance)
			{
				PhotonGame.Instance.Request_changeRoleSP(m_gain);
			}
		}
		if (m_SP < 100)
		{
			m_SPCD = 300 - (int) (m_away % 300);
		}
	}

	//购买或奖励所得
	public void RefreshItem(int m_id, int m_count, bool m_bValue)
	{
		// Ids 100–102 add items and ids 200–202 add SP. Id 300 unlocks the category at
		// m_TiXingToUnlock, which must already be set and must index an existing m_TixingUnlock
		// entry. RefreshSPHandle fires for every id, including ids that match none of these cases.
		if (m_id >= 100 && m_id <= 102)
		{
			m_itemNum += m_count;
		}
		else if (m_id >= 200 && m_id <= 202)
		{
			m_SP += m_count;
		}
		else if (m_id == 300)
		{
			m_TixingUnlock[m_TiXingToUnlock] = 1;
			if (PhotonGame.Instance)
			{
				PhotonGame.Instance.Request_UnlockNewTixing(m_TiXingToUnlock);
			}
		}
		if (GameControl.RefreshSPHandle != null)
		{
			GameControl.RefreshSPHandle();
		}
	}

	//一关结束: 记录最好成绩, 全对解锁下一关
	public void CalculateBeforeSave(int m_correct)
	{
		// The indexer throws KeyNotFoundException if the category or stage is missing. A new best
		// score is sent to the server slot m_TixingLocate[category] + stage, so stage 3 of a
		// category whose first slot is L goes to slot L+3.
		Dictionary<int, int> m_stages = m_CorrectNumberList[m_TixingToStart];
		if (m_correct > m_stages[m_CurrentStage])
		{
			m_stages[m_CurrentStage] = m_correct;
			m_ShowStar = m_CurrentStage;
			if (PhotonGame.Instance)
			{
				PhotonGame.Instance.Request_GameEndReturn((roleDataLocate) ((int) m_TixingLocate[m_TixingToStart] + m_CurrentStage), m_correct);
			}
		}
		// Ten or more correct answers unlock the next stage only while it is still locked (below
		// 0), and m_ShowUnlock marks it. Stage 9 has no next stage, so it raises m_isUnlockNew
		// instead.
		if (m_correct >= 10)
		{
			if (m_CurrentStage < 9)
			{
				if (m_stages[m_CurrentStage + 1] < 0)
				{
					m_stages[m_CurrentStage + 1] = 0;
					m_ShowUnlock = m_CurrentStage + 1;
				}
			}
			else
			{
				m_isUnlockNew = true;
			}
		}
	}

	//保存进度, 离线时间从此刻算起
	public void save()
	{
		if (PhotonGame.Instance)
		{
			PhotonGame.Instance.Request_SaveRoledata();
			PhotonGame.Instance.RefreshOfflineTime();
		}
	}

	//角色数据已读取, 进入菜单前
	public void serverReturn()
	{
		m_ShowStage = 0;
		m_ShowStar = -1;
		m_ShowUnlock = -1;
	}
}
