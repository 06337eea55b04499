/*
 * Handles the use-item button. A click, one of three keys, or PhotonGame's m_useitem callback all
 * run OnClick, which spends one item from Hero.Myhero and calls CheckCorrect with true for every
 * question item whose correct index is above zero. When no items are left it opens the buy prompt
 * instead. A one-second lockout stops repeated triggers from spending more than one item per
 * press.
 */
using UnityEngine;

public class Btn_Useitem : MonoBehaviour
{

    private UI_GamePanel m_tempInstance;
    private bool m_canPress;
    // Use this for initialization
    void Start()
    {
        // Subscribed here and removed in OnDestroy, so a destroyed button is not called back.
        PhotonGame.Instance.m_useitem += OnClick;
        m_canPress = true;
        m_tempInstance = UI_GamePanel.Instance;
    }
    public void OnClick()
    {
        if (!m_canPress) return;

        m_canPress = false;


        // Invoke runs in scaled time, so when GameSounds' T key sets Time.timeScale to 8 the
        // lockout lasts about an eighth of a second.
        Invoke("Return_canPress", 1);
        if (UI_help.Instance && UI_help.Instance.m_UIroot.activeSelf)
        {
            UI_help.Instance.SetShow(false, 0);
        }
        // Both flags on the game panel must allow use. m_canUseitem is cleared after a successful
        // use, so further uses wait until it is set true again.
        if (m_tempInstance.m_canUseitem && m_tempInstance.m_canpress == true)
        {
            if (Hero.Myhero.m_itemNum > 0)
            {
                Hero.Myhero.m_itemNum--;
                PhotonGame.Instance.Request_Useitem(-1, 1);
                if (PhotonGame.Instance)
                {
                    PhotonGame.Instance.Update_TongjiDaoju(Hero.Myhero.m_TixingToStart, Hero.Myhero.m_CurrentStage, 1);
                }
                if (Hero.Myhero.m_UsedHelp != 1)
                {
                    Hero.Myhero.m_UsedHelp = 1;
                }
                for (int i = 0; i < m_tempInstance.m_QuestionItemList.Length; i++)
                {
                    if (m_tempInstance.m_QuestionItemList[i].m_Correctindex > 0)
                    {
                        m_tempInstance.CheckCorrect(m_tempInstance.m_QuestionItemList[i].m_itemid, m_tempInstance.m_QuestionItemList[i].m_Correctindex, true);
                    }
                }
            }
            else
            {
                if (UI_buytips_xiaomi.Instance)
                {
                    UI_buytips_xiaomi.Instance.SetShow(true, true);
                }
                // Returns before m_canUseitem is cleared, so the item can still be used after
                // buying.
                return;
            }
            m_tempInstance.m_canUseitem = false;
        }
    }

    void Return_canPress()
    {
        CancelInvoke("Return_canPress");
        m_canPress = true;
    }

    void Update()
    {
        // Key presses take the same path as a click, including the lockout.
        if (Input.GetKeyDown(KeyCode.Menu) || Input.GetKeyDown(KeyCode.B) || Input.GetKeyDown(KeyCode.Alpha7))
        {
            this.OnClick();
        }
    }
    void OnDestroy()
    {
        PhotonGame.Instance.m_useitem -= OnClick;
    }
    void sizeBack()
    {
        // Tweens the panel's item sprite back to unit scale over 0.2 seconds.
        TweenScale.Begin(m_tempInstance.m_ItemSprite, 0.2f, Vector3.one);
    }
}
