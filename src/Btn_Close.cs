/*
 * Asks the UI_Tilitips singleton to hide, passing true, on click.
 */
using UnityEngine;

public class Btn_Close : MonoBehaviour {
    public void OnClick()
    {
        UI_Tilitips.Instance.SetShow(false, true);
    }
}
