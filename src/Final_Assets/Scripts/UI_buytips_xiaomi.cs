/*
 * One instance shows a purchase list for either items or SP. Awake publishes it as Instance and
 * subscribes to UIpanelLoad's start broadcast, which hides the root; OnDestroy removes that
 * handler. SetShow opens or closes the list. Opening fills the entries through SetData and saves
 * the previously focused NGUI object in Hero.Myhero.m_lastBtn, then gives focus back to that
 * object on close. While the list is open, UI_GamePanel's counting is switched off.
 */
using UnityEngine;

//购买界面: 道具 100~102 或体力 200~202
public class UI_buytips_xiaomi : MonoBehaviour
{
    public static UI_buytips_xiaomi Instance;
    public GameObject m_UIroot;
    public UILabel m_Titlelabel;
    public BuytipsItem[] m_BuyItemList;

    void Awake()
    {
        Instance = this;
        UIpanelLoad.m_broadcastStart += Start_Game;
    }
    void OnDestroy()
    { UIpanelLoad.m_broadcastStart -= Start_Game; }
    void Start_Game() { m_UIroot.SetActive(false); }

    public void SetShow(bool m_bValue, bool m_isItem)
    {
        // A hide request for a list that is already hidden returns here. This leaves m_CanCounting
        // and the saved focus untouched.
        if (!m_bValue && !m_UIroot.activeSelf)
            return;
        if (UI_GamePanel.Instance)
            UI_GamePanel.Instance.m_CanCounting = !m_bValue;
        if (m_bValue)
        {
            // The focus is saved only when opening from hidden. A repeated open therefore does not
            // replace it with one of this list's own entries.
            if (!m_UIroot.activeSelf)
                Hero.Myhero.m_lastBtn = UICamera.selectedObject;
            m_UIroot.SetActive(true);
            SetData(m_isItem);
            // Focus moves to the first entry, so m_BuyItemList needs at least one element.
            UICamera.selectedObject = m_BuyItemList[0].gameObject;
        }
        else
        {
            m_UIroot.SetActive(false);
            if (Hero.Myhero.m_lastBtn)
                UICamera.selectedObject = Hero.Myhero.m_lastBtn;
        }
    }

    private void SetData(bool m_isItem)
    {
        // The type string builds every key. For example, the item list at i = 1 gives id 101 and
        // the keys "lbl_itemshu_1" and "lbl_itemPrice_1". The SP list gives ids 200 and up.
        string m_type = m_isItem ? "item" : "sp";
        m_Titlelabel.text = StringsConfig.Instance.GetString("lbl_buytips_" + m_type);
        for (int i = 0; i < m_BuyItemList.Length; i++)
        {
            m_BuyItemList[i].m_itemID = (m_isItem ? 100 : 200) + i;
            m_BuyItemList[i].m_icon.spriteName = m_isItem ? "daoju" : "tili";
            m_BuyItemList[i].m_icon.MakePixelPerfect();
            m_BuyItemList[i].m_itemNum.text = StringsConfig.Instance.GetString("lbl_" + m_type + "shu_" + i.ToString());
            m_BuyItemList[i].m_itemPrice.text = StringsConfig.Instance.GetString("lbl_" + m_type + "Price_" + i.ToString());
        }
    }
}
