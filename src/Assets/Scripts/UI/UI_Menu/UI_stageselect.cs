/*
 * A singleton stage-select page for the question type in Hero.Myhero.m_TixingToStart. SetData
 * builds each stage button from Hero.Myhero.m_CorrectNumberList: a negative count means the stage
 * is locked, and otherwise the count out of 10 sets the label and zero to three stars. Two
 * one-shot flags on Hero.Myhero drive playback. m_ShowStar animates the stars just earned and, for
 * three stars, opens UI_HappyWheel; with fewer stars it re-runs SetData instead. m_ShowUnlock
 * reveals a newly opened stage and then opens the wheel. While stars play, m_canEscapeReturn is
 * false and no stage can be pressed.
 */
using UnityEngine;
using System.Collections;

public class UI_stageselect : MonoBehaviour
{
    #region singleton instance
    public static UI_stageselect Instance;

    void Awake()
    {
        Instance = this;
        // Starts true so that escape-return works before any playback begins.
        m_canEscapeReturn = true;
        if (m_UIroot.activeSelf)
        {
            m_IsShow = true;
        }
        else
        {
            m_IsShow = false;
        }
        UIpanelLoad.m_broadcastStart += Start_Game;
        GameControl.RefreshSPHandle += RefreshSPdata;
    }

    void OnDestroy()
    {
        UIpanelLoad.m_broadcastStart -= Start_Game;
        GameControl.RefreshSPHandle -= RefreshSPdata;
    }
    #endregion singleton instance

    #region attribute get/set

    public bool m_IsShow
    {
        get;
        set;
    }

    public bool m_canEscapeReturn
    {
        get;
        set;
    }
    #endregion attribute get/set

    #region ui data

    public GameObject m_UIroot;

    public UISprite m_TixingSprite;

    public GameObject m_SPCountGO;
    public UILabel m_lb_SPCD;
    public UILabel m_lb_SP;

    public StageItem[] m_StageItemList;
    public GameObject m_unlockEffect;

    private GameObject m_ToBeUnlock;

    public GameObject m_StarEffect;
    #endregion ui data

    private void Start_Game()
    {
        GameControl.Instance.CheckSP();
    }

    public void RefreshSPdata()
    {
        m_lb_SP.text = Hero.Myhero.m_SP.ToString();
        m_lb_SPCD.text = GameControl.Instance.SetSPCDData(Hero.Myhero.m_SPCD);
        CheckSP();
    }

    public void CheckSP()
    {
        if (Hero.Myhero.m_SP < 100)
        {
            m_SPCountGO.SetActive(true);
        }
        else
        {
            m_SPCountGO.SetActive(false);
        }
    }

    #region public functions
    public void SetShow(bool m_bValue)
    {
        if (m_UIroot.activeSelf != m_bValue)
        {
            m_UIroot.SetActive(m_bValue);
        }
        if (m_bValue)
        {
            m_IsShow = true;
            // Focus on the stage at m_SelectedStage is set 0.1 s later, after the page has become
            // active.
            Invoke("setDef",0.1f);
            SetTixing(Hero.Myhero.m_TixingToStart);
            ShowTips();
        }
        else
        {
            m_IsShow = false;
        }
    } 

    public void ShowTips()
    {
        if (Hero.Myhero.m_isUnlockNew){
            // When m_isUnlockNew is set, the tip appears after 2.5 s: always for types below 6,
            // for type 6 only if m_HaveReminded is 1, and never above 6.
            if(Hero.Myhero.m_TixingToStart<6){
                StartCoroutine(_unlockTip());
            }else if(Hero.Myhero.m_TixingToStart== 6&&Hero.Myhero.m_HaveReminded== 1){
                StartCoroutine(_unlockTip());
            }
        }
    }

    public void SetTixing(int m_tixing)
    {
        m_TixingSprite.spriteName = "Question_"+m_tixing.ToString();
        // The scale is saved and restored so the sprite keeps its scene scale after
        // MakePixelPerfect.
        Vector3 scale = m_TixingSprite.transform.localScale;
        m_TixingSprite.MakePixelPerfect();
        m_TixingSprite.transform.localScale = scale;

        SetData(m_tixing);
    }

    public void SetData(int m_tixing)
    {
        for (int i = 0; i < m_StageItemList.Length; i++)
        {
            m_StageItemList[i].DisableStars();
            // m_CorrectNumberList[m_tixing] needs an entry for every stage button.
            int m_Num = Hero.Myhero.m_CorrectNumberList[m_tixing][i];
            // A negative count marks a locked stage: the lock shows, the label reads "0/10", and
            // the button cannot be pressed.
            if (m_Num < 0)
            {
                m_StageItemList[i].m_lockGameobject.SetActive(true);
                m_StageItemList[i].m_label.text = "0/10";
                m_StageItemList[i].m_canPress = false;
            }
            else
            {
                m_StageItemList[i].m_lockGameobject.SetActive(false);
                m_StageItemList[i].m_label.text = m_Num+"/10";
                m_StageItemList[i].m_canPress = true;
                // Star rules: 6 or 7 correct gives one star, 8 or 9 gives two, 10 gives three, and
                // below 6 gives none. DisableStars runs before any of these are turned on.
                if (m_Num >= 6 && m_Num<8)
                {
                    m_StageItemList[i].m_GameStarList[0].enabled = true;
                }else if (m_Num >= 8 && m_Num < 10)
                {
                    m_StageItemList[i].m_GameStarList[0].enabled = true;
                    m_StageItemList[i].m_GameStarList[1].enabled = true;
                }else if(m_Num == 10)
                {
                    m_StageItemList[i].m_GameStarList[0].enabled = true;
                    m_StageItemList[i].m_GameStarList[1].enabled = true;
                    m_StageItemList[i].m_GameStarList[2].enabled = true;
                }
            }
            
            // Only a perfect 10 gets circle_2; every other stage, locked ones included, gets
            // circle_1.
            if (m_Num == 10)
            {
                m_StageItemList[i].m_sprite.spriteName = "circle_2";
            }
            else
            {
                m_StageItemList[i].m_sprite.spriteName = "circle_1";
            }
            m_StageItemList[i].m_sprite.MakePixelPerfect();
        }
        m_canEscapeReturn = true;
        // m_ShowStar holds the index of a stage whose stars should be played; -1 means none.
        if (Hero.Myhero.m_ShowStar >= 0)
        {
            // Escape-return and every stage button stay off until this playback ends.
            m_canEscapeReturn = false;
            m_StageItemList[Hero.Myhero.m_ShowStar].DisableStars();
            for (int i = 0; i < m_StageItemList.Length; i++)
            {
                m_StageItemList[i].m_canPress = false;
            }

            if (GetStarNum(Hero.Myhero.m_ShowStar) > 0)
            {
                // Each star gets its own coroutine, delayed by its index times 0.6 s, so three
                // stars appear at 0, 0.6 and 1.2 s.
                for (int i = 0; i < GetStarNum(Hero.Myhero.m_ShowStar); i++)
                {
                    object[] m_object = new object[3];
                    m_object[0] = m_StageItemList[Hero.Myhero.m_ShowStar].m_GameStarList[i];
                    m_object[1] = i;
                    StartCoroutine(playStar(m_object));
                }
            }
            // A perfect stage records itself in m_lastBtn and opens the wheel after 3.5 s. Btn_end
            // later restores focus there and calls SetData, which re-enables the buttons. With
            // fewer stars, Can_Press re-runs SetData after 3.5 s.
            if (GetStarNum(Hero.Myhero.m_ShowStar) == 3)
            {
                Hero.Myhero.m_lastBtn = m_StageItemList[Hero.Myhero.m_ShowStar].gameObject;
                StartCoroutine(ShowHappyWheel(3.5f));
            }
            else
            {
                StartCoroutine(Can_Press(3.5f));
            }
            // Reset so the later SetData pass does not play the stars again.
            Hero.Myhero.m_ShowStar = -1;
        }
        // Stage index 0 is never handled here, because the test is greater than 0.
        if (Hero.Myhero.m_ShowUnlock > 0)
        {
            Invoke("setUnlock", 2.5f);
            // Forces the pre-unlock look, with the lock and circle_1, over what the loop just
            // drew; setUnlock swaps them 2.5 s later.
            m_StageItemList[Hero.Myhero.m_ShowUnlock].m_sprite.spriteName = "circle_1";
            m_StageItemList[Hero.Myhero.m_ShowUnlock].m_sprite.MakePixelPerfect();
            m_ToBeUnlock = m_StageItemList[Hero.Myhero.m_ShowUnlock].m_lockGameobject;
            m_ToBeUnlock.SetActive(true);
        }
    }

    private IEnumerator Can_Press(float m_time)
    {
        yield return new WaitForSeconds(m_time);
        // By now m_ShowStar is -1, so this pass makes the buttons pressable again and restores
        // m_canEscapeReturn.
        SetData(Hero.Myhero.m_TixingToStart);
    }

    private void setUnlock()
    {
        CancelInvoke("setUnlock");
        m_StageItemList[Hero.Myhero.m_ShowUnlock].m_sprite.spriteName = "circle_2";
        m_StageItemList[Hero.Myhero.m_ShowUnlock].m_sprite.MakePixelPerfect();
        GameObject newFireworkEffect = Instantiate(m_unlockEffect, m_ToBeUnlock.transform.position, Quaternion.identity) as GameObject;
        newFireworkEffect.transform.localScale = Vector3.one;
        m_ToBeUnlock.SetActive(false);
        GameSounds.Instance.PlaySound("SE_1040");
        Hero.Myhero.m_lastBtn = m_StageItemList[Hero.Myhero.m_ShowUnlock].gameObject;

        // Reset only after the index has been used above.
        Hero.Myhero.m_ShowUnlock = -1;
        StartCoroutine(ShowHappyWheel(2.0f));
    }

    private IEnumerator ShowHappyWheel(float m_delaytime)
    {
        yield return new WaitForSeconds(m_delaytime);
        UI_HappyWheel.Instance.SetShow(true);
    }

    public int GetStarNum(int m_index)
    {
        // Reads the row for Hero.Myhero.m_TixingToStart. For example, 7 gives 1 star, 9 gives 2,
        // 10 gives 3, and 5 or -1 gives 0.
        int m_num = Hero.Myhero.m_CorrectNumberList[Hero.Myhero.m_TixingToStart][m_index];
        if (m_num >= 6 && m_num < 8)
        {
            return 1;
        }
        else if (m_num >= 8 && m_num < 10)
        {
            return 2;
        }
        else if (m_num == 10)
        {
            return 3;
        }
        else
        {
            return 0;
        }
    }

    public void StartWheel()
    {
        // Cancels any pending Invoke of itself, so the wheel opens once.
        CancelInvoke("StartWheel");
        UI_HappyWheel.Instance.SetShow(true);
    }

    IEnumerator playStar(object[] m_object)
    {
        // m_object[0] is the star sprite, and m_object[1] is its boxed index, used to scale the
        // delay.
        UISprite star = m_object[0] as UISprite;
        int time = (int)m_object[1];
        yield return new WaitForSeconds(time*0.6f);
        GameObject newStar = Instantiate(m_StarEffect, star.transform.position, Quaternion.identity) as GameObject;
        newStar.transform.localScale = Vector3.one;
        GameSounds.Instance.PlaySound("SE_1014");
        star.enabled = true;
    }
    #endregion public functions

    private IEnumerator _unlockTip()
    {
        yield return new WaitForSeconds(2.5f);
        // Focus is saved in m_lastBtn before the unlock tips panel opens.
        Hero.Myhero.m_lastBtn = UICamera.selectedObject;
        UI_unlocktips.Instance.SetShow(true);
    }
    private void setDef()
    {
        // m_SelectedStage must be a valid index into m_StageItemList; UI_TixingPanel.SetShow
        // resets it to 0.
        UICamera.selectedObject = m_StageItemList[Hero.Myhero.m_SelectedStage].gameObject;
    }

    private void CallWheel(){
        // Opens the wheel only if it exists, saving the current focus first.
        if((UI_HappyWheel.Instance!=null)){
            Hero.Myhero.m_lastBtn = UICamera.selectedObject;
            UI_HappyWheel.Instance.SetShow(true);
        }
    }
}
