/*
 * Two modal panels that register as static instances in Awake, hide themselves when UIpanelLoad
 * broadcasts the game start, and unsubscribe on destroy. UI_Error shows one of two localized
 * messages and moves focus to its close button after saving the previous selection in
 * Hero.Myhero.m_lastBtn. UI_Finish keeps focus on its control button every frame while it is
 * shown.
 */
using UnityEngine;

public class UI_Error : MonoBehaviour
{
    public enum m_Error
    {
        VersionError,
        NetError,
    }
    public static UI_Error Instance;
    public GameObject m_UIroot;
    public GameObject m_CloseBtn;
    public UILabel m_lable;

    void Awake()
    {
        Instance = this;
        UIpanelLoad.m_broadcastStart += Start_Game;
    }
    void OnDestroy()
    { UIpanelLoad.m_broadcastStart -= Start_Game; }
    void Start_Game() { setShow(false); }
    public void setShow(bool m_bValue, int ErrorCode = 0)
    {
        string temp = string.Empty;
        // Codes 0 and 1 pick the two message strings, and these match the values of VersionError
        // and NetError in the enum. Any other code shows an empty label.
        switch (ErrorCode)
        {
            case 0:
                temp = StringsConfig.Instance.GetString("lbl_messagetips_1");
                break;
            case 1:
                temp = StringsConfig.Instance.GetString("lbl_messagetips_2");
                break;
        }

        if (m_UIroot.activeSelf != m_bValue) m_UIroot.SetActive(m_bValue);
        if (m_bValue)
        {
            m_lable.text = temp;
            Hero.Myhero.m_lastBtn = UICamera.selectedObject;
            UICamera.selectedObject = m_CloseBtn;
        }
    }
}
public class UI_Finish : MonoBehaviour
{
    public static UI_Finish Instance;
    public GameObject m_UIroot;
    public GameObject m_ctlBtn;
    public bool m_isShow { get; set; }
    void Awake()
    {
        Instance = this;
        UIpanelLoad.m_broadcastStart += Start_Game;
    }
    void OnDestroy()
    { UIpanelLoad.m_broadcastStart -= Start_Game; }
    void Start_Game() { SetShow(false); }
    public void SetShow(bool m_bValue)
    {
        if (m_UIroot.activeSelf != m_bValue)
            m_UIroot.SetActive(m_bValue);
        if (m_bValue)
        {
            m_isShow = true;
            UICamera.selectedObject = m_ctlBtn;
        }
        else m_isShow = false;
    }
    void Update()
    {
        // This is set again each frame so focus cannot move off the panel while it is open.
        if(m_isShow)
            UICamera.selectedObject = m_ctlBtn;
    }
}
