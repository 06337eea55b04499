/*
 * Stage selection button: its stage id comes from the object name, and a click either opens the
 * UI_Tilitips panel or stores the stage in Hero and switches to the Game_Play scene. Clicks are
 * debounced for three seconds through RefreshCanpress, and locked stages do nothing further. The
 * SP check uses GetMaxStage, which returns 10 for stages 0 to 9 and 0 for any other id.
 */
using UnityEngine;
using System.Collections;

public class StageItem : MonoBehaviour
{
    public int m_stageID;
    public GameObject m_lockGameobject;
    public UISprite[] m_GameStarList;
    public UILabel m_label;
    public UISprite m_sprite;

    public bool m_canPress;

    void Awake()
    {
        SetDefaults();
    }

    public void On_Click()
    {
        if (m_canPress)
        {
            // The 3 s lock starts before the locked-stage check, so a click on a locked stage also
            // blocks the button for 3 s.
            StartCoroutine(RefreshCanpress());
            if (m_lockGameobject.activeSelf)
            {
                return;
            }
            // m_CurrentStage is set before the SP checks, so it holds this stage even when the
            // tips panel opens instead of the game.
            Hero.Myhero.m_CurrentStage = m_stageID;
            // For stages 0 to 9, SP from 1 to 9 opens the tips panel with entry enabled, SP of 0
            // or less opens it with entry disabled, and SP of 10 or more starts the stage. For an
            // id outside 0 to 9 the limit is 0, so any positive SP starts the stage.
            if (Hero.Myhero.m_SP > 0 && Hero.Myhero.m_SP < GetMaxStage(Hero.Myhero.m_CurrentStage))
            {
                UI_Tilitips.Instance.m_tilienter.m_EnterType = 0;
                UI_Tilitips.Instance.m_tilienter.SetEnable(true);
                if (UI_Tilitips.Instance)
                {
                    Hero.Myhero.m_lastBtn = UICamera.selectedObject;
                    UI_Tilitips.Instance.SetShow(true, true);
                    UI_Tilitips.Instance.m_TryStageID = m_stageID;
                }
                return;
            }
            else if (Hero.Myhero.m_SP <= 0)
            {
                UI_Tilitips.Instance.m_tilienter.m_EnterType = 0;
                UI_Tilitips.Instance.m_tilienter.SetEnable(false);
                if (UI_Tilitips.Instance)
                {
                    Hero.Myhero.m_lastBtn = UICamera.selectedObject;
                    UI_Tilitips.Instance.SetShow(true, true);
                    UI_Tilitips.Instance.m_TryStageID = m_stageID;
                }
                return;
            }

            Hero.Myhero.m_SelectedStage = m_stageID;
            UISwitchScene.Instance.ScaleDown("Game_Play");
        }
    }

    private int GetMaxStage(int m_index)
    {
        int result = 0;
        switch (m_index)
        {
            case 0:
                result = 10;
                break;
            case 1:
                result = 10;
                break;
            case 2:
                result = 10;
                break;
            case 3:
                result = 10;
                break;
            case 4:
                result = 10;
                break;
            case 5:
                result = 10;
                break;
            case 6:
                result = 10;
                break;
            case 7:
                result = 10;
                break;
            case 8:
                result = 10;
                break;
            case 9:
                result = 10;
                break;
        }
        return result;
    }

    IEnumerator RefreshCanpress()
    {
        m_canPress = false;
        yield return new WaitForSeconds(3.0f);
        m_canPress = true;
    }

    void SetDefaults()
    {
       
        m_canPress = true;
        if (name == "A")
        {
            m_stageID = 0;
        }
        else if (name == "B")
        {
            m_stageID = 1;
        }
        else if (name == "C")
        {
            m_stageID = 2;
        }
        else if (name == "D")
        {
            m_stageID = 3;
        }
        else if (name == "E")
        {
            m_stageID = 4;
        }
        else if (name == "F")
        {
            m_stageID = 5;
        }
        else if (name == "G")
        {
            m_stageID = 6;
        }
        else if (name == "H")
        {
            m_stageID = 7;
        }
        else if (name == "I")
        {
            m_stageID = 8;
        }
        else
        {
            m_stageID = 9;
        }
    }

    public void DisableStars()
    {
        for(int i = 0; i<m_GameStarList.Length; i++)
        {
            m_GameStarList[i].enabled = false;
        }
    }
}
