/*
 * A singleton menu page that shows question types on a horizontal scroll view. Start_Game opens
 * either stage select or this panel, then calls SetData. SetData keeps a lock over every entry
 * whose Hero.Myhero.m_TixingUnlock value is not 1, and animates the removal of a newly unlocked
 * lock. Each frame, Update shows or hides the edge arrows and turns a selected Table_N object into
 * a SpringPanel scroll to page N. The SP labels refresh through GameControl.RefreshSPHandle.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UI_TixingPanel : MonoBehaviour
{
    #region singleton instance
    public static UI_TixingPanel Instance;

    void Awake()
    {
        Instance = this;
        // m_IsShow mirrors the root's active state in the scene, so other panels that read it
        // before the first SetShow see the real state.
        if (m_UIroot.activeSelf)
        {
            m_IsShow = true;
        }
        else
        {
            m_IsShow = false;
        }
        UIpanelLoad.m_broadcastStart += Start_Game;
        GameControl.RefreshSPHandle += RefreshSPdata;
    }

    void OnDestroy()
    {
        UIpanelLoad.m_broadcastStart -= Start_Game;
        GameControl.RefreshSPHandle -= RefreshSPdata;
    }
    #endregion singleton instance

    #region attribute get/set

    public bool m_IsShow
    {
        get;
        set;
    }
    #endregion attribute get/set

    #region ui data
    public GameObject m_UIroot;

    public UIScrollBar m_ScrollBar;
    public GameObject[] m_LockSprite;

    public GameObject[] m_TableList;

    public GameObject m_SPCountGO;
    public UILabel m_lb_SPCD;
    public UILabel m_lb_SP;

    public GameObject m_Larrow;
    public GameObject m_Rarrow;

    public GameObject m_ScrollView;

    public GameObject m_unlockEffect;

    public GameObject m_LR_L;
    public GameObject m_LR_R;
    #endregion ui data

    /// <summary>
    /// When true, the next SetData resets the scroll bar to 0 and then clears this flag.
    /// </summary>
    public bool m_ifIni;
    public bool m_isTaizi;//是否是从提问页返回
    /// <summary>
    /// Gates all of Update; SetShow or _SetReturn sets it to true.
    /// </summary>
    public bool m_canrefresh;

    private void Start_Game()
    {
        m_LR_L.SetActive(false);
        m_LR_R.SetActive(false);
        GameControl.Instance.CheckSP();

        // Btn_tiliEnter sets m_ShowStage to 1 before returning to "Game_Main"; it is used here and
        // then reset to 0.
        if (Hero.Myhero.m_ShowStage > 0)
        {
            GameUIControl.Instance.SetStatus(GameUIControl.UIpanelType.UI_stageselect);
            Hero.Myhero.m_ShowStage = 0;
        }
        else
        {
            GameUIControl.Instance.SetStatus(GameUIControl.UIpanelType.UI_TixingPanel);
        }
        // Forces the scroll bar reset in the SetData call below.
        m_ifIni = true;
        UICamera.selectedObject = m_TableList[0];

        SetData();
    }

    void Update()
    {
        if (!m_canrefresh) return;
        // Arrow thresholds on the scroll view's local x: at -400 or more only the right arrow
        // shows, at -7720 or less only the left arrow shows, and otherwise both show.
        if (m_ScrollView.transform.localPosition.x >= -400)
        {
            m_Larrow.SetActive(false);
            m_Rarrow.SetActive(true);
        }
        else if (m_ScrollView.transform.localPosition.x <= -7720)
        {
            m_Rarrow.SetActive(false);
            m_Larrow.SetActive(true);
        }
        else
        {
            m_Larrow.SetActive(true);
            m_Rarrow.SetActive(true);
        }
        // Focus tracking pauses while a message box is open.
        if (!UI_MessageBox.Instance.m_IsShow)
        {
            if (UICamera.selectedObject != null)
            {
                // Names Table_0 through Table_6 map to pages 0 through 6, and any other name
                // leaves the scroll where it is. For example, selecting Table_3 targets x = -4266.
                if (UICamera.selectedObject.name == "Table_0")
                {
                    TurnToSelect(0);
                }
                else if (UICamera.selectedObject.name == "Table_1")
                {
                    TurnToSelect(1);
                }
                else if (UICamera.selectedObject.name == "Table_2")
                {
                    TurnToSelect(2);
                }
                else if (UICamera.selectedObject.name == "Table_3")
                {
                    TurnToSelect(3);
                }
                else if (UICamera.selectedObject.name == "Table_4")
                {
                    TurnToSelect(4);
                }
                else if (UICamera.selectedObject.name == "Table_5")
                {
                    TurnToSelect(5);
                }
                else if (UICamera.selectedObject.name == "Table_6")
                {
                    TurnToSelect(6);
                }
            }
            else
            {
                // If nothing is selected, focus goes back to the entry for
                // Hero.Myhero.m_TixingToStart, which must be a valid index into m_TableList.
                UICamera.selectedObject = m_TableList[Hero.Myhero.m_TixingToStart];
            }
        }
    }

    #region public functions
    public void SetShow(bool m_bValue)
    {
        // The return flag on Hero.Myhero forces the scroll bar reset at the next SetData.
        if (Hero.Myhero.m_isReturn)
        {
            m_ifIni = true;
        }
        if (m_UIroot.activeSelf != m_bValue)
        {
            m_UIroot.SetActive(m_bValue);
        }
        if (m_bValue)
        {
            m_IsShow = true;
            // On this path the scroll moves at once, and _SetReturn does the lock refresh, hides
            // stage select and restores focus 0.2 s later. The flag is cleared so this happens
            // only once.
            if (m_isTaizi)
            {
                TurnToSelect(Hero.Myhero.m_TixingToStart);
                Invoke("_SetReturn", 0.2F);
                m_isTaizi = false;
            }
            else
            {
                m_canrefresh = true;
                UICamera.selectedObject = m_TableList[Hero.Myhero.m_TixingToStart];
            }
            // Every show resets the selected stage to 0, which UI_stageselect.setDef later uses as
            // its focus index.
            Hero.Myhero.m_SelectedStage = 0;
        }
        else
        {
            m_IsShow = false;
        }
    }

    public void RefreshSPdata()
    {
        m_lb_SP.text = Hero.Myhero.m_SP.ToString();
        // GameControl.SetSPCDData returns the countdown text for the stored SP cooldown value.
        m_lb_SPCD.text = GameControl.Instance.SetSPCDData(Hero.Myhero.m_SPCD);
        CheckSP();
    }

    public void CheckSP()
    {
        // The countdown object shows only below 100 SP: at 99 it shows, and at 100 it is hidden.
        if (Hero.Myhero.m_SP<100)
        {
            m_SPCountGO.SetActive(true);
        }
        else
        {
            m_SPCountGO.SetActive(false);
        }
    }

    public void SetData()
    {
        if (m_ifIni)
        {
            m_ScrollBar.value = 0;
            m_ifIni = false;
        }
        // The loop walks m_TixingUnlock, so m_LockSprite needs at least as many entries. Every
        // lock is shown first, so only entries equal to 1 get their lock hidden.
        for (int i = 0; i < Hero.Myhero.m_TixingUnlock.Count; i++)
        {
            m_LockSprite[i].SetActive(true);
            if (Hero.Myhero.m_TixingUnlock[i] == 1)
            {

                // If the newly unlocked entry is also the current one, it keeps its lock for now,
                // and _UnlockNew removes it after one second with an effect.
                if (Hero.Myhero.m_isUnlockNewType && (Hero.Myhero.m_TixingToStart == i))
                {
                    m_LockSprite[i].SetActive(true);
                    StartCoroutine(_UnlockNew(i));
                }
                else
                {
                    m_LockSprite[i].SetActive(false);
                }
            }
        }
    }

    public void TurnToSelect(int m_index)
    {
        // The target is only changed when it differs, so Update calling this every frame does not
        // restart the spring. For example, page 2 targets x = -2844.
        if (m_ScrollView.GetComponent<SpringPanel>().target.x != -1422 * m_index)
        {
            m_ScrollView.GetComponent<SpringPanel>().target = new Vector3(-1422 * m_index, 0, 0);
            m_ScrollView.GetComponent<SpringPanel>().enabled = true;
        }

    }

    private void _SetReturn()
    {
        SetData();
        if ((UI_stageselect.Instance != null) && (UI_stageselect.Instance.m_IsShow))
        {
            UI_stageselect.Instance.SetShow(false);
        }
        UICamera.selectedObject = m_TableList[Hero.Myhero.m_TixingToStart];
        // Sets the target directly, without the equality check that TurnToSelect uses.
        m_ScrollView.GetComponent<SpringPanel>().target = new Vector3(-1422 * Hero.Myhero.m_TixingToStart, 0, 0);
        m_ScrollView.GetComponent<SpringPanel>().enabled = true;
        // Update's arrow and focus handling starts only now, after the return setup is done.
        m_canrefresh = true;
    }

    public void UnlockTixing(int m_in)
    {
        // The effect is spawned at the lock sprite's world position and given unit scale.
        GameObject newFireworkEffect = Instantiate(m_unlockEffect, m_LockSprite[m_in].transform.position, Quaternion.identity) as GameObject;
        newFireworkEffect.transform.localScale = Vector3.one;
    }

    IEnumerator _UnlockNew(int index)
    {
        yield return new WaitForSeconds(1.0f);
        // The flag is cleared before the effect plays, so later SetData calls hide this lock
        // straight away.
        Hero.Myhero.m_isUnlockNewType = false;
        UnlockTixing(index);
        m_LockSprite[index].SetActive(false);
        GameSounds.Instance.PlaySound("SE_1040");
    }
    #endregion public functions
}
