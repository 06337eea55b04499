/*
 * Closes the purchase tips popup and, if a button was saved, returns focus to it.
 */
using UnityEngine;

public class GetlibaoConfirm : MonoBehaviour {
    public void confirmGet()
    {
        UI_buytips_xiaomi.Instance.SetShow(false, false);
        if(Hero.Myhero.m_lastBtn)
        UICamera.selectedObject = Hero.Myhero.m_lastBtn;
    }
}
