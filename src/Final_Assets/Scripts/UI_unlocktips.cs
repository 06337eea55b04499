/*
 * A popup announcing a newly unlocked question type. SetShow hides all three buttons and then,
 * based on m_TixingToStart, shows the matching character and title sprites. Values 0 to 4 get the
 * stay and go buttons, and value 5 gets only the second stay button. Opening pauses background
 * music, plays one sound at once and another after a second, and runs the entry tweens. Hiding
 * resumes the music and shows again whichever navigation panel is marked as showing.
 */
using UnityEngine;

public class UI_unlocktips : MonoBehaviour
{
    public static UI_unlocktips Instance;
    public GameObject m_UIroot;
    public GameObject m_NowLook;
    public GameObject m_NowLook2;
    public UISprite m_person;
    public UISprite m_unlocktype;
    public UILabel m_textForBtn;
    public GameObject[] m_toChangeColor;
    public UILabel m_Type;
    public UISprite m_GO;
    public UISprite m_Stay;
    public GameObject m_BtnStay;
    public GameObject m_BtnStay2;
    public GameObject m_BtnGo;
    public UILabel m_goBtn;
    void Awake()
    {
        Instance = this;
        UIpanelLoad.m_broadcastStart += Start_Game;
    }
    void OnDestroy()
    { UIpanelLoad.m_broadcastStart -= Start_Game; }
    void Start_Game() {  m_UIroot.SetActive(false); }

    public void SetShow(bool m_bValue)
    {
        // The buttons are reset first so only the ones chosen below stay active. A value outside 0
        // to 5 leaves all of them hidden.
        m_BtnStay.SetActive(false);
        m_BtnStay2.SetActive(false);
        m_BtnGo.SetActive(false);
        if (m_UIroot.activeSelf != m_bValue)
            m_UIroot.SetActive(m_bValue);
        if (m_bValue)
        {
            UICamera.selectedObject = m_NowLook;
            if (GameSounds.Instance)
                GameSounds.Instance.PauseBGM(true);
            // Clears the pending-unlock flag as soon as the popup opens.
            Hero.Myhero.m_isUnlockNew = false;
            if (Hero.Myhero.m_TixingToStart == 0)
            {
                m_BtnStay.SetActive(true);
                m_BtnGo.SetActive(true);
                m_person.spriteName = "unlocknpc_1";
                m_unlocktype.spriteName = "tixing_name_1";
                m_textForBtn.text = StringsConfig.Instance.GetString("lbl_mashangchakan_0");
            }
            else if (Hero.Myhero.m_TixingToStart == 1)
            {
                m_BtnStay.SetActive(true);
                m_BtnGo.SetActive(true);
                m_person.spriteName = "unlocknpc_2";
                m_unlocktype.spriteName = "tixing_name_2";
                m_textForBtn.text = StringsConfig.Instance.GetString("lbl_mashangchakan_0");
            }
            else if (Hero.Myhero.m_TixingToStart == 2)
            {
                m_BtnStay.SetActive(true);
                m_BtnGo.SetActive(true);
                m_person.spriteName = "unlocknpc_3";
                m_unlocktype.spriteName = "tixing_name_3";
                m_textForBtn.text = StringsConfig.Instance.GetString("lbl_mashangchakan_1");
            }
            else if (Hero.Myhero.m_TixingToStart == 3)
            {
                m_BtnStay.SetActive(true);
                m_BtnGo.SetActive(true);
                m_person.spriteName = "unlocknpc_4";
                m_unlocktype.spriteName = "tixing_name_4";
                m_goBtn.text = StringsConfig.Instance.GetString("lbl_mashangchakan_1");
            }
            else if (Hero.Myhero.m_TixingToStart == 4)
            {
                m_BtnStay.SetActive(true);
                m_BtnGo.SetActive(true);
                m_person.spriteName = "unlocknpc_5";
                m_unlocktype.spriteName = "tixing_name_5";
                m_goBtn.text = StringsConfig.Instance.GetString("lbl_mashangchakan_1");
            }
            else if (Hero.Myhero.m_TixingToStart == 5)
            {
                // The last type has no go button, so focus moves to the second look target and the
                // reminder counter is reset to 0.
                UICamera.selectedObject = m_NowLook2;
                m_person.spriteName = "unlocknpc_6";
                m_unlocktype.spriteName = "tixing_name_6";
                m_BtnStay2.SetActive(true);
                Hero.Myhero.m_HaveReminded = 0;
            }
            GameSounds.Instance.PlaySound("SE_1032");
            Invoke("DelaySounds", 1f);
            // The character shrinks from eight times its size to normal over 0.1 s. Meanwhile the
            // type label and both button sprites fade from transparent to opaque over 1 s.
            m_person.transform.localScale = Vector3.one*8;
            TweenScale.Begin(m_person.gameObject, 0.1f, Vector3.one);
            m_Type.color = new Color(1,1,1,0);
            TweenColor.Begin(m_Type.gameObject, 1f, new Color(1, 1, 1, 1));
            m_GO.color = new Color(1, 1, 1, 0);
            TweenColor.Begin(m_GO.gameObject, 1f, new Color(1, 1, 1, 1));
            m_Stay.color = new Color(1, 1, 1, 0);
            TweenColor.Begin(m_Stay.gameObject, 1f, new Color(1, 1, 1, 1));

        }
        else
        {
            if (GameSounds.Instance)
                GameSounds.Instance.PauseBGM(false);
            // Shows again the type panel or stage select if either is marked as showing.
            if(UI_TixingPanel.Instance&&UI_TixingPanel.Instance.m_IsShow)
                UI_TixingPanel.Instance.SetShow(true);
            if (UI_stageselect.Instance && UI_stageselect.Instance.m_IsShow)
                UI_stageselect.Instance.SetShow(true);
        }

    }
    private void DelaySounds()
    {
        CancelInvoke("DelaySounds");
        GameSounds.Instance.PlaySound("SE_1041");
    }
   
}
