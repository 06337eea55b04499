/*
 * Runs one quiz round: when the load broadcast fires, Start_Game builds a pool of question ids for
 * the chosen category and stage, then shows the questions one at a time. Each question starts a
 * countdown that SetCDtime drives through InvokeRepeating, and DefaultFunc enables answering half
 * a second after SetQuestion. An answer arrives from QuestionItem through CheckCorrect, which
 * spends one SP, marks the button and schedules RefreshQuestion; a timeout in SetCDtime also
 * spends one SP and schedules RefreshQuestion when SP remains. RefreshQuestion sets the animator's
 * "out" trigger, and one second later RefreshQuestion2 asks the next question, until the pool is
 * empty and GameOver saves and returns to the main scene. The flags m_canpress, m_CanCounting and
 * m_gameover are shared with QuestionItem and UI_help, which use them to gate clicks and pause the
 * timer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UI_GamePanel : MonoBehaviour
{
    #region var Defines
    /// <summary>
    /// Voice ids for each category, indexed by Hero.Myhero.m_TixingToStart; an id n is played as
    /// sound "SE_n", taken from m_right after a correct answer or from m_wrong after a wrong one.
    /// </summary>
    [System.Serializable]
    public class SoundList
    {
        public List<int> m_right;
        public List<int> m_wrong;
    }
    public static UI_GamePanel Instance;
    /// <summary>
    /// Ids of the questions not yet asked in this round. SetQuestion removes each id as it is
    /// shown, so the count also drives the progress text and the end of the round.
    /// </summary>
    public List<int> m_QuestionListNum = new List<int>();
    /// <summary>
    /// Every question of the chosen category, keyed by m_ID and rebuilt by SetTixing; ids drawn
    /// from the pool are looked up here.
    /// </summary>
    public Dictionary<int, QuestionsConfigItem> TempConfigList = new Dictionary<int, QuestionsConfigItem>();
    public List<SoundList> m_SoundList;
    public GameObject m_UIroot;
    public UILabel m_Questions;
    public UISprite m_PersonSprite;
    public UISprite m_PersonName;

    public UILabel m_CDtime;
    public GameObject m_DialogOB;
    public UISprite m_dialogSprite;

    public UILabel m_SPcount;
    public UILabel m_ItemCount;
    public GameObject m_ItemSprite;
    [HideInInspector]
    public bool m_isTimeUp = false;

    public UILabel m_QuestionDone;
    /// <summary>
    /// The four answer buttons, in slot order 0 to 3, matching QuestionItem.m_itemid.
    /// </summary>
    public QuestionItem[] m_QuestionItemList;
    public Animator m_animator;

    public GameObject m_flash;

    #endregion
    #region var BaseMethod
    void Awake()
    {
        // Instance is set in Awake so that QuestionItem and UI_help can reach the panel from Start
        // or later; OnDestroy removes both handlers again.
        Instance = this;
        UIpanelLoad.m_broadcastStart += this.Start_Game;
        GameControl.RefreshSPHandle += RefreshSP;
    }
    /// <summary>
    /// True only while the current question accepts an answer: DefaultFunc sets it, and
    /// CheckCorrect or a timeout clears it.
    /// </summary>
    public bool m_canpress { get; set; }
    public bool m_canUseitem { get; set; }
    public bool m_gameover { get; set; }
    public int m_CurrentCorrectNum { get; set; }
    public int m_CDcount { get; set; }
    /// <summary>
    /// When false, SetCDtime returns without ticking; UI_help uses this to freeze the countdown
    /// without cancelling the invoke.
    /// </summary>
    public bool m_CanCounting { get; set; }
    /// <summary>
    /// Size of the pool at the start of the round, used as the denominator of the progress text.
    /// </summary>
    public int m_MaxQuestionDone { get; set; }

    private void Start_Game()
    {
        // Order matters: SetTixing must fill the pool before StartQuestion draws from it, and
        // StartSet leaves m_canpress false until the delayed DefaultFunc from SetQuestion enables
        // it.
        RefreshSP();
        StartSet();
        SetTixing(Hero.Myhero.m_TixingToStart);
        SetShow(true);
        StartQuestion();
        m_isTimeUp = false;
    }

    void StartSet()
    {
        m_CanCounting = true;
        m_canpress = false;
        m_gameover = false;
        m_canUseitem = false;
    }
    void OnDestroy()
    {
        UIpanelLoad.m_broadcastStart -= this.Start_Game;
        GameControl.RefreshSPHandle -= RefreshSP;
    }
    #endregion
    #region var Player Method
    void StartQuestion()
    {
        DisableCheck();
        // Draws a random remaining id; the pool must not be empty at this point.
        int m_randomQuestion = Random.Range(0, m_QuestionListNum.Count);
        m_randomQuestion = m_QuestionListNum[m_randomQuestion];

        // SetCDtime takes one tick per call, scheduled every 0.01 s, and the label shows m_CDcount
        // / 100 and the remainder, so 1900 appears as 19:00 and counts down to 00:00.
        m_CDcount = 1900;
        InvokeRepeating("SetCDtime", 0.0001f, 0.01f);
        SetQuestion(m_randomQuestion, false);
    }
    void RefreshQuestion()
    {
        // Both cancels stop a duplicate RefreshQuestion and the old countdown before the next
        // question is prepared.
        CancelInvoke("RefreshQuestion");
        CancelInvoke("SetCDtime");
        // An empty pool here means the question just answered was the last one, because
        // SetQuestion removes each id when it shows it.
        if (m_QuestionListNum.Count <= 0)
        {
            GameOver();
            return;
        }
        if (m_animator != null)
        {
            m_animator.SetTrigger("out");      
        }
        // The one-second delay leaves time for the "out" transition before the next question
        // replaces the texts.
        Invoke("RefreshQuestion2", 1.0f);
    }
    public void RefreshQuestion2()
    {
        CancelInvoke("RefreshQuestion2");

        DisableCheck();
        int m_randomQuestion = Random.Range(0, m_QuestionListNum.Count);
        m_randomQuestion = m_QuestionListNum[m_randomQuestion];

        m_CDcount = 1900;
        InvokeRepeating("SetCDtime", 0.0001f, 0.01f);
        SetQuestion(m_randomQuestion, false);

        // Selection moves to the first answer only while the UI_buytips_xiaomi panel and the pause
        // panel are closed, so it is not taken away from those panels.
        if (!UI_buytips_xiaomi.Instance.m_UIroot.activeSelf && !UI_pause.Instance.m_IsShow)
        {
            UICamera.selectedObject = m_QuestionItemList[0].gameObject;
        }
    }

    public void SetShow(bool m_bValue)
    {
        // The flash is hidden on every call; SetCDtime turns it on again when the countdown
        // reaches 500.
        m_flash.SetActive(false);
        if (m_UIroot.activeSelf != m_bValue)
        {
            m_UIroot.SetActive(m_bValue);
        }
        if (m_bValue)
        {
            // Gives NGUI's selection to the first answer button whenever the panel is shown.
            UICamera.selectedObject = m_QuestionItemList[0].gameObject;
        }
        else
        {
          
        }
    }

    public void DisableCheck()
    {
        // Restores all four buttons to the unanswered look and clears every correct flag. It must
        // run before SetQuestion, which sets the flag on exactly one button.
        foreach (QuestionItem item in m_QuestionItemList)
        {
            item.transform.localScale = Vector3.one;
            item.m_background.spriteName = "normal";
            item.m_checksprite.enabled = false;
            item.m_label.color = Color.black;
            item.m_Correctindex = 0;
        }
    }

    public void CheckCorrect(int m_itemid, int m_checkID, bool m_isUseItem = false)
    {
        // Guards against a second answer: the flag is cleared at once, and only DefaultFunc sets
        // it again for the next question.
        if (!m_canpress)
        {
            return;
        }
        m_canpress = false;

        {
            // Each answer costs one SP through a PhotonGame request, and RefreshSP then redraws
            // the labels from Hero.Myhero. With no SP left, the UI_Tilitips panel opens with enter
            // type 1 and the method returns before the answer is marked; m_canpress stays false
            // and the countdown keeps running.
            if (Hero.Myhero.m_SP > 0)
            {
                PhotonGame.Instance.Request_changeRoleSP(-1);
                if (PhotonGame.Instance)
                {
                    PhotonGame.Instance.Update_TongjiTili(Hero.Myhero.m_TixingToStart, Hero.Myhero.m_CurrentStage, 1);
                }
                RefreshSP();
            }
            else
            {
                UI_Tilitips.Instance.m_tilienter.m_EnterType = 1;
                UI_Tilitips.Instance.m_tilienter.SetEnable(true);
                if (UI_Tilitips.Instance)
                {
                    UI_Tilitips.Instance.SetShow(true, false);
                }
                return;
            }
        }

        bool isDone = false;

        // A count of 0 here means the question on screen was the last one in the pool, so the
        // dialog shows "done"; RefreshQuestion later sees the same empty pool and calls GameOver.
        if (m_QuestionListNum.Count == 0)
        {
            isDone = true;
        }

        if (!isDone)
        {
            // m_checkID is the button's m_Correctindex, which is 1 only for the correct answer.
            if (m_checkID > 0)
            {
                m_CurrentCorrectNum++;
                m_QuestionItemList[m_itemid].m_background.spriteName = "correct";
                m_QuestionItemList[m_itemid].m_checksprite.spriteName = "yes";
                m_QuestionItemList[m_itemid].m_label.color = Color.white;
                m_dialogSprite.spriteName = "correct";
                //正确提示音
                if (m_isUseItem)
                {
                    GameSounds.Instance.PlaySound("SE_1011");
                }
                else
                {
                    GameSounds.Instance.PlaySound("SE_1018");
                }
               

                // The count is the number of questions left after this one. With a pool of 9, the
                // extra voice plays when 6 or 3 remain, which is after questions 3 and 6; the
                // final question is handled in the branch below.
                if (m_QuestionListNum.Count % 3 == 0)
                {
                    // Picks a random id from this category's m_right list and plays it as "SE_"
                    // followed by that id.
                    int m_rightRand = Random.Range(0, m_SoundList[Hero.Myhero.m_TixingToStart].m_right.Count);
                    GameSounds.Instance.PlaySound("SE_" + m_SoundList[Hero.Myhero.m_TixingToStart].m_right[m_rightRand]);
                }
            }
            else
            {
                m_QuestionItemList[m_itemid].m_background.spriteName = "wrong";
                m_QuestionItemList[m_itemid].m_checksprite.spriteName = "no";
                m_dialogSprite.spriteName = "wrong";
                //错误提示音
                int m_wrongRand = Random.Range(0, m_SoundList[Hero.Myhero.m_TixingToStart].m_wrong.Count);
                // A wrong answer plays a random voice from the category's m_wrong list and leaves
                // m_CurrentCorrectNum unchanged.
                GameSounds.Instance.PlaySound("SE_" + m_SoundList[Hero.Myhero.m_TixingToStart].m_wrong[m_wrongRand]);
            }
        }
        else
        {
            m_dialogSprite.spriteName = "done";
            if (m_checkID > 0)
            {
                m_CurrentCorrectNum++;
                m_QuestionItemList[m_itemid].m_background.spriteName = "correct";
                m_QuestionItemList[m_itemid].m_checksprite.spriteName = "yes";
                m_QuestionItemList[m_itemid].m_label.color = Color.white;
                GameSounds.Instance.PlaySound("SE_1018");
                // The count is 0 here and 0 % 3 is 0, so a correct final answer always adds the
                // voice line.
                if (m_QuestionListNum.Count % 3 == 0)
                {
                    int m_rightRand = Random.Range(0, m_SoundList[Hero.Myhero.m_TixingToStart].m_right.Count);
                    GameSounds.Instance.PlaySound("SE_" + m_SoundList[Hero.Myhero.m_TixingToStart].m_right[m_rightRand]);
                }
            }
            else
            {
                // The final wrong answer marks the button but leaves the dialog on "done".
                m_QuestionItemList[m_itemid].m_background.spriteName = "wrong";
                m_QuestionItemList[m_itemid].m_checksprite.spriteName = "no";
                //错误提示音
                int m_wrongRand = Random.Range(0, m_SoundList[Hero.Myhero.m_TixingToStart].m_wrong.Count);
                GameSounds.Instance.PlaySound("SE_" + m_SoundList[Hero.Myhero.m_TixingToStart].m_wrong[m_wrongRand]);
            }
        }
        // The warning sound and flash that SetCDtime starts at 500 ticks are stopped here so they
        // do not carry into the next question.
        CancelInvoke("TimeSound");
        m_flash.SetActive(false);
        m_DialogOB.SetActive(true);
        m_QuestionItemList[m_itemid].m_checksprite.enabled = true;
        m_QuestionItemList[m_itemid].transform.localScale = Vector3.one * 1.06f;
        // The countdown stops so that the timeout branch of SetCDtime cannot fire while the result
        // is shown.
        CancelInvoke("SetCDtime");
        Invoke("RefreshQuestion", 1.0f);
    }

    public void SetTixing(int m_tixing)
    {
        m_PersonSprite.spriteName = "NPC_" + m_tixing;
        // MakePixelPerfect resizes the sprite to its new image; saving and restoring localScale
        // keeps the scale that was set in the scene.
        Vector3 m_scale = m_PersonSprite.transform.localScale;
        m_PersonSprite.MakePixelPerfect();
        m_PersonSprite.transform.localScale = m_scale;
        m_PersonName.spriteName = ("person_name_" + m_tixing);
        // Clearing both collections and the score lets a new round start from nothing.
        m_QuestionListNum.Clear();
        TempConfigList.Clear();
        m_CurrentCorrectNum = 0;
        // Cases 0 to 6 each copy one category's config into TempConfigList and fill the pool. Any
        // other value leaves both empty and sets m_MaxQuestionDone to 0.
        switch (m_tixing)
        {
            case 0:
                foreach (EnjoyConfigItem item in EnjoyConfig.Instance.EnjoyConfigList.Values)
                {
                    QuestionsConfigItem m_tempItem = new QuestionsConfigItem();
                    m_tempItem.m_ID = item.m_ID;
                    m_tempItem.m_Question = item.m_Question;
                    m_tempItem.m_Correct = item.m_Correct;
                    m_tempItem.m_Wrong1 = item.m_Wrong1;
                    m_tempItem.m_Wrong2 = item.m_Wrong2;
                    m_tempItem.m_Wrong3 = item.m_Wrong3;
                    // Dictionary.Add throws on a duplicate key, so every item's m_ID must be
                    // unique within its category.
                    TempConfigList.Add(m_tempItem.m_ID, m_tempItem);
                }
                foreach (int key in EnjoyConfig.Instance.EnjoyConfigList.Keys)
                {
                    // Only ids in [(stage+1)*1000, (stage+2)*1000) join the pool: stage 0 takes
                    // 1000 to 1999, and stage 2 takes 3000 to 3999. The pool holds config keys,
                    // but SetQuestion looks them up in TempConfigList, which is keyed by m_ID, so
                    // each key must equal its item's m_ID.
                    if (key >= (Hero.Myhero.m_CurrentStage + 1) * 1000 && key < (Hero.Myhero.m_CurrentStage + 2) * 1000)
                    {
                        m_QuestionListNum.Add(key);
                    }
                }
                break;
            // Cases 1 to 6 repeat the copy and stage filter of case 0, each for a different
            // config.
            case 1:
                foreach (EncyclopediaConfigItem item in EncyclopediaConfig.Instance.EncyclopediaConfigList.Values)
                {
                    QuestionsConfigItem m_tempItem = new QuestionsConfigItem();
                    m_tempItem.m_ID = item.m_ID;
                    m_tempItem.m_Question = item.m_Question;
                    m_tempItem.m_Correct = item.m_Correct;
                    m_tempItem.m_Wrong1 = item.m_Wrong1;
                    m_tempItem.m_Wrong2 = item.m_Wrong2;
                    m_tempItem.m_Wrong3 = item.m_Wrong3;
                    TempConfigList.Add(m_tempItem.m_ID, m_tempItem);
                }
                foreach (int key in EncyclopediaConfig.Instance.EncyclopediaConfigList.Keys)
                {
                    if (key >= (Hero.Myhero.m_CurrentStage + 1) * 1000 && key < (Hero.Myhero.m_CurrentStage + 2) * 1000)
                    {
                        m_QuestionListNum.Add(key);
                    }
                }
                break;
            case 2:
                foreach (MusicConfigItem item in MusicConfig.Instance.MusicConfigList.Values)
                {
                    QuestionsConfigItem m_tempItem = new QuestionsConfigItem();
                    m_tempItem.m_ID = item.m_ID;
                    m_tempItem.m_Question = item.m_Question;
                    m_tempItem.m_Correct = item.m_Correct;
                    m_tempItem.m_Wrong1 = item.m_Wrong1;
                    m_tempItem.m_Wrong2 = item.m_Wrong2;
                    m_tempItem.m_Wrong3 = item.m_Wrong3;
                    TempConfigList.Add(m_tempItem.m_ID, m_tempItem);
                }
                foreach (int key in MusicConfig.Instance.MusicConfigList.Keys)
                {
                    if (key >= (Hero.Myhero.m_CurrentStage + 1) * 1000 && key < (Hero.Myhero.m_CurrentStage + 2) * 1000)
                    {
                        m_QuestionListNum.Add(key);
                    }
                }
                break;
            case 3:
                foreach (HistoryConfigItem item in HistoryConfig.Instance.HistoryConfigList.Values)
                {
                    QuestionsConfigItem m_tempItem = new QuestionsConfigItem();
                    m_tempItem.m_ID = item.m_ID;
                    m_tempItem.m_Question = item.m_Question;
                    m_tempItem.m_Correct = item.m_Correct;
                    m_tempItem.m_Wrong1 = item.m_Wrong1;
                    m_tempItem.m_Wrong2 = item.m_Wrong2;
                    m_tempItem.m_Wrong3 = item.m_Wrong3;
                    TempConfigList.Add(m_tempItem.m_ID, m_tempItem);
                }
                foreach (int key in HistoryConfig.Instance.HistoryConfigList.Keys)
                {
                    if (key >= (Hero.Myhero.m_CurrentStage + 1) * 1000 && key < (Hero.Myhero.m_CurrentStage + 2) * 1000)
                    {
                        m_QuestionListNum.Add(key);
                    }
                }
                break;
            case 4:
                foreach (GameConfigItem item in GameConfig.Instance.GameConfigList.Values)
                {
                    QuestionsConfigItem m_tempItem = new QuestionsConfigItem();
                    m_tempItem.m_ID = item.m_ID;
                    m_tempItem.m_Question = item.m_Question;
                    m_tempItem.m_Correct = item.m_Correct;
                    m_tempItem.m_Wrong1 = item.m_Wrong1;
                    m_tempItem.m_Wrong2 = item.m_Wrong2;
                    m_tempItem.m_Wrong3 = item.m_Wrong3;
                    TempConfigList.Add(m_tempItem.m_ID, m_tempItem);
                }
                foreach (int key in GameConfig.Instance.GameConfigList.Keys)
                {
                    if (key >= (Hero.Myhero.m_CurrentStage + 1) * 1000 && key < (Hero.Myhero.m_CurrentStage + 2) * 1000)
                    {
                        m_QuestionListNum.Add(key);
                    }
                }
                break;
            case 5:
                foreach (DongmanConfigItem item in DongmanConfig.Instance.DongmanConfigList.Values)
                {
                    QuestionsConfigItem m_tempItem = new QuestionsConfigItem();
                    m_tempItem.m_ID = item.m_ID;
                    m_tempItem.m_Question = item.m_Question;
                    m_tempItem.m_Correct = item.m_Correct;
                    m_tempItem.m_Wrong1 = item.m_Wrong1;
                    m_tempItem.m_Wrong2 = item.m_Wrong2;
                    m_tempItem.m_Wrong3 = item.m_Wrong3;
                    TempConfigList.Add(m_tempItem.m_ID, m_tempItem);
                }
                foreach (int key in DongmanConfig.Instance.DongmanConfigList.Keys)
                {
                    if (key >= (Hero.Myhero.m_CurrentStage + 1) * 1000 && key < (Hero.Myhero.m_CurrentStage + 2) * 1000)
                    {
                        m_QuestionListNum.Add(key);
                    }
                }
                break;
            case 6:
                foreach (SportsConfigItem item in SportsConfig.Instance.SportsConfigList.Values)
                {
                    QuestionsConfigItem m_tempItem = new QuestionsConfigItem();
                    m_tempItem.m_ID = item.m_ID;
                    m_tempItem.m_Question = item.m_Question;
                    m_tempItem.m_Correct = item.m_Correct;
                    m_tempItem.m_Wrong1 = item.m_Wrong1;
                    m_tempItem.m_Wrong2 = item.m_Wrong2;
                    m_tempItem.m_Wrong3 = item.m_Wrong3;
                    TempConfigList.Add(m_tempItem.m_ID, m_tempItem);
                }
                foreach (int key in SportsConfig.Instance.SportsConfigList.Keys)
                {
                    if (key >= (Hero.Myhero.m_CurrentStage + 1) * 1000 && key < (Hero.Myhero.m_CurrentStage + 2) * 1000)
                    {
                        m_QuestionListNum.Add(key);
                    }
                }
                break;
        }
        // This is read before any question is removed, so it holds the round's total.
        m_MaxQuestionDone = m_QuestionListNum.Count;
    }

    public void RefreshSP()
    {
        // Both labels read Hero.Myhero directly, so callers run this after any change to SP or to
        // the item count.
        m_SPcount.text = Hero.Myhero.m_SP.ToString();
        m_ItemCount.text = Hero.Myhero.m_itemNum.ToString();
    }

    public void SetQuestion(int m_index, bool isfirst)
    {
        // An id that is not in the pool only logs an error; DefaultFunc is still scheduled at the
        // end.
        if (m_QuestionListNum.Contains(m_index))
        {
            // The text starts fully transparent and fades in over 0.5 s, the same delay after
            // which DefaultFunc enables answering.
            m_Questions.color = new Color(1, 1, 1, 0);
            TweenColor.Begin(m_Questions.gameObject, 0.5f, new Color(1, 1, 1, 1));
            m_Questions.text = TempConfigList[m_index].m_Question;
            m_DialogOB.SetActive(false);
            // Progress is computed before this id is removed: with 10 in total and 10 left it
            // shows 1/10, and with 1 left it shows 10/10.
            m_QuestionDone.text = string.Format(StringsConfig.Instance.GetString("lbl_questionshu"), (m_MaxQuestionDone - m_QuestionListNum.Count + 1).ToString() + "/" + m_MaxQuestionDone.ToString());
            // Holds the slot indices still free. Removing by value matches removing by position
            // here because the values are distinct.
            List<int> m_posList = new List<int>{ 0,1,2,3};
            // With isfirst, the correct answer goes to slot 0; otherwise it goes to a random slot
            // from 0 to 3, since the int form of Random.Range excludes the upper bound 4.
            if (!isfirst)
            {
                int m_SetIndex = Random.Range(0, 4);
                m_QuestionItemList[m_posList[m_SetIndex]].m_Correctindex = 1;
                m_QuestionItemList[m_posList[m_SetIndex]].m_label.text = TempConfigList[m_index].m_Correct;
                m_posList.Remove(m_posList[m_SetIndex]);
            }
            else
            {
                m_QuestionItemList[m_posList[0]].m_Correctindex = 1;
                m_QuestionItemList[m_posList[0]].m_label.text = TempConfigList[m_index].m_Correct;
                m_posList.Remove(m_posList[0]);
            }

            // The wrong answers fill the remaining slots in random order: the pick made with 3
            // slots free gets m_Wrong1, the one with 2 free gets m_Wrong2, and the last gets
            // m_Wrong3.
            while (m_posList.Count > 0)
            {
                int m_SetIndex = Random.Range(0, m_posList.Count);
                m_QuestionItemList[m_posList[m_SetIndex]].m_Correctindex = 0;
                if (m_posList.Count > 2)
                {
                    m_QuestionItemList[m_posList[m_SetIndex]].m_label.text = TempConfigList[m_index].m_Wrong1;
                }
                else if (m_posList.Count == 2)
                {
                    m_QuestionItemList[m_posList[m_SetIndex]].m_label.text = TempConfigList[m_index].m_Wrong2;
                }
                else
                {
                    m_QuestionItemList[m_posList[m_SetIndex]].m_label.text = TempConfigList[m_index].m_Wrong3;
                }
                m_posList.Remove(m_posList[m_SetIndex]);
            }
            // Removing the id keeps it from being drawn again and shrinks the count that drives
            // the progress text and the end of the round.
            m_QuestionListNum.Remove(m_index);
        }
        else
        {
            Debug.LogError("No this '" + m_index + "' question!");
        }
        Invoke("DefaultFunc", 0.5f);
    }

    public void DefaultFunc()
    {
        CancelInvoke("DefaultFunc");
        // Answering stays disabled while the UI_Tilitips or UI_TipsOK panel is open, and in that
        // case both flags are left false.
        if (!UI_Tilitips.Instance.m_UIroot.activeSelf && !UI_TipsOK.Instance.m_UIroot.activeSelf)
        {
            m_canpress = true;
            m_canUseitem = true;
        }
    }
    
    public void SetCDtime()
    {
        if (!m_CanCounting)
        {
            return;
        }
        if (m_CDcount > 0)
        {
            m_CDcount--;
            // At 500 ticks left (05:00 on the label), the warning sound starts repeating every
            // second and the flash shows. The help page opens if help has not been used and the
            // player holds at least one item; ShowHelpTips sets m_UsedHelp to 1, so this check
            // does not open it again.
            if (m_CDcount == 500)
            {
                InvokeRepeating("TimeSound", 0.001f, 1.0f);
                m_flash.SetActive(true);
                if (Hero.Myhero.m_UsedHelp <= 0 && Hero.Myhero.m_itemNum > 0)
                {
                    ShowHelpTips();
                }
            }
        }
        else
        {
            //超时

            m_dialogSprite.spriteName = "timeup";
            // The timeout branch runs on the call after the label has shown 00:00: the dialog
            // shows timeup, and the countdown, the warning sound and the flash all stop.
            m_DialogOB.SetActive(true);

            CancelInvoke("SetCDtime");
            CancelInvoke("TimeSound");
            m_flash.SetActive(false);

            m_CDcount = 0;
            // A timeout costs one SP: Hero.Myhero.m_SP is lowered locally, a PhotonGame request
            // sends the same change, and the round moves on after one second. Without SP,
            // m_isTimeUp is set, the UI_Tilitips panel opens, and the method returns before
            // updating the label.
            if (Hero.Myhero.m_SP > 0)
            {
                Hero.Myhero.m_SP--;
                PhotonGame.Instance.Request_changeRoleSP(-1);
                if (PhotonGame.Instance)
                {
                    PhotonGame.Instance.Update_TongjiTili(Hero.Myhero.m_TixingToStart, Hero.Myhero.m_CurrentStage, 1);
                }
                RefreshSP();
                m_canpress = false;
                Invoke("RefreshQuestion", 1.0f);
            }
            else
            {
                m_isTimeUp = true;
                if (UI_Tilitips.Instance)
                {
                    UI_Tilitips.Instance.SetShow(true, false);
                }
                return;
            }
        }
        // Splits the tick count into two fields: 1234 becomes 12 and 34 and is shown as 12:34,
        // while 5 is shown as 00:05.
        int m_cdtime0 = m_CDcount / 100;
        int m_cdtime1 = m_CDcount - m_cdtime0*100;
        m_CDtime.text = m_cdtime0.ToString().PadLeft(2, '0') + ":" + m_cdtime1.ToString().PadLeft(2, '0');
    }
    public void ShowHelpTips()
    {
        Hero.Myhero.m_UsedHelp = 1;
        UI_help.Instance.SetShow(true,0);
    }

    public void GameOver()
    {
        // m_gameover blocks further clicks through QuestionItem.On_Click.
        m_gameover = true;
        // The correct count is handed to Hero before save() so that the result is stored with the
        // save.
        Hero.Myhero.CalculateBeforeSave(m_CurrentCorrectNum);
        Hero.Myhero.m_ShowStage = 1;
        if (PhotonGame.Instance)
        {
            PhotonGame.Instance.Update_TongjiRenshu(Hero.Myhero.m_TixingToStart, Hero.Myhero.m_CurrentStage, 0);
        }
        Hero.Myhero.save();
        // The coroutine waits 0.2 s, then starts loading Game_Main asynchronously.
        StartCoroutine(GameReturnMain());
    }

    IEnumerator GameReturnMain()
    {
        yield return new WaitForSeconds(0.2f);
        Application.LoadLevelAsync("Game_Main");
    }
    #endregion

    /// <summary>
    /// SetCDtime invokes this every second from 500 ticks left until an answer or a timeout cancels
    /// it.
    /// </summary>
    void TimeSound()
    {
        GameSounds.Instance.PlaySound("SE_1007");
    }
}
