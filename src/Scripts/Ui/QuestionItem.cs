/*
 * Answer button on the quiz panel: its slot index comes from the object name, and a click forwards
 * that slot and its correct flag to UI_GamePanel.CheckCorrect unless the panel blocks input.
 */
using UnityEngine;

public class QuestionItem : MonoBehaviour
{
    /// <summary>
    /// UI_GamePanel sets this to 1 on the slot holding the correct answer and to 0 on the others.
    /// </summary>
    public int m_Correctindex = 0;
    [HideInInspector]
    public int m_itemid = 0;

    public UISprite m_background;
    public UISprite m_checksprite;
    public UILabel m_label;

    UI_GamePanel m_tempInstace;

    void Start()
    {
        CheckID();
        m_tempInstace = UI_GamePanel.Instance;
    }

    //按钮响应
    public void On_Click()
    {
        if (!m_tempInstace.m_canpress || m_tempInstace.m_gameover)
        {
            return;
        }
        m_tempInstace.CheckCorrect(m_itemid, m_Correctindex);
    }

    void CheckID()
    {
        // Names A, B and C give slots 0 to 2; any other name gives slot 3.
        if (this.gameObject.name == "A")
        {
            m_itemid = 0;
        }
        else if (this.gameObject.name == "B")
        {
            m_itemid = 1;
        }
        else if (this.gameObject.name == "C")
        {
            m_itemid = 2;
        }
        else
        {
            m_itemid = 3;
        }
    }
}
