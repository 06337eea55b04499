/*
 * Shows and hides the pause panel. Showing it stops UI_GamePanel's counting, stores the focused
 * object both in Hero.Myhero.m_lastBtn and in its own field, and moves focus to the About button.
 * Hiding it restores that stored focus once. The start broadcast from UIpanelLoad hides the panel,
 * and OnDestroy unsubscribes from it.
 */
using UnityEngine;

//游戏暂停界面
public class UI_pause : MonoBehaviour
{
    public static UI_pause Instance;
    public GameObject m_UIroot;
    public GameObject m_AboutBtn;   //第一个按钮: 关于
    public bool m_IsShow { get; set; }
    private GameObject m_backBtn;

    void Awake()
    {
        Instance = this;
        UIpanelLoad.m_broadcastStart += Start_Game;
    }
    void OnDestroy()
    { UIpanelLoad.m_broadcastStart -= Start_Game; }
    void Start_Game() { SetShow(false); }

    public void SetShow(bool m_bValue)
    {
        if (m_UIroot.activeSelf != m_bValue)
            m_UIroot.SetActive(m_bValue);
        m_IsShow = m_bValue;
        if (UI_GamePanel.Instance)
            UI_GamePanel.Instance.m_CanCounting = !m_bValue;
        if (m_bValue)
        {
            Hero.Myhero.m_lastBtn = m_backBtn = UICamera.selectedObject;
            UICamera.selectedObject = m_AboutBtn;
        }
        else if (m_backBtn)
        {
            //"关于" 会改写 m_lastBtn, 所以用自己记下的按钮
            UICamera.selectedObject = m_backBtn;
            // The field is cleared, so a second hide leaves focus where it is.
            m_backBtn = null;
        }
    }
}
