/*
 * Keeps a static Instance, and go() asks GameSceneToLoad to check the start of Game_Main only
 * once; later calls return early.
 */
using UnityEngine;

//登录场景: 角色数据读取完毕后进入主菜单
public class UILoginControl : MonoBehaviour
{
    public static UILoginControl Instance;
    private bool m_isGo;

    void Awake()
    {
        Instance = this;
    }

    public void go()
    {
        if (m_isGo)
        {
            return;
        }
        m_isGo = true;
        GameSceneToLoad.Instance.CheckGameStart("Game_Main");
    }
}
