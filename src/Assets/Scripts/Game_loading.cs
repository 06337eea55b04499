/*
 * Loads asset bundles from the persistent data folder in three groups, one after another: the
 * Atlas_A list, then the Rely list, then the remaining names. Each group starts all of its
 * downloads at once as coroutines. The next group starts only when the count of finished items
 * reaches that group's size, and the scene loads after the last group. Bar B shows progress within
 * the current group, and bar A shows overall progress mapped into 0.4 to 1.0. Loaded objects go
 * into GameAssetsClass under a key taken from the file name.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


public class Game_loading : MonoBehaviour {

	/// <summary>
	/// Assigned in Awake, so this component must have woken before GameSceneToLoad calls GetStart.
	/// </summary>
	public static Game_loading Instance;

	public Transform m_BarB;


	public float m_progressB{ get; set; }

	int m_Maxmax{ get; set; }

	int m_Curcur{ get; set; }

	/// <summary>
	/// Counts items finished in the current group, including failed ones. It is reset to 0 whenever
	/// the next group starts.
	/// </summary>
	int m_curlocalProgress = 0;

	int m_localProgressMax = 0;

	string m_tempPath;

	public void Awake(){
		Instance = this;

		m_tempPath = "file:///" + Application.persistentDataPath + "/";
	}

	public void GetStart(){
		
		m_Curcur = 0;
		m_curlocalProgress = 0;
		m_localProgressMax = GameSceneToLoad.Instance.Atlas_A_List.Count;

		m_Maxmax = GameSceneToLoad.Instance.Atlas_A_List.Count + GameSceneToLoad.Instance.RelyAssetsList.Count + GameSceneToLoad.Instance.AssetsToLoad_NameList.Count;

		// Math.Max keeps the divisor at least 1, so an empty first group shows 0 instead of
		// dividing by zero.
		m_progressB = m_curlocalProgress * 1.0f / Math.Max(m_localProgressMax, 1);
		SetProgressBar_B (m_progressB);
		// Overall bar: with 10 items in total and 5 done, 5/10*0.6+0.4 gives 0.7.
		LoadControl.Instance.SetProgressBar_A (m_Curcur * 1.0f / m_Maxmax * 0.6f + 0.4f, 1);
		Load_LocalAssets0 (m_tempPath);
	}

	void Load_LocalAssets0(string m_path){
		// All coroutines of the group start together and can finish in any order. Completion is
		// detected by the shared counter, not by which item ends last.
		for(int i=0; i<GameSceneToLoad.Instance.Atlas_A_List.Count; i++){
			StartCoroutine (LoadLocalAssets(m_path, GameSceneToLoad.Instance.Atlas_A_List[i]));
		}
		//空组直接进入下一组
		if (GameSceneToLoad.Instance.Atlas_A_List.Count == 0) {
			// No coroutine will run to set the next group's size, so it is set here.
			m_localProgressMax = GameSceneToLoad.Instance.RelyAssetsList.Count;
			Load_LocalAssets1 (m_path);
		}
	}

	void Load_LocalAssets1(string m_path){
		for(int i=0; i<GameSceneToLoad.Instance.RelyAssetsList.Count; i++){
			StartCoroutine (LoadLocalAssets(m_path, GameSceneToLoad.Instance.RelyAssetsList[i], 1));
		}
		if (GameSceneToLoad.Instance.RelyAssetsList.Count == 0) {
			m_localProgressMax = GameSceneToLoad.Instance.AssetsToLoad_NameList.Count;
			Load_LocalAssets2 (m_path);
		}
	}

	void Load_LocalAssets2(string m_path){
		for(int i=0; i<GameSceneToLoad.Instance.AssetsToLoad_NameList.Count; i++){
			StartCoroutine (LoadLocalAssets(m_path, GameSceneToLoad.Instance.AssetsToLoad_NameList[i], 2));
		}
		if (GameSceneToLoad.Instance.AssetsToLoad_NameList.Count == 0) {
			// Reached when every remaining group is empty; nothing else will load the scene.
			Application.LoadLevel(GameSceneToLoad.Instance.m_GameSceneName);
		}
	}

	/// <summary>
	/// m_finalCheck tells which group the item belongs to: 0, 1 or anything else. It picks what
	/// starts when that group finishes.
	/// </summary>
	IEnumerator LoadLocalAssets(string m_path, string m_name, int m_finalCheck = 0){
		WWW www = new WWW (m_path + m_name);
		yield return www;
			if(www.isDone){

				string m_key = string.Empty;
				// The key is the text before the first dot in the first path segment that contains
				// a dot, so "data/UI_Main.bundle" gives "UI_Main".
				string[] m_str = m_name.Split ('/');
				for (int i = 0; i < m_str.Length; i++) {
					if (m_str [i].Contains (".")) {
						string[] m_str2 = m_str [i].Split ('.');
						m_key = m_str2[0];		//移除扩展名
						break;
					}					
				}

				//读取失败的文件跳过, 照样计入进度
				if (www.error == null && !string.IsNullOrEmpty (m_key)) {

					// The first matching test wins, in the order Config, SE_, UI, Atlas_A, Atlas_,
					// Game_. A key like "UI_Atlas_A" therefore takes the UI branch.
					if(m_key.Contains("Config")){
						TextAsset m_text = www.assetBundle.Load(m_key, typeof(TextAsset)) as TextAsset;
						if(!GameAssetsClass.Instance.m_GameStringsList.ContainsKey(m_key)){
							GameAssetsClass.Instance.m_GameStringsList.Add(m_key, m_text.text);
						}else{
							GameAssetsClass.Instance.m_GameStringsList[m_key] = m_text.text;
						}

						// The text is already copied out, so the bundle is unloaded and the WWW
						// released.
						www.assetBundle.Unload(false);
						www.Dispose();
					}else if(m_key.Contains("SE_")){
						AudioClip m_audio = www.assetBundle.Load(m_key, typeof(AudioClip)) as AudioClip;
						if(!GameAssetsClass.Instance.m_SoundClips.ContainsKey(m_key)){
							GameAssetsClass.Instance.m_SoundClips.Add(m_key, m_audio);
						}else{
							GameAssetsClass.Instance.m_SoundClips[m_key] = m_audio;
						}
						GameSceneToLoad.Instance.wwwAssetBundleList.Add(m_key,www);
						// Unload(false) drops the bundle data but keeps the clip or object already
						// loaded from it.
						www.assetBundle.Unload(false);
					}else if(m_key.Contains("UI")){
						GameObject m_go = www.assetBundle.Load(m_key, typeof(GameObject)) as GameObject;
						if(!GameAssetsClass.Instance.m_GameAssetsList.ContainsKey(m_key)){
							GameAssetsClass.Instance.m_GameAssetsList.Add(m_key, m_go);
						}else{
							GameAssetsClass.Instance.m_GameAssetsList[m_key] = m_go;
						}
						
						GameSceneToLoad.Instance.wwwAssetBundleList.Add(m_key,www);
						www.assetBundle.Unload(false);
					}else if(m_key.Contains("Atlas_A")){
						GameObject m_go = www.assetBundle.Load(m_key, typeof(GameObject)) as GameObject;
						if(!GameAssetsClass.Instance.m_GameAssetsList.ContainsKey(m_key)){
							GameAssetsClass.Instance.m_GameAssetsList.Add(m_key, m_go);
						}else{
							GameAssetsClass.Instance.m_GameAssetsList[m_key] = m_go;
						}

						// The atlas bundles stay loaded; only their WWW is recorded.
						GameSceneToLoad.Instance.wwwAssetBundleList.Add(m_key,www);
					}else if(m_key.Contains("Atlas_")){
						UnityEngine.Object m_go = www.assetBundle.Load(m_key);
						if(!GameAssetsClass.Instance.m_GameAssetsList.ContainsKey(m_key)){
							GameAssetsClass.Instance.m_GameAssetsList.Add(m_key, m_go);
						}else{
							GameAssetsClass.Instance.m_GameAssetsList[m_key] = m_go;
						}
						
						GameSceneToLoad.Instance.wwwAssetBundleList.Add(m_key,www);
					}else if(m_key.Contains("Game_")){

						// The loaded object is not stored, and the bundle stays loaded.
						www.assetBundle.Load(m_key);
						
						GameSceneToLoad.Instance.wwwAssetBundleList.Add(m_key,www);
					}else{
						www.assetBundle.Unload(false);
						www.Dispose();
					}
				}

				m_curlocalProgress ++;
				m_progressB = m_curlocalProgress * 1.0f / m_localProgressMax;
				SetProgressBar_B (m_progressB);

				m_Curcur ++;
				LoadControl.Instance.SetProgressBar_A(m_Curcur*1.0f/m_Maxmax*0.6f+0.4f, 1);

				// Only the coroutine that brings the counter up to the group size advances the
				// chain. Before starting the next group, it resets the counter and sets that
				// group's size.
				if(m_curlocalProgress > 0 && m_localProgressMax == m_curlocalProgress){
					if(m_finalCheck == 0){
						m_curlocalProgress = 0;
						m_localProgressMax = GameSceneToLoad.Instance.RelyAssetsList.Count;
						m_progressB = m_curlocalProgress * 1.0f / Math.Max(m_localProgressMax, 1);
						SetProgressBar_B (m_progressB);
						LoadControl.Instance.SetProgressBar_A (m_Curcur * 1.0f / m_Maxmax * 0.6f + 0.4f, 1);
						Load_LocalAssets1 (m_path);
					}else if(m_finalCheck == 1){
						m_curlocalProgress = 0;
						m_localProgressMax = GameSceneToLoad.Instance.AssetsToLoad_NameList.Count;
						m_progressB = m_curlocalProgress * 1.0f / Math.Max(m_localProgressMax, 1);
						SetProgressBar_B (m_progressB);
						LoadControl.Instance.SetProgressBar_A (m_Curcur * 1.0f / m_Maxmax * 0.6f + 0.4f, 1);
						Load_LocalAssets2 (m_path);
					}else{
						Application.LoadLevel(GameSceneToLoad.Instance.m_GameSceneName);
					}
				}
			}
	}

	public void SetProgressBar_B(float m_pro){
		// With p = 0.5 the bar's x scale is 92 and its x position is -3.65; at p = 1 it is full
		// width at x 0.
		m_BarB.localPosition = new Vector3((1.0f-m_pro)*-7.3f, 0.0f,0.0f);
		m_BarB.localScale = new Vector3(m_pro*184.0f,1.0f,1.0f);
	}
}
