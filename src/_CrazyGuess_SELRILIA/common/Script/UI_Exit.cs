/*
 * Controls the exit confirmation dialog. It hides the dialog when UIpanelLoad broadcasts the
 * start, and SetShow toggles the dialog's root, pausing UI_GamePanel's counting while the dialog
 * is shown.
 */
using UnityEngine;

public class UI_Exit : MonoBehaviour
{

    public static UI_Exit Instance = null;
    public GameObject m_UIroot;
    public GameObject m_Confirm;
    public GameObject m_Cancel;

    void Awake()
    {
        Instance = this;
        // Subscribing in Awake puts Start_Game into the delegate before UIpanelLoad.Start invokes
        // it. OnDestroy removes it again because the delegate is static.
        UIpanelLoad.m_broadcastStart += Start_Game;
    }

    void OnDestroy()
    {
        UIpanelLoad.m_broadcastStart -= Start_Game;
    }

    void Start_Game()
    {
        SetShow(false);
    }

    public void SetShow(bool m_bValue)
    {
        if (m_UIroot.activeSelf != m_bValue)
        {
            m_UIroot.SetActive(m_bValue);
        }
        if (m_bValue)
        {
            // Invoke finds setDef by name, so renaming that method breaks this delayed selection
            // of the confirm button.
            Invoke("setDef", 0.1f);
            if (UI_GamePanel.Instance)
            {
                UI_GamePanel.Instance.m_CanCounting = false;
            }
        }
        else
        {
            if (UI_GamePanel.Instance)
            {
                UI_GamePanel.Instance.m_CanCounting = true;
            }
        }
    }

    private void setDef()
    {
        UICamera.selectedObject = m_Confirm;
    }

}
