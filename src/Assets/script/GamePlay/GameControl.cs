/*
 * Runs the stamina (SP) recovery timer and handles the remote's Escape key. CheckSP restarts a
 * one-second repeating SPCountDown on Hero.Myhero's m_SP and m_SPCD, and each tick adds one SP
 * when the countdown reaches zero and reports that to the server through PhotonGame. Both methods
 * call RefreshSPHandle afterwards so that subscribed displays can redraw. Update turns an Escape
 * key-down into KeyEscapeDown, which closes the first open popup it finds or steps back a menu,
 * depending on the loaded scene.
 */
using UnityEngine;

public class GameControl : MonoBehaviour
{
    public static GameControl Instance;

    public delegate void RefreshSPDelegate();
    public static RefreshSPDelegate RefreshSPHandle;    //体力显示刷新

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        CheckSP();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            KeyEscapeDown();
        }
    }

    //体力恢复倒计时, 每秒一次
    public void CheckSP()
    {
        // Cancelling first means that repeated CheckSP calls restart a single timer instead of
        // adding another one that also ticks every second.
        CancelInvoke("SPCountDown");
        InvokeRepeating("SPCountDown", 1f, 1f);
        if (RefreshSPHandle != null)
        {
            RefreshSPHandle();
        }
    }

    private void SPCountDown()
    {
        // At 100 or more SP the countdown stays at 300 seconds, so after a drop below full it
        // starts from a full five minutes.
        if (Hero.Myhero.m_SP >= 100)
        {
            Hero.Myhero.m_SPCD = 300;
        }
        else if (--Hero.Myhero.m_SPCD <= 0)
        {
            Hero.Myhero.m_SP++;
            // The server is told only when PhotonGame exists; the local SP still goes up without
            // it.
            if (PhotonGame.Instance)
            {
                PhotonGame.Instance.Request_changeRoleSP(1);
            }
            Hero.Myhero.m_SPCD = 300;
        }
        if (RefreshSPHandle != null)
        {
            RefreshSPHandle();
        }
    }

    public string SetSPCDData(int m_seconds)
    {
        // Formats seconds as mm:ss, for example 299 gives "04:59" and 65 gives "01:05"; PadLeft
        // never cuts text, so 6000 seconds or more shows three minute digits.
        return (m_seconds / 60).ToString().PadLeft(2, '0') + ":" + (m_seconds % 60).ToString().PadLeft(2, '0');
    }

    //遥控器返回键
    public void KeyEscapeDown()
    {
        // In Game_Play, Escape closes the first open popup in this order and otherwise toggles
        // pause; in other scenes the message box comes first and then the menu panels. Only the
        // first match in each chain is handled.
        if (Application.loadedLevelName == "Game_Play")
        {
            if (UI_buytips_xiaomi.Instance && UI_buytips_xiaomi.Instance.m_UIroot.activeSelf)
                UI_buytips_xiaomi.Instance.SetShow(false, false);
            else if (UI_Tilitips.Instance && UI_Tilitips.Instance.m_UIroot.activeSelf)
                UI_Tilitips.Instance.SetShow(false);
            else if (UI_TipsOK.Instance && UI_TipsOK.Instance.m_UIroot.activeSelf)
                UI_TipsOK.Instance.SetShow(false);
            else if (UI_pause.Instance)
                UI_pause.Instance.SetShow(!UI_pause.Instance.m_IsShow);
        }
        else if (UI_MessageBox.Instance && UI_MessageBox.Instance.m_UIroot.activeSelf)
            UI_MessageBox.Instance.OnCancelClick();
        else if (UI_buytips_xiaomi.Instance && UI_buytips_xiaomi.Instance.m_UIroot.activeSelf)
            UI_buytips_xiaomi.Instance.SetShow(false, false);
        else if (UI_Tilitips.Instance && UI_Tilitips.Instance.m_UIroot.activeSelf)
            UI_Tilitips.Instance.SetShow(false);
        else if (UI_TipsOK.Instance && UI_TipsOK.Instance.m_UIroot.activeSelf)
            UI_TipsOK.Instance.SetShow(false);
        else if (UI_Exit.Instance && UI_Exit.Instance.m_UIroot.activeSelf)
            UI_Exit.Instance.m_Cancel.GetComponent<Btn_exits>().OnClick();   //同 "否"
        else if (UI_stageselect.Instance && UI_stageselect.Instance.m_IsShow)
        {
            // When m_canEscapeReturn is false, Escape on the stage-select panel does nothing.
            if (UI_stageselect.Instance.m_canEscapeReturn)
                GameUIControl.Instance.SetStatus(GameUIControl.UIpanelType.UI_TixingPanel);
        }
        else if (UI_TixingPanel.Instance && UI_TixingPanel.Instance.m_IsShow)
        {
            // The focused object is saved before the exit dialog opens so that it can be given
            // focus again afterwards.
            Hero.Myhero.m_lastBtn = UICamera.selectedObject;
            UI_Exit.Instance.SetShow(true);
        }
    }
}
