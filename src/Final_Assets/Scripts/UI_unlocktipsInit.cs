/*
 * Buttons on the unlock and finish popups, each accepting one press every two seconds by
 * scheduling Return_canpress. state only closes the unlock popup. go moves on to the next question
 * type, marks a return, changes the type panel's status and then closes the popup. CloseFinish
 * swaps the finish panel for the end panel. After any accepted press, background music resumes if
 * GameSounds exists.
 */
using UnityEngine;

public class Btn_unlockTips : MonoBehaviour {
    public enum exitstype
    {
        state,
        go,
        CloseFinish
    }
    public exitstype m_type;

    private bool m_canPress;
	void Start () {
        m_canPress = true;
        // Every instance clears the new-type flag in Start, so the flag stays false until a go
        // press sets it.
        Hero.Myhero.m_isUnlockNewType = false;
	}
	
    public void OnClick()
    {
        if (m_canPress)
        {
            m_canPress = false;
            Invoke("Return_canpress", 2);
           switch(m_type)
            {
                case exitstype.state:
                    UI_unlocktips.Instance.SetShow(false);
                    break;
                
                case exitstype.go:
                    Hero.Myhero.m_TixingToStart++;
                    Hero.Myhero.m_isReturn = true;
                    GameUIControl.Instance.SetStatus(GameUIControl.UIpanelType.UI_TixingPanel,false);
                    Hero.Myhero.m_isUnlockNewType = true;
                    UI_unlocktips.Instance.SetShow(false);
                    break;
                case exitstype.CloseFinish:
                    UI_Finish.Instance.SetShow(false);
                    UI_End.Instance.SetShow(true);
                    break;
            }
            if (GameSounds.Instance)
                GameSounds.Instance.PauseBGM(false);
        }
    }
    void Return_canpress()
    {
        CancelInvoke("Return_canpress");
        m_canPress = true;
    }
}
