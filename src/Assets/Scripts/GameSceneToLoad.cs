/*
 * Prepares a scene switch. It records the target scene name, frees unused assets and clears the
 * three load lists on every call. On the first request for "Game_Login", it sorts every config key
 * into one of the three lists by name pattern and hands control to Game_loading.GetStart. All
 * other requests go to UISwitchScene.ScaleDown. The lists and wwwAssetBundleList are shared state
 * that Game_loading reads and writes while it loads.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GameSceneToLoad
{
	private static GameSceneToLoad mInstance;

	/// <summary>
	/// Cleared on the first Game_Login pass, so later Game_Login requests take the ScaleDown path.
	/// </summary>
	public bool m_AndroidLoadOnce = true;

	public string m_GameSceneName = string.Empty;

	public List<string> Atlas_A_List = new List<string>();

	public List<string> RelyAssetsList = new List<string>();

	public List<string> AssetsToLoad_NameList = new List<string>();

	/// <summary>
	/// Filled by Game_loading with the WWW of each bundle it keeps, keyed by the file name with its
	/// extension removed.
	/// </summary>
	public Dictionary<string,WWW> wwwAssetBundleList = new Dictionary<string, WWW>();

	public static GameSceneToLoad Instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = new GameSceneToLoad();
			}
			return mInstance;
		}
	}


	public void CheckGameStart(string m_sceneName){
		
		Instance.m_GameSceneName = m_sceneName;

		Resources.UnloadUnusedAssets ();
		GC.Collect ();

		Instance.Atlas_A_List.Clear ();
		Instance.RelyAssetsList.Clear ();
		Instance.AssetsToLoad_NameList.Clear ();

		if (Instance.m_GameSceneName == "Game_Login" && m_AndroidLoadOnce) {
			m_AndroidLoadOnce = false;

			foreach(string m_key in GameAssetsClass.Instance.m_ConfigAssetsList.Keys){
				// The order of the tests decides the group. A key such as "ui/Atlas_A.bundle" also
				// contains "Atlas_", but it lands in the first group because this test runs first.
				if(m_key.Contains("/Atlas_A.") || m_key.Contains("/Atlas_Artfont.")){
					if(!Instance.Atlas_A_List.Contains(m_key)){
						Instance.Atlas_A_List.Add(m_key);
					}
				}else if(m_key.Contains("Atlas_") || m_key.Contains("Game_")){
					if(!Instance.RelyAssetsList.Contains(m_key)){
						Instance.RelyAssetsList.Add(m_key);
					}
				}else{
					if(!Instance.AssetsToLoad_NameList.Contains(m_key)){
						Instance.AssetsToLoad_NameList.Add(m_key);
					}
				}
			}
			Game_loading.Instance.GetStart();
		}else{
			UISwitchScene.Instance.ScaleDown(Instance.m_GameSceneName);
		}
	}
}
