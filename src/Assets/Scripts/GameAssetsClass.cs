/*
 * Keeps one lazily created, shared store of loaded game objects, config strings, text assets and
 * sound clips, each keyed by asset name, which the loading code fills and other code reads through
 * Instance.
 */
using UnityEngine;
using System.Collections.Generic;


public class GameAssetsClass{

	private static GameAssetsClass mInstance;

	public Dictionary<string,Object> m_GameAssetsList = new Dictionary<string, Object>();
	
	/// <summary>
	/// Only the keys are read by GameSceneToLoad.CheckGameStart, which treats each key as a bundle
	/// path relative to the persistent data folder.
	/// </summary>
	public Dictionary<string,string> m_ConfigAssetsList = new Dictionary<string, string>();
	
	public Dictionary<string,string> m_GameStringsList = new Dictionary<string, string>();
	public Dictionary<string,AudioClip> m_SoundClips = new Dictionary<string, AudioClip>();

	public Dictionary<string, List<string>> m_SceneNeedAssets = new Dictionary<string, List<string>>();
	public List<string> m_LocalAssetNameList = new List<string>();

	public static GameAssetsClass Instance
	{

		get
		{
			if (mInstance == null)
			{
				// The store is created on first access and then reused, but the constructor is
				// public, so separate stores can also be made.
				mInstance = new GameAssetsClass();
			}
			return mInstance;
		}
	}
	
	
}
