/*
 * Moves a scroll panel one page left or right. It sets a new target on the panel's SpringPanel,
 * measured from m_Panel's current local x, and uses the same 1422 step that
 * UI_TixingPanel.TurnToSelect multiplies by the page index. For example, with m_Panel at x -2844,
 * right sets the target to -4266 and left sets it to -1422.
 */
using UnityEngine;

public class Btn_SwitchLR : MonoBehaviour
{
    public GameObject m_springpanel;
    public Transform m_Panel;
    public BtnType m_type;

    public void OnClick()
    {
        switch (m_type)
        {
            case BtnType.right:
                // If no spring panel is assigned, the click does nothing, and no sound plays.
                if (m_springpanel)
                {
                    GameSounds.Instance.PlaySound("SE_1010");
                    m_springpanel.GetComponent<SpringPanel>().target = new Vector3(m_Panel.localPosition.x - 1422, 0, 0);
                    m_springpanel.GetComponent<SpringPanel>().enabled = true;
                }
                break;
            case BtnType.left:
                if (m_springpanel)
                {
                    GameSounds.Instance.PlaySound("SE_1010");
                    m_springpanel.GetComponent<SpringPanel>().target = new Vector3(m_Panel.localPosition.x + 1422, 0, 0);
                    m_springpanel.GetComponent<SpringPanel>().enabled = true;
                }
                break;
        }
    }

    public enum BtnType
    {
        left,
        right
    }
}
