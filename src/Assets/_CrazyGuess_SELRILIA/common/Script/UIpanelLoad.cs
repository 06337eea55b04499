/*
 * Builds the UI at startup. In Awake it instantiates under this object every prefab whose path is
 * listed in m_PanelPathName and found in GameAssetsClass.m_GameAssetsList. In Start it fires the
 * static m_broadcastStart delegate. Unity runs Awake on scene objects before any Start, so
 * components that subscribe in their Awake, such as UI_Exit, are called at that point.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIpanelLoad : MonoBehaviour
{
    public static UIpanelLoad Instance = null;
    public string[] m_PanelPathName;
    public delegate void BroadcastHandle();
    /// <summary>
    /// This delegate is static, so subscribers must remove themselves when they are destroyed.
    /// </summary>
    public static BroadcastHandle m_broadcastStart;///启动游戏

    /// <summary>
    /// Working copy of m_PanelPathName. Entries are removed from it as their panels are created.
    /// </summary>
    private List<string> m_panelpathnamelist = new List<string>();

    void Awake()
    {
        Instance = this;
        m_panelpathnamelist.AddRange(m_PanelPathName);
        LoadUIpanel(transform);
    }

    void Start()
    {
        if (m_broadcastStart != null)
        {
            m_broadcastStart();
        }
    }

    public void LoadUIpanel(Transform m_transform)
    {
        if (m_panelpathnamelist.Count > 0)
        {
            for (int i = 0; i < m_panelpathnamelist.Count; i++)
            {
                string m_panelpath = m_panelpathnamelist[i];
                // Paths not found in the asset table are skipped silently and stay in the list.
                if (GameAssetsClass.Instance.m_GameAssetsList.ContainsKey(m_panelpath))
                {
                    GameObject m_obj = GameAssetsClass.Instance.m_GameAssetsList[m_panelpath] as GameObject;
                    if (m_obj)
                    {
                        GameObject m_objNew = Instantiate(m_obj) as GameObject;
                        // Unload(false) releases the bundle but keeps the loaded prefab and the
                        // new instance. The path must also be a key in wwwAssetBundleList, or this
                        // lookup throws.
                        GameSceneToLoad.Instance.wwwAssetBundleList[m_panelpath].assetBundle.Unload(false);
                        m_objNew.transform.parent = m_transform;
                        m_objNew.transform.localPosition = Vector3.zero;
                        m_objNew.transform.localScale = Vector3.one;
                        // Removing the entry and recursing restarts the scan on the shortened
                        // list, so the shifted index never skips an element.
                        m_panelpathnamelist.Remove(m_panelpath);
						LoadUIpanel(m_transform);
                    }
                    else
                    {
                        Debug.LogError("Does not have '" + m_panelpath + "' ! please check that again.");
                    }
                }
            }
        }
    }

}
