/*
 * Closes the UI_TixingPanel through GameUIControl when clicked.
 */
using UnityEngine;

public class Btn_returnTixing : MonoBehaviour
{
    public void OnClick()
    {
        GameUIControl.Instance.SetStatus(GameUIControl.UIpanelType.UI_TixingPanel, false);
    }
}
