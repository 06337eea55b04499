/*
 * Help overlay for the quiz: showing a page pauses the UI_GamePanel countdown and keeps NGUI's
 * selection on the item icon, and hiding it resumes the countdown. It is hidden again on each load
 * broadcast.
 */
using UnityEngine;

public class UI_help : MonoBehaviour
{
    public static UI_help Instance;
    public GameObject[] m_helps;

    public GameObject m_UIroot;
    public GameObject m_ItemIcon;

    void Awake()
    {
        Instance = this;
        UIpanelLoad.m_broadcastStart += this.Start_Game;
    }
    void OnDestroy()
    {
        UIpanelLoad.m_broadcastStart -= this.Start_Game;
    }

    void Start_Game()
    {
        SetShow(false,0);
    }

    public void SetShow(bool m_bValue,int index)
    {
        // The root and the page at index change only when the root's state changes, so a call with
        // a new index while the root is already shown does not switch pages.
        if (m_UIroot.activeSelf != m_bValue)
        {
            m_UIroot.SetActive(m_bValue);
            m_helps[index].SetActive(m_bValue);
        }
        if (m_bValue)
        {
            if (UI_GamePanel.Instance)
            {
                UI_GamePanel.Instance.m_CanCounting = false;
            }
            UICamera.selectedObject = m_ItemIcon;
        }
        else
        {
            if (UI_GamePanel.Instance)
            {
                UI_GamePanel.Instance.m_CanCounting = true;
            }
        }
    }

    void Update()
    {
        if (UI_GamePanel.Instance && !UI_GamePanel.Instance.m_CanCounting && m_UIroot.activeSelf)
        {
            UICamera.selectedObject = m_ItemIcon;
        }
    }
}
