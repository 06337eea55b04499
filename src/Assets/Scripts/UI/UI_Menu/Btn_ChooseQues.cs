/*
 * Handles a click on one entry of the question-type list. Clicks are ignored for one second after
 * each press. An unlocked entry stores its index in Hero.Myhero.m_TixingToStart and opens stage
 * select. A locked entry passes the click on to its child Btn_Unlock components.
 */
using UnityEngine;

public class Btn_ChooseQues : MonoBehaviour
{
    public int m_index;
    /// <summary>
    /// Set to true in Start; OnClick clears it and ReturnCanpress sets it back one second later.
    /// </summary>
    public bool m_canPress
    {
        get;
        set;
    }

    void Start()
    {
        m_canPress = true;
    }

    public void OnClick()
    {
        if (m_canPress){
            m_canPress = false;
            Invoke("ReturnCanpress",1.0f);
            if (_isUnLock(m_index))
            {
                GameSounds.Instance.PlaySound("SE_1002");
                Hero.Myhero.m_TixingToStart = m_index;
                GameUIControl.Instance.SetStatus(GameUIControl.UIpanelType.UI_stageselect);
            }
            else
            {
                // A locked entry hands the click to each child Btn_Unlock, which shows its own
                // purchase prompt.
                Btn_Unlock[] m_btns = gameObject.GetComponentsInChildren<Btn_Unlock>();
                if (m_btns.Length > 0)
                {
                    foreach (Btn_Unlock m_d in m_btns)
                    {
                        m_d.OnClick();
                    }
                }
            }
        }
    }

    private void ReturnCanpress()
    {
        CancelInvoke("ReturnCanpress");
        m_canPress = true;
    }

    private bool _isUnLock(int index)
    {
        // Only a stored value of exactly 1 counts as unlocked; any other value, such as 0, leaves
        // the entry locked.
        if (Hero.Myhero.m_TixingUnlock[index] == 1)
        {
            return true;
        }
        return false;
    }
}
