/*
 * Handles a click on one of the exit dialog's buttons, chosen by m_type. Yes notifies PhotonGame
 * when it exists and then quits. No closes the dialog and the reminder panel and returns UI
 * selection to the hero's last button.
 */
using UnityEngine;

public class Btn_exits : MonoBehaviour
{

    public enum exitstype
    {
        yes,
        no
    }

    public exitstype m_type;

    public void OnClick()
    {
        switch (m_type)
        {
            case exitstype.yes:
                // The network quit request is sent before Application.Quit is called.
                if (PhotonGame.Instance)
                {
                    PhotonGame.Instance.Request_QuitGame();
                    PhotonGame.Instance.OnApplicationQuit();
                }
                Application.Quit();
                break;
            case exitstype.no:
                UI_Exit.Instance.SetShow(false);
                GameUIControl.Instance.SetStatus(GameUIControl.UIpanelType.UI_TixingPanel, false);
                if (Hero.Myhero.m_lastBtn != null)
                {
                    UICamera.selectedObject = Hero.Myhero.m_lastBtn;
                }
                break;
            default:
                break;
        }
    }
}
