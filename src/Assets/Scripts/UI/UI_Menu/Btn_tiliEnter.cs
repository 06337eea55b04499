/*
 * An enter button that ignores clicks until SetEnable(true) is called, because m_canPress starts
 * false. Once enabled, it either goes back to "Game_Main" with a request to open stage select, or
 * starts "Game_Play" with the stage held in UI_Tilitips.m_TryStageID. Both paths go through
 * UISwitchScene.ScaleDown.
 */
using UnityEngine;

public class Btn_tiliEnter : MonoBehaviour
{
    public int m_EnterType;
    public UISprite m_background;
    public UILabel m_label;
    public BoxCollider m_collider;

    private bool m_canPress
    {
        get;
        set;
    }

    public void OnClick()
    {
        if (!m_canPress)
        {
            return;
        }
        if (m_EnterType > 0)
        {
            // After the scene loads, UI_TixingPanel.Start_Game reads this flag, opens stage select
            // and resets the flag to 0.
            Hero.Myhero.m_ShowStage = 1;
            UISwitchScene.Instance.ScaleDown("Game_Main");
        }
        else
        {
            Hero.Myhero.m_SelectedStage = UI_Tilitips.Instance.m_TryStageID;
            UISwitchScene.Instance.ScaleDown("Game_Play");
        }
    }

    public void SetEnable(bool m_b)
    {
        // Disabling also turns off the collider, so the greyed-out button receives no clicks at
        // all.
        if (m_b)
        {
            m_canPress = true;
            m_background.color = Color.white;
            m_label.color = Color.white;
            m_collider.enabled = true;
        }
        else
        {
            m_canPress = false;
            m_background.color = Color.grey;
            m_label.color = Color.grey;
            m_collider.enabled = false;
        }
    }
}
