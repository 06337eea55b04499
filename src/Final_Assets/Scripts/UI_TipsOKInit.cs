/*
 * An information popup that fills its label from a localized format string and may show a
 * navigation panel again when it closes. It registers itself as the static instance and hides when
 * UIpanelLoad broadcasts the game start.
 */
using UnityEngine;

public class UI_TipsOK : MonoBehaviour {
    public static UI_TipsOK Instance;
    public GameObject m_UIroot;
    public GameObject m_CloseBtn;
    public UILabel m_lable;
    private bool m_afterOpen { get; set; }
    void Awake()
    {
        Instance = this;
        m_afterOpen = false;
        UIpanelLoad.m_broadcastStart += Start_Game;
    }
    void OnDestroy()
    { UIpanelLoad.m_broadcastStart -= Start_Game; }
    void Start_Game() { SetShow(false); }

    public void SetShow(bool m_bValue)
    {
        if (m_UIroot.activeSelf != m_bValue)
            m_UIroot.SetActive(m_bValue);
        if (m_bValue)
        {
            m_lable.text = string.Format(StringsConfig.Instance.GetString("lbl_about_1"), "p1.2.150123.1");
        }
        else
        {
            if (m_afterOpen)
            {
                // Each panel is shown again only if neither the type panel nor stage select is
                // already showing. m_afterOpen is then cleared so this happens at most once per
                // opening.
                if (UI_TixingPanel.Instance && !UI_TixingPanel.Instance.m_IsShow && UI_stageselect.Instance && !UI_stageselect.Instance.m_IsShow)
                    UI_TixingPanel.Instance.SetShow(true);
                if (UI_stageselect.Instance && !UI_stageselect.Instance.m_IsShow && UI_TixingPanel.Instance && !UI_TixingPanel.Instance.m_IsShow)
                    UI_stageselect.Instance.SetShow(true);
                m_afterOpen = false;
            }
        }

    }
}
