/*
 * Keeps a static Instance and shows or hides its root, calling SetActive only when the state
 * changes; UIpanelLoad's start broadcast hides it, and OnDestroy unsubscribes.
 */
using UnityEngine;

//购买时的等待图标 (PureRotate 转动)
public class UI_loadingicon : MonoBehaviour
{
    public static UI_loadingicon Instance;
    public GameObject m_UIroot;

    void Awake()
    {
        Instance = this;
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
    }
}
