/*
 * Closes UI_End, moves UI focus back to the object saved in Hero.Myhero.m_lastBtn, and re-runs
 * UI_stageselect.SetData for the current Hero.Myhero.m_TixingToStart.
 */
using UnityEngine;

public class Btn_end : MonoBehaviour
{
    public void On_click()
    {
        UI_End.Instance.SetShow(false);
        UICamera.selectedObject = Hero.Myhero.m_lastBtn;
        UI_stageselect.Instance.SetData(Hero.Myhero.m_TixingToStart);
    }
}
