/*
 * A modal message box with two modes. MessageBox shows confirm and cancel buttons and passes the
 * choice as a bool to its handler, while OKMessageBox shows a single OK button with a handler that
 * takes no arguments. m_status records the mode so Update can keep focus on the right buttons.
 * Every click closes the box through SetDisable before calling the stored handler and clearing it.
 */
using UnityEngine;

public class UI_MessageBox : MonoBehaviour
{
    public delegate void MessageHandle(bool m_bValue);
    public delegate void MessageHandle2();
    public static UI_MessageBox Instance;
    public GameObject m_UIroot;
    public UILabel m_Messages;
    public GameObject m_Btn_Comfirm;
    public GameObject m_Btn_Cancel;
    public GameObject m_Btn_OK;
    public MessageHandle messagehandle;
    public MessageHandle2 messagehandle2;
    public bool m_IsShow { get; set; }
    /// <summary>
    /// 0 means closed, 1 means confirm/cancel and 2 means OK only. Update sets it back to 0
    /// whenever the root is inactive.
    /// </summary>
    private int m_status { get; set; }

    void Awake()
    {
        Instance = this;
        UIpanelLoad.m_broadcastStart += Start_Game;
    }
    void OnDestroy()
    { UIpanelLoad.m_broadcastStart -= Start_Game; }
    void Start_Game()
    {
        m_status = 0;
        m_UIroot.SetActive(false);
    }
    public void MessageBox(string str, MessageHandle m_handle)
    {
        m_UIroot.SetActive(true);
        m_Btn_Comfirm.SetActive(true);
        m_Btn_Cancel.SetActive(true);
        m_Btn_OK.SetActive(false);
        m_Messages.text = str;
        m_IsShow = true;
        messagehandle = m_handle;
        m_status = 1;
    }

    public void OKMessageBox(string str, MessageHandle2 m_handle2)
    {
        m_UIroot.SetActive(true);
        m_Btn_Comfirm.SetActive(false);
        m_Btn_Cancel.SetActive(false);
        m_Btn_OK.SetActive(true);
        m_Messages.text = str;
        m_IsShow = true;
        messagehandle2 = m_handle2;
        m_status = 2;
    }
    void Update()
    {
        if (m_UIroot.activeSelf)
        {
            if (m_status == 1)
            {
                // In confirm mode, focus may move between the two buttons but goes back to confirm
                // if it leaves them. In OK mode it stays on OK.
                if (UICamera.selectedObject != m_Btn_Comfirm && UICamera.selectedObject != m_Btn_Cancel)
                    UICamera.selectedObject = m_Btn_Comfirm;
            }
            else if (m_status == 2)
                UICamera.selectedObject = m_Btn_OK;
        }
        else m_status = 0;
    }
    public void SetDisable()
    {
        m_status = 0;
        // m_IsShow stays true for one second after closing, until DelayShow clears it.
        Invoke("DelayShow", 1f);
        // Shows again the type panel or stage select if either is marked as showing, and the game
        // panel if it exists, before hiding the box.
        if (UI_TixingPanel.Instance && UI_TixingPanel.Instance.m_IsShow)
        {
            Hero.Myhero.m_isReturn = true;
            if (UI_TixingPanel.Instance.m_IsShow)
                UI_TixingPanel.Instance.SetShow(true);
        }
        if (UI_stageselect.Instance && UI_stageselect.Instance.m_IsShow)
            UI_stageselect.Instance.SetShow(true);
        if (UI_GamePanel.Instance)
            UI_GamePanel.Instance.SetShow(true); 

        m_UIroot.SetActive(false);
    }
    public void DelayShow()
    {
        CancelInvoke("DelayShow");
        m_IsShow = false;
    }
    #region MessageBoxOnClicks
    public void OnConfirmClick()
    {
        SetDisable();
        // The handler is cleared after one call so a later click cannot run it again. Focus then
        // returns to the saved button.
        if (messagehandle != null)
        {
            messagehandle(true);
            messagehandle = null;
        }
        UICamera.selectedObject = Hero.Myhero.m_lastBtn; 
    }
    public void OnCancelClick()
    {
        SetDisable();
        if (messagehandle != null)
        {
            messagehandle(false);
            messagehandle = null;
        }
        UICamera.selectedObject = Hero.Myhero.m_lastBtn; 
    }
    public void OnOKClick()
    {
        SetDisable();
        if (messagehandle2 != null)
        {
            messagehandle2();
            messagehandle2 = null;
        }
        UICamera.selectedObject = Hero.Myhero.m_lastBtn;

        
    }
    #endregion
}
