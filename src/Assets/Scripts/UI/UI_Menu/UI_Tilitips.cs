/*
 * A singleton popup that offers buy items. Showing it fills the labels and item rows, pauses
 * UI_GamePanel counting, saves the current UI selection in Hero.Myhero.m_lastBtn, and puts focus
 * on the first buy item. Hiding it gives focus and counting back to UI_GamePanel when one exists;
 * otherwise it reopens a menu panel. The start broadcast hides it, and Btn_tiliEnter reads
 * m_TryStageID from it.
 */
using UnityEngine;

public class UI_Tilitips : MonoBehaviour 
{
    #region singleton instance
    public static UI_Tilitips Instance;
    void Awake()
    {
        Instance = this;

        UIpanelLoad.m_broadcastStart += Start_Game;
    }

    void OnDestroy()
    {
        UIpanelLoad.m_broadcastStart -= Start_Game;
    }
    #endregion singleton instance

    #region ui data
    public GameObject m_UIroot;

    public UILabel m_Titlelabel;
    public UILabel m_Btnlabel;
    public Btn_tiliEnter m_tilienter;

    public BuytipsItem[] m_BuyItemList;

    /// <summary>
    /// The stage id that is copied into Hero.Myhero.m_SelectedStage when the enter button starts
    /// play.
    /// </summary>
    public int m_TryStageID;

    public UILabel m_weixin1;
    public UILabel m_weixin2;
    public UILabel m_weixin3;
    #endregion ui data

    private void Start_Game()
    {
        SetShow(false,true);
    }

    #region public functions
    /// <summary>
    /// m_isForceEnter only chooses which label text SetData uses, and it defaults to true.
    /// </summary>
    public void SetShow(bool m_bValue,bool m_isForceEnter = true)
    {
        if (m_UIroot.activeSelf != m_bValue)
        {
            m_UIroot.SetActive(m_bValue);
        }
        if (m_bValue)
        {
            SetData(m_isForceEnter);
            if (UI_GamePanel.Instance != null)
            {
                UI_GamePanel.Instance.m_CanCounting = false;
            }
            Hero.Myhero.m_lastBtn = UICamera.selectedObject;
            // m_BuyItemList must contain at least one entry.
            UICamera.selectedObject = m_BuyItemList[0].gameObject;
        }
        else
        {
            if (UI_GamePanel.Instance != null)
            {
                UICamera.selectedObject = UI_GamePanel.Instance.m_QuestionItemList[0].gameObject;
                UI_GamePanel.Instance.m_canpress = true;
                UI_GamePanel.Instance.m_CanCounting = true;
            }
            else
            {
                // When both panels are hidden, only UI_TixingPanel opens: its SetShow sets
                // m_IsShow, so the second test then fails.
                if ((UI_TixingPanel.Instance != null) && (!UI_TixingPanel.Instance.m_IsShow) && (!UI_stageselect.Instance.m_IsShow))
                {
                    UI_TixingPanel.Instance.SetShow(true);
                }
                if ((UI_stageselect.Instance != null) && (!UI_stageselect.Instance.m_IsShow) && (!UI_TixingPanel.Instance.m_IsShow))
                {
                    UI_stageselect.Instance.SetShow(true);
                }
            }
        }
    }

    private void SetData(bool m_forceenter)
    {
        // The forced variant fills three text lines. The other variant moves lbl_weixin2 and
        // lbl_weixin3 up one line and leaves the third label empty.
        if (m_forceenter)
        {
            m_Titlelabel.text = StringsConfig.Instance.GetString("lbl_weixinlable_1");
            m_weixin1.text = StringsConfig.Instance.GetString("lbl_weixin1");
            m_weixin2.text = StringsConfig.Instance.GetString("lbl_weixin2");
            m_weixin3.text = StringsConfig.Instance.GetString("lbl_weixin3");
            m_Btnlabel.text = StringsConfig.Instance.GetString("lbl_tilitips2");
        }
        else
        {
            m_Titlelabel.text = StringsConfig.Instance.GetString("lbl_weixinlable_2");
            m_weixin1.text = StringsConfig.Instance.GetString("lbl_weixin2");
            m_weixin2.text = StringsConfig.Instance.GetString("lbl_weixin3");
            m_weixin3.text = string.Empty;
            m_Btnlabel.text = StringsConfig.Instance.GetString("lbl_tilitips4");
        }
        for (int i = 0; i < m_BuyItemList.Length; i++)
        {
            // Item ids count up from 200 by row. For example, row 2 gets id 202 and reads the keys
            // lbl_spshu_2 and lbl_spPrice_2.
            m_BuyItemList[i].m_itemID = 200 + i;
            m_BuyItemList[i].m_icon.spriteName = "tili";
            m_BuyItemList[i].m_icon.MakePixelPerfect();
            m_BuyItemList[i].m_itemNum.text = StringsConfig.Instance.GetString("lbl_spshu_" + i.ToString());
            m_BuyItemList[i].m_itemPrice.text = StringsConfig.Instance.GetString("lbl_spPrice_" + i.ToString());
        }
    }

    #endregion public functions
    private void setDef()
    {
        // Puts focus on the first buy item, the same way SetShow(true) does.
        UICamera.selectedObject = m_BuyItemList[0].gameObject;
    }
}
