/*
 * Switches between the stage-select and Tixing panels. SetStatus records the previous and new
 * state, hides a fixed set of panels, then shows the one matching the new state. The single
 * instance is created the first time Instance is read and holds both state fields.
 */
using UnityEngine;

public class GameUIControl
{
    #region Property
    /// <summary>
    /// panel 状态
    /// </summary>
    public enum UIpanelType
    {
        None = 0,
        UI_stageselect = 2,
        UI_TixingPanel = 3
    }

    private static GameUIControl mInstance = null;

    /// <summary>
    /// 前一个界面状态
    /// </summary>
    public UIpanelType lastStatu;

    /// <summary>
    /// 当前界面状态
    /// </summary>
    public UIpanelType CurrentStatu;

    /// <summary>
    /// 得到实例
    /// </summary>
    public static GameUIControl Instance
    {
        get
        {
            if(mInstance == null)
            {
                mInstance = new GameUIControl();
            }
            return mInstance;
        }
    }
    #endregion



    #region Interface

    /// <summary>
    /// 设置状态
    /// </summary>
    /// <param name="m_type"></param>
    public void SetStatus(UIpanelType m_type, bool m_isItem = false)
    {
        if(lastStatu < 0)
        {
            lastStatu = m_type;
        }
        // lastStatu is set from CurrentStatu on every call, so afterwards it holds the state this
        // call replaces.
        lastStatu = CurrentStatu;

        CurrentStatu = m_type;

        // Hiding runs before the switch so the panel shown next is not closed again. None leaves
        // every panel hidden.
        DisablePanel();

        switch(m_type)
        {
            case UIpanelType.UI_TixingPanel:
                    if (UI_TixingPanel.Instance)
                        UI_TixingPanel.Instance.SetShow(true);
                break;

            case UIpanelType.UI_stageselect:
                    if (UI_stageselect.Instance)
                        UI_stageselect.Instance.SetShow(true);
                break;
        }
    }


    /// <summary>
    /// 将某些界面关掉
    /// </summary>
    public void DisablePanel()
    {
        if (UI_TixingPanel.Instance)
            UI_TixingPanel.Instance.SetShow(false);

        if (UI_stageselect.Instance)
            UI_stageselect.Instance.SetShow(false);

        if (UI_Exit.Instance)
            UI_Exit.Instance.SetShow(false);

        // The pause panel is closed only when it reports being shown. The others get
        // SetShow(false) whenever their instance exists.
        if (UI_pause.Instance && UI_pause.Instance.m_IsShow)
            UI_pause.Instance.SetShow(false);

        if (UI_TipsOK.Instance)
            UI_TipsOK.Instance.SetShow(false);

    }

    #endregion




	
}
