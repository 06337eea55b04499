/*
 * Plays a zoom transition around scene loads. ScaleDown sets Hero.Myhero.m_isSceneIN to 1 and
 * shrinks the root from 250x to 1x over m_Ratetime. Once that time has passed, it turns on the
 * black sprite and starts the async load. When the next scene's UIpanelLoad start broadcast
 * reaches Start_Game, that flag makes ScaleUP grow the root back to 250x and clear the flag.
 * Without the flag, the root is simply hidden.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UISwitchScene : MonoBehaviour
{
    #region singleton instance
    public static UISwitchScene Instance;

    void Awake()
    {
        Instance = this;

        // One shared duration of 0.3 s is used for the tween, the load delay and the black-sprite
        // delay.
        m_Ratetime = 0.3f;
        UIpanelLoad.m_broadcastStart += Start_Game;
    }

    void OnDestroy()
    {
        UIpanelLoad.m_broadcastStart -= Start_Game;
    }
    #endregion singleton instance

    #region ui data

    public GameObject m_UIroot;
    public UISprite m_blackSprite;
    private float m_Ratetime;
    #endregion ui data


    private void Start_Game()
    {
        if (Hero.Myhero.m_isSceneIN > 0)
        {
            SetShow(true);
            StartCoroutine(ScaleUP());
        }
        else
        {
            SetShow(false);
        }
    }

    #region public functions
    public void SetShow(bool m_bValue)
    {
        // SetActive is only called when the state actually changes.
        if (m_UIroot.activeSelf != m_bValue)
        {
            m_UIroot.SetActive(m_bValue);
        }
    }

    IEnumerator ScaleUP()
    {
        yield return new WaitForSeconds(m_Ratetime);
        Hero.Myhero.m_isSceneIN = 0;
        m_blackSprite.enabled = false;
        // The scale is reset to 1 first, so the grow tween always starts from the same size.
        m_UIroot.transform.localScale = Vector3.one;
        TweenScale.Begin(m_UIroot, m_Ratetime, Vector3.one * 250f);
    }


    public void ScaleDown(string m_SceneName)
    {
        SetShow(true);
        Hero.Myhero.m_isSceneIN = 1;
        m_blackSprite.enabled = false;
        m_UIroot.transform.localScale = Vector3.one * 250f;
        TweenScale.Begin(m_UIroot, m_Ratetime, Vector3.one);
        StartCoroutine(Load_GameMain(m_SceneName));
        // This fires after the same delay as the load coroutine, so the screen is covered once the
        // shrink tween has finished.
        Invoke("EnableBlack", m_Ratetime);
    }

    private void EnableBlack()
    {
        CancelInvoke("EnableBlack");
        m_blackSprite.enabled = true;
    }

    IEnumerator Load_GameMain(string m_str)
    {
        yield return new WaitForSeconds(m_Ratetime);
        Application.LoadLevelAsync(m_str);
    }
    #endregion public functions
}
