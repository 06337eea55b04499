/*
 * Offers to unlock a locked question-type entry through a message box. If the player confirms, it
 * stores the entry's index in Hero.Myhero.m_TiXingToUnlock and sends a buy request for item 300.
 */
using UnityEngine;

public class Btn_Unlock : MonoBehaviour
{
    public Btn_ChooseQues m_chooseQues;
    private int m_index;

    void Awake()
    {
        // The index is copied once in Awake, so m_chooseQues must already be assigned in the
        // scene.
        m_index = m_chooseQues.m_index;
    }

    public void OnClick()
    {
        // Entries with an index above 6 never show the prompt.
        if(m_index > 6){
            return;
        }
        GameSounds.Instance.PlaySound("SE_1022");
        UI_MessageBox.Instance.MessageBox(string.Format(StringsConfig.Instance.GetString("lbl_unclock"), "1"), Comfirm);
        // The focus is saved into the same m_lastBtn that Btn_end later restores it from.
        Hero.Myhero.m_lastBtn = UICamera.selectedObject;
    }

    private void Comfirm(bool m_bvalue)
    {
        if (m_bvalue)
        {
            Hero.Myhero.m_TiXingToUnlock = m_index;
            PhotonGame.Instance.SDKRequest_BuyItem(300);
        }
        // This is cleared for both answers, which stops UI_stageselect.ShowTips from scheduling
        // the unlock tip.
        Hero.Myhero.m_isUnlockNew = false;
    }
}
