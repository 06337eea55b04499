using System;
using UnityEngine;

public class LabelLocalization : MonoBehaviour
{
    [SerializeField]
    private string str;

    /// <summary>
    /// String key for the localization.
    /// </summary>

    public string m_String;
	// Use this for initialization
	void Start () 
	{
        // Resolves the key once at start, and an unknown key shows "UNKNOWN". The component then
        // switches itself off.
        str = StringsConfig.Instance.GetString(m_String);
		UILabel U = GetComponent<UILabel>();
		if(U)
		{
			U.text = str;
		}
        enabled = false;
	}
}
