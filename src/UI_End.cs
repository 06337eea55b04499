/*
 * Shows or hides a UI root object and, while shown, pins UICamera's selection to one control.
 * Awake registers the static instance and subscribes to the load-start broadcast that hides it,
 * and OnDestroy unsubscribes.
 */
using UnityEngine;

public class UI_End : MonoBehaviour {
    public GameObject m_UIroot;
    public bool m_isShow { get; set; }
    public GameObject m_ctlBtn;
    public static UI_End Instance;

    void Awake()
    {
        Instance = this;
        UIpanelLoad.m_broadcastStart += Start_Game;

    }

    void OnDestroy()
    {
        UIpanelLoad.m_broadcastStart -= Start_Game;

    }


    void Start_Game() {
        SetShow(false);
    }

    public void SetShow(bool m_bValue)
    {
        // Calls SetActive only when the state actually changes.
        if (m_UIroot.activeSelf!=m_bValue)
        {
            m_UIroot.SetActive(m_bValue);
        }
        if (m_bValue)
        {
            m_isShow = true;
            UICamera.selectedObject = m_ctlBtn;
        }
        else
        {
            m_isShow = false;
        }
    }

    void Update()
    {
        if (m_isShow)
        {
            // Reapplied every frame so that m_ctlBtn regains the selection if anything else takes
            // it.
            UICamera.selectedObject = m_ctlBtn;
        }
    }
}
