/*
 * Buys one item from a tips panel. Buy accepts one press per second, with a coroutine re-enabling
 * it, and lets the game panel use items again. It sends a purchase request only for a positive
 * m_itemID, returns focus to the button saved in Hero.Myhero.m_lastBtn, and restarts the game
 * panel's cooldown if its time is up.
 */
using UnityEngine;
using System.Collections;

public class BuytipsItem : MonoBehaviour {
    public int m_itemID;
    public UISprite m_icon;
    public UILabel m_itemNum;
    public UILabel m_itemPrice;
    private bool m_canPress;
    void Start()
    {
        m_canPress = true;
    }
    public void Buy()
    {
        if (m_canPress)
        {
            m_canPress = false;
            StartCoroutine(Return_canPress(1f));
            if (UI_GamePanel.Instance)
                UI_GamePanel.Instance.m_canUseitem = true;
            if (m_itemID > 0)
            {
                if(PhotonGame.Instance)
                    PhotonGame.Instance.SDKRequest_BuyItem(m_itemID,false);
            }
            UICamera.selectedObject = Hero.Myhero.m_lastBtn;
            if (UI_GamePanel.Instance && UI_GamePanel.Instance.m_isTimeUp)
                UI_GamePanel.Instance.SetCDtime();
        }
    }
    IEnumerator Return_canPress(float m_delaytime=1f)
    {
        yield return new WaitForSeconds(m_delaytime);
        m_canPress = true;
    }
}
