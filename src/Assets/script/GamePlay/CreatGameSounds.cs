/*
 * Instantiates the m_GameSounds prefab in Awake only when no object tagged "Sound" exists yet.
 */
using UnityEngine;

public class CreatGameSounds : MonoBehaviour {

    public GameObject m_GameSounds;
	// Use this for initialization
	void Awake () 
    {
        GameObject audio = GameObject.FindGameObjectWithTag("Sound");
        if(audio == null)
        {
            Instantiate(m_GameSounds);
        }
	}
}
