/*
 * Puts the linked input field into its selected state when clicked.
 */
using UnityEngine;

public class LibaoCheck : MonoBehaviour {
    public UIInput m_input;
    public void ClickInput()
    {
        m_input.isSelected = true;
    }
}
