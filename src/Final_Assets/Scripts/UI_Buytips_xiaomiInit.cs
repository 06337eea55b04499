/*
 * Button handlers that open or close the purchase tips popup through its shared instance. Before
 * opening, they save the currently selected button in Hero.Myhero.m_lastBtn so closing code can
 * give focus back to it.
 */
using UnityEngine;

public class Btn_Buyitem : MonoBehaviour {
    public enum m_itemType
    {
        sp,
        item,
        libao,
    }
    public m_itemType m_type;
    public void check_click()
    {
        switch (m_type)
        {
            // The item type opens the popup with the second flag true and sp opens it with false.
            // libao does nothing.
            case m_itemType.item:
                Hero.Myhero.m_lastBtn = UICamera.selectedObject;
                if(UI_buytips_xiaomi.Instance)
                    UI_buytips_xiaomi.Instance.SetShow(true,true);
                break;
            case m_itemType.sp:
                Hero.Myhero.m_lastBtn = UICamera.selectedObject;
                if (UI_buytips_xiaomi.Instance)
                    UI_buytips_xiaomi.Instance.SetShow(true, false);
                break;
            case m_itemType.libao:
                break;
        }
    }
}
public class Btn_CloseBuytips : MonoBehaviour {
    public void OnClick()
    {
        if (UI_buytips_xiaomi.Instance)
            UI_buytips_xiaomi.Instance.SetShow(false,false);
    }
}
