/*
 * Brings a local copy of downloadable content under persistentDataPath in line with a server
 * before the game starts. Awake builds the server URLs and local paths, then starts three
 * downloads at once: the version, the directory list and the scene dependency table. After the
 * directory list is handled, the asset list download starts; it compares the server's list with
 * the local list and with the files on disk, and fills m_NeedDownLoadAssets. Each of the four
 * downloads sets its flag and calls BeginDownloadAssets, which waits for all four flags and then
 * fetches the queued files one at a time. When that finishes, StartGame hands control to
 * GameSceneToLoad.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Text;
using System.Collections.Generic;

//加载控制类
public class LoadControl : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the most recently woken LoadControl owns it.
    /// </summary>
    public static LoadControl Instance = null;

	/// <summary>
	/// persistentDataPath with a trailing slash. Every relative key below is appended to it, and
	/// scanned paths have it stripped so they match those keys.
	/// </summary>
	private static string m_ApkPersistDataPath;
    private static string m_ApkRootPath;
    private static string m_ApkassetslistPath;
    private static string m_ApkVersionPath;
    private static string m_ApkSceneNeedPath;
    /// <summary>
    /// Copy of m_AssetServerURL. Relative asset keys are appended to it to form download URLs.
    /// </summary>
    private static string m_IP;
    private static string m_NetAssetslistPath;
    private static string m_NetVersionPath;
    private static string m_NetSceneNeedPath;
    private static string m_NetDirectorylistPath;

    /// <summary>
    /// Trimmed server and local texts. They are compared only to decide whether the local table
    /// file is rewritten.
    /// </summary>
    private static string m_NetVersionStr = string.Empty;
    private static string m_ApkVersionStr = string.Empty;
    private static string m_NetSceneNeedStr = string.Empty;
    /// <summary>
    /// m_ApkSceneNeedStr is read from disk again after the download step, and that text is what
    /// gets parsed into GameAssetsClass.m_SceneNeedAssets.
    /// </summary>
    private static string m_ApkSceneNeedStr = string.Empty;

    /// <summary>
    /// Relative paths of files actually on disk in the known subfolders, without the four table
    /// files.
    /// </summary>
    private static List<string> m_ApkRealAssetsList = new List<string>();
    /// <summary>
    /// Maps each key in the local assetslist.csv to its second column. It is reloaded from the
    /// server copy once that copy is written.
    /// </summary>
    private static Dictionary<string, string> m_ApkConfigAssetsList = new Dictionary<string, string>();
    /// <summary>
    /// Relative paths of the local folders below the content root. GetDirectoryList stores "0" as
    /// every value.
    /// </summary>
    private static Dictionary<string, string> m_ApkDirectoryList = new Dictionary<string, string>();
    /// <summary>
    /// Key-to-second-column maps parsed from the server's asset list and directory list.
    /// </summary>
    private static Dictionary<string, string> m_NetConfigAssetsList = new Dictionary<string, string>();
    private static Dictionary<string, string> m_NetDirectoryList = new Dictionary<string, string>();
    /// <summary>
    /// Copy of the local asset list taken before comparison. A server entry with the same key and
    /// value here is left alone.
    /// </summary>
    private static Dictionary<string, string> m_NeedAssetsList = new Dictionary<string, string>();
    /// <summary>
    /// Starts with every local folder. Folders the server lists are removed from it, so whatever
    /// remains gets deleted.
    /// </summary>
    private static Dictionary<string, string> m_NeedDirectoryList = new Dictionary<string, string>();
    /// <summary>
    /// Download queue from relative path to the server's second column. LoadNetAssets removes each
    /// entry after writing its file.
    /// </summary>
    private static Dictionary<string, string> m_NeedDownLoadAssets = new Dictionary<string, string>();

    /// <summary>
    /// Each flag is set when its table download finishes. BeginDownloadAssets proceeds only when
    /// all four are set.
    /// </summary>
    private bool m_completeDownload_directorylist;
    private bool m_completeDownload_version;
    private bool m_completeDownload_sceneneedasset;
    private bool m_completeDownload_assetlist;
    /// <summary>
    /// Files written so far and the queue length at the start. Their ratio is the progress that
    /// gets shown.
    /// </summary>
    private int m_curDownloadProgress;
    private int m_DownloadProgressMax;

    public float m_ProgressA { get; set; }
    public Transform m_BarA;
    public TextMesh m_labelA;
    /// <summary>
    /// Base URL of the asset server. It needs a trailing slash because paths are appended to it
    /// directly.
    /// </summary>
    public string m_AssetServerURL = "http://203.0.113.10:471/";

    /// <summary>
    /// Resets the flags and counters and derives every URL and local path. It must run before any
    /// check or download, because they all read these statics.
    /// </summary>
    private void AllDataPath()
    {
        m_IP = m_AssetServerURL;

        m_completeDownload_directorylist = false;
        m_completeDownload_version = false;
        m_completeDownload_sceneneedasset = false;
        m_completeDownload_assetlist = false;
        m_curDownloadProgress = 0;
        m_DownloadProgressMax = 0;

        m_NetAssetslistPath = m_IP + "_CrazyGuess_SELRILIA/AD/assetslist.csv";
        m_NetVersionPath = m_IP + "_CrazyGuess_SELRILIA/AD/version.csv";
        m_NetSceneNeedPath = m_IP + "_CrazyGuess_SELRILIA/AD/sceneneedasset.csv";
        m_NetDirectorylistPath = m_IP + "_CrazyGuess_SELRILIA/AD/directorylist.csv";

        m_ApkPersistDataPath = Application.persistentDataPath + "/";
        m_ApkRootPath = m_ApkPersistDataPath + "_CrazyGuess_SELRILIA/AD";
        m_ApkassetslistPath = m_ApkPersistDataPath + "_CrazyGuess_SELRILIA/AD/assetslist.csv";
        m_ApkVersionPath = m_ApkPersistDataPath + "_CrazyGuess_SELRILIA/AD/version.csv";
        m_ApkSceneNeedPath = m_ApkPersistDataPath + "_CrazyGuess_SELRILIA/AD/sceneneedasset.csv";

    }

    /// <summary>
    /// The order matters: the paths must exist before CheckDirectory creates the root and launches
    /// the downloads.
    /// </summary>
    void Awake()
    {
        Instance = this;

		AllDataPath();

        CheckDirectory(m_ApkRootPath);
    }

    void Update()
    {

		// Unity also reports the Android back button as Escape.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		}
    }

    #region 下载文件
    //下载游戏资源
    IEnumerator Download_assetslist(string m_csvPath)
    {
        m_completeDownload_assetlist = false;
        WWW www = new WWW(m_csvPath);
        yield return www;
        // On a request error nothing is parsed and the flag stays false, so the download phase
        // never begins. The other table downloads behave the same way.
        if (www.error == null)
        {
            if (www.isDone)
            {
                // Each non-empty line is key,value, and the first occurrence of a key wins. Every
                // new key is also added to GameAssetsClass.m_LocalAssetNameList.
                m_NetConfigAssetsList.Clear();
                string[] m_str = www.text.Split('\n');
                if (m_str.Length > 0)
                {
                    for (int i = 0; i < m_str.Length; i++)
                    {
	                  	if (!string.IsNullOrEmpty(m_str[i]))
	                  	{
	                  	  	string[] m_str2 = m_str[i].Split(',');
		                  	if (!m_NetConfigAssetsList.ContainsKey(m_str2[0]))
		                  	{
								GameAssetsClass.Instance.m_LocalAssetNameList.Add(m_str2[0]);
								// Splitting on '\n' leaves a trailing '\r' on CRLF lines, and
								// these trims remove it from the value.
								m_NetConfigAssetsList.Add(m_str2[0], m_str2[1].TrimEnd('\n').TrimEnd('\r'));
							}
						}
                    }
                }
                //配置表解析，及本地资源检查
				foreach(string nn in m_ApkDirectoryList.Keys)
				{
					// Scans every known local subfolder to list the files present on disk. Files
					// sitting directly in the content root are not included, because the folder
					// list holds only its subfolders.
					GetDirectoryFiles(m_ApkPersistDataPath + nn);
				}
				// Entries named in the local list but missing from disk go to m_NeedDownload. For
				// example, if the local list has a and b but the disk holds only a, then b is
				// collected.
				List<string> m_temp = new List<string>();
				List<string> m_NeedDownload = new List<string>();
				foreach(string nn in m_ApkConfigAssetsList.Keys)
				{
					m_temp.Add(nn);
				}
				while(m_temp.Count > 0)
				{
				 	string m_str2 = m_temp[0];
				 	if (!m_ApkRealAssetsList.Contains(m_str2))
				 	{
				 	 	m_NeedDownload.Add(m_str2);
				 	}
				 	m_temp.Remove(m_str2); 
				}
				// Files on disk that the local list does not name are deleted.
				foreach(string nn in m_ApkRealAssetsList)
				{
				 	if (!m_ApkConfigAssetsList.ContainsKey(nn) && File.Exists(m_ApkPersistDataPath + nn))
				 	{
				 		File.Delete(m_ApkPersistDataPath + nn);
				 	}
				}
				m_NeedDownLoadAssets.Clear();
				if (m_ApkConfigAssetsList.Count > 0)
				{
				  	foreach(KeyValuePair<string, string> nn in m_ApkConfigAssetsList)
				  	{
					 	m_NeedAssetsList.Add(nn.Key, nn.Value);
				  	}
				}
				// A missing file is queued only if the server still lists it, and it is queued
				// with the server's value.
				if (m_NeedDownload.Count > 0)
				{
				  	for (int i = 0; i < m_NeedDownload.Count; i++)
				  	{
					 	if (m_NetConfigAssetsList.ContainsKey(m_NeedDownload[i]))
					 	{
						  	m_NeedDownLoadAssets.Add(m_NeedDownload[i], m_NetConfigAssetsList[m_NeedDownload[i]]);
					 	}
				  	}
				}
				// A server entry is downloaded again if its key is absent locally or its value
				// differs: the old file is deleted and the entry is queued, or its queued value is
				// replaced. For example, local a,3 and server a,4 deletes a and queues it with 4,
				// while local a,3 and server a,3 is skipped.
				foreach(KeyValuePair<string, string> nn1 in m_NetConfigAssetsList)
				{
					if (m_NeedAssetsList.ContainsKey(nn1.Key) && m_NeedAssetsList[nn1.Key] == nn1.Value)
					{
						continue;
					}
					else
					{
						if (File.Exists(m_ApkPersistDataPath + nn1.Key))
						{
							File.Delete(m_ApkPersistDataPath + nn1.Key);
						}
						if (m_NeedDownLoadAssets.ContainsKey(nn1.Key))
						{
							m_NeedDownLoadAssets[nn1.Key] = nn1.Value;	
						}
						else
						{
							m_NeedDownLoadAssets.Add(nn1.Key, nn1.Value);
						}
					}
				}

                // The server list is saved and reloaded only after the comparison. From then on
                // m_ApkConfigAssetsList and GameAssetsClass.m_ConfigAssetsList hold the server's
                // pairs.
                CreateModelFile(m_ApkRootPath, "/assetslist.csv", www.bytes);
                GetAssetslistdata(m_ApkassetslistPath);
                m_completeDownload_assetlist = true;
                BeginDownloadAssets();
            }
        }

    }

    //下载版本号
    IEnumerator Download_version(string m_csvPath, bool m_needWrite = true)
    {
        m_completeDownload_version = false;
        WWW www = new WWW(m_csvPath);
        yield return www;
        if (www.error == null)
        {
            if (www.isDone)
            {
                // Trailing line breaks are trimmed so that the server text compares equal to an
                // identical local file.
                m_NetVersionStr = www.text.TrimEnd('\n').TrimEnd('\r');
				// With m_needWrite true (no local file), the server copy is always saved.
				// Otherwise it is saved when either string is empty or the two differ, for example
				// local 5 and server 6.
				if (m_needWrite)
				{
					CreateModelFile(m_ApkRootPath, "/version.csv", www.bytes);
				}
				else
				{
					if (!string.IsNullOrEmpty(m_ApkVersionStr) && !string.IsNullOrEmpty(m_NetVersionStr))
					{
						if (string.Compare(m_ApkVersionStr, m_NetVersionStr) != 0)
						{
							CreateModelFile(m_ApkRootPath, "/version.csv", www.bytes);
						}
					}
					else
					{
						CreateModelFile(m_ApkRootPath, "/version.csv", www.bytes);
					}
				}
                m_completeDownload_version = true;
                BeginDownloadAssets();
            }
        }

    }

    //下载场景资源依赖表
    IEnumerator Download_sceneneedasset(string m_csvPath, bool m_needWrite = true)
    {
        m_completeDownload_sceneneedasset = false;
        WWW www = new WWW(m_csvPath);
        yield return www;
        if (www.error == null)
        {
            if (www.isDone)
            {
                m_NetSceneNeedStr = www.text.TrimEnd('\n').TrimEnd('\r');
				// Uses the same rule for saving the file as Download_version.
				if (m_needWrite)
				{
					CreateModelFile(m_ApkRootPath, "/sceneneedasset.csv", www.bytes);
				}
				else
				{
					if (!string.IsNullOrEmpty(m_ApkSceneNeedStr) && !string.IsNullOrEmpty(m_NetSceneNeedStr))
					{
						if (string.Compare(m_ApkSceneNeedStr, m_NetSceneNeedStr) != 0)
						{
							CreateModelFile(m_ApkRootPath, "/sceneneedasset.csv", www.bytes);
						}
					}
					else
					{
						CreateModelFile(m_ApkRootPath, "/sceneneedasset.csv", www.bytes);
					}
				}
                //配置表解析
                GetLocalSceneNeed(m_ApkSceneNeedPath);
                // Each line read from disk is scene,asset, and assets are grouped per scene
                // without duplicates. For example, the lines S,a / S,b / S,a give S -> [a, b].
                GameAssetsClass.Instance.m_SceneNeedAssets.Clear();
                string[] m_str = m_ApkSceneNeedStr.Split('\n');
                if (m_str.Length > 0)
                {
                    for (int i = 0; i < m_str.Length; i++)
                    {
	                  	if (!string.IsNullOrEmpty(m_str[i]))
	                  	{
	                  	  	string[] m_str2 = m_str[i].Split(',');
		                  	if (GameAssetsClass.Instance.m_SceneNeedAssets.ContainsKey(m_str2[0]))
		                  	{
		                  	    if (!GameAssetsClass.Instance.m_SceneNeedAssets[m_str2[0]].Contains(m_str2[1].TrimEnd('\n').TrimEnd('\r')))
		                  	    {
			                  	    GameAssetsClass.Instance.m_SceneNeedAssets[m_str2[0]].Add(m_str2[1].TrimEnd('\n').TrimEnd('\r'));
								}
								
		                  	}
		                  	else
		                  	{
		                      	List<string> m_temp = new List<string>();
		                      	m_temp.Add(m_str2[1].TrimEnd('\n').TrimEnd('\r'));
		                      	GameAssetsClass.Instance.m_SceneNeedAssets.Add(m_str2[0], m_temp);
							}
						}
                    }
                }
                
                m_completeDownload_sceneneedasset = true;
                BeginDownloadAssets();
            }
        }

    }

    //下载目录
    IEnumerator Download_directorylist(string m_csvPath)
    {
        m_completeDownload_directorylist = false;
        WWW www = new WWW(m_csvPath);
        yield return www;
        if (www.error == null)
        {
            if (www.isDone)
            {
                // Each key is a folder path relative to persistentDataPath, in the form
                // GetDirectoryList produces. The second column is kept untrimmed.
                m_NetDirectoryList.Clear();
                string[] m_str = www.text.Split('\n');
                if (m_str.Length > 0)
                {
                    for (int i = 0; i < m_str.Length; i++)
                    {
	                  	if (!string.IsNullOrEmpty(m_str[i]))
	                  	{
	                  	  	string[] m_str2 = m_str[i].Split(',');
		                  	if (!m_NetDirectoryList.ContainsKey(m_str2[0]))
		                  	{
								m_NetDirectoryList.Add(m_str2[0], m_str2[1]);
							}
						}
                    }
                }
                #region 检查本地目录
                // Local folders the server also lists are kept, server folders missing locally are
                // created, and local folders the server omits are deleted with their contents. For
                // example, local {A,B} and server {B,C} creates C and deletes A.
                foreach(KeyValuePair<string, string> nn in m_ApkDirectoryList)
                {
                	m_NeedDirectoryList.Add(nn.Key, nn.Value);
                }
                foreach(KeyValuePair<string, string> nn in m_NetDirectoryList)
                {
					if (m_NeedDirectoryList.ContainsKey(nn.Key))
					{
						m_NeedDirectoryList.Remove(nn.Key);
					}
					else
					{
						System.IO.Directory.CreateDirectory(m_ApkPersistDataPath + nn.Key);
					}
				}
				if (m_NeedDirectoryList.Count > 0)
				{
				 	foreach(KeyValuePair<string, string> nn in m_NeedDirectoryList)
				 	{
				 	 	DeleteFolder(m_ApkPersistDataPath + nn.Key);
				 	}
				}
                #endregion
                
                // BeginDownloadAssets cannot proceed yet because the asset list flag is still
                // false. CheckDirectory4 starts the asset list download only now, after the
                // folders have been synced.
                m_completeDownload_directorylist = true;
                BeginDownloadAssets();
                
                CheckDirectory4();
            }
        }

    }

    //下载网上全部AssetBundle资源
    IEnumerator LoadNetAssets(string m_ip, string m_path)
    {
        // m_path is a relative key used both in the URL and as the local file path under
        // persistentDataPath. Its folder must already exist for the write to succeed.
        WWW www = new WWW(m_ip + m_path);
        yield return www;
        if (www.error == null)
        {
            if (www.isDone)
            {
                CreateModelFile(m_ApkPersistDataPath, m_path, www.bytes);
                // For example, with 5 files queued, the third write gives 0.6 on bar B and 0.24 on
                // bar A, shown as 24% with the update label.
                m_curDownloadProgress++;
                m_ProgressA = m_curDownloadProgress * 1.0f / m_DownloadProgressMax;
                Game_loading.Instance.SetProgressBar_B(m_ProgressA);
                SetProgressBar_A(m_ProgressA * 0.4f, 0);
                if (m_curDownloadProgress > 0)
                {
                    // StartGame runs on the last write, before that entry is removed from the
                    // queue.
                    if (m_DownloadProgressMax == m_curDownloadProgress)
                    {
                        StartGame();
                    }
                }
                // Downloads are chained: the finished entry is removed and the first remaining one
                // is started, so only one request is open at a time. A failed request starts no
                // successor, so the count never reaches the total.
                m_NeedDownLoadAssets.Remove(m_path);
                if (m_NeedDownLoadAssets.Count > 0)
                {
                	foreach(KeyValuePair<string, string> nn in m_NeedDownLoadAssets)
                	{
                		StartCoroutine(LoadNetAssets(m_IP, nn.Key));
                		break;
                	}
                }
                
				// Unload(true) also drops any objects loaded from the bundle. Only the bytes
				// written to disk are kept.
				if (www != null && www.assetBundle != null)
				{
					www.assetBundle.Unload(true);
				}
            }
        }

    }
	#endregion

    /// <summary>
    /// Creates m_ApkRootPath, with any missing parents, when the given path does not exist; the
    /// only caller passes that same root. It then starts all the checks.
    /// </summary>
    private void CheckDirectory(string m_path)
    {
        if (!Directory.Exists(m_path))
        {
            Directory.CreateDirectory(m_ApkRootPath);
        }
        CheckAllDirectory();
    }

    //检查本地目录
    private void CheckAllDirectory()
    {
        // Starts three independent coroutines that can finish in any order. The asset list
        // download is started later, from Download_directorylist.
        CheckDirectory1();

        CheckDirectory2();

        CheckDirectory3();
    }

    private void CheckDirectory1()
    {
        // If a local version file exists, its first line is read first so that Download_version
        // can compare the two and rewrite only on a change.
        if (File.Exists(m_ApkVersionPath))
        {
            GetLocalVersion(m_ApkVersionPath);
            StartCoroutine(Download_version(m_NetVersionPath, false));
        }
        else
        {
            StartCoroutine(Download_version(m_NetVersionPath));
        }
    }
    
    private void CheckDirectory2()
    {
        // The local folder list is rebuilt before the server directory list arrives, because that
        // handler compares against it.
        m_ApkDirectoryList.Clear();
        GetDirectoryList(m_ApkRootPath);
        StartCoroutine(Download_directorylist(m_NetDirectorylistPath));
    }
    
    private void CheckDirectory3()
    {
        // Follows the same pattern as CheckDirectory1, for the scene dependency table.
        if (File.Exists(m_ApkSceneNeedPath))
        {
            GetLocalSceneNeed(m_ApkSceneNeedPath);
            StartCoroutine(Download_sceneneedasset(m_NetSceneNeedPath, false));
        }
        else
        {
            StartCoroutine(Download_sceneneedasset(m_NetSceneNeedPath));
        }
    }
    
    private void CheckDirectory4()
    {
        // Loads the local asset list, if there is one, before the server list is compared against
        // it. Without one, the dictionary is empty on first run, so every server entry is queued.
        if (File.Exists(m_ApkassetslistPath))
        {
            GetAssetslistdata(m_ApkassetslistPath);
        }
        StartCoroutine(Download_assetslist(m_NetAssetslistPath));
    }

    //开始下载网上资源
    private void BeginDownloadAssets()
    {
        // Called at the end of each table download. Only the last of the four to finish gets past
        // this check.
        if (m_completeDownload_directorylist && m_completeDownload_version && m_completeDownload_assetlist && m_completeDownload_sceneneedasset)
        {
            if (m_NeedDownLoadAssets.Count > 0)
            {
                m_curDownloadProgress = 0;
                // The total is fixed here, and LoadNetAssets counts against it.
                m_DownloadProgressMax = m_NeedDownLoadAssets.Count;
                m_ProgressA = m_curDownloadProgress * 1.0f / m_DownloadProgressMax;
                Game_loading.Instance.SetProgressBar_B(m_ProgressA);
                SetProgressBar_A(m_ProgressA * 0.4f, 0);
                // foreach with break simply takes the first queued entry. The rest are chained
                // from LoadNetAssets.
                foreach(KeyValuePair<string, string> nn in m_NeedDownLoadAssets)
                {
                	StartCoroutine(LoadNetAssets(m_IP, nn.Key));
                	break;
                }
            }
            else
            {
                StartGame();
            }
        }
    }
    #region 文件操作
    /// <summary>
    /// 创建指定类型文件，写入内容
    /// </summary>
    private void CreateModelFile(string path, string name, byte[] info)
    {
        // Overwrites any existing file. path and name are joined as given, so name carries its own
        // leading slash when one is needed.
        File.WriteAllBytes(path + name, info);
    }
    
    /// <summary>
    /// 将配置表写入到字典中
    /// </summary>
    private void GetAssetslistdata(string path)
    {
        // Reading stops at end of file or at the first empty line, and for a repeated key the
        // first line is kept. Both dictionaries are cleared and refilled with the same pairs.
        if (File.Exists(path))
        {
            m_ApkConfigAssetsList.Clear();
            GameAssetsClass.Instance.m_ConfigAssetsList.Clear();
            StreamReader read = new StreamReader(path);
            string temp = string.Empty;
            while (!string.IsNullOrEmpty(temp = read.ReadLine()))
            {
                string[] tempStr = temp.Split(',');
                if (!m_ApkConfigAssetsList.ContainsKey(tempStr[0]))
                {
                	m_ApkConfigAssetsList.Add(tempStr[0], tempStr[1].TrimEnd('\n').TrimEnd('\r'));
					GameAssetsClass.Instance.m_ConfigAssetsList.Add(tempStr[0], tempStr[1].TrimEnd('\n').TrimEnd('\r'));
                }
            }
            read.Close();
            read.Dispose();
        }
        else
        {
            Debug.LogError(path + "  does not exist!");
        }
    }
    
      //获取本地目录
    private void GetDirectoryList(string m_Path)
    {
        // Recursively records every folder below m_Path as a path relative to persistentDataPath,
        // turning backslashes into slashes so the keys match. m_Path itself is not recorded, and a
        // missing m_Path is created instead.
        if (Directory.Exists(m_Path))
        {
            string[] temp = Directory.GetDirectories(m_Path);
            if (temp.Length > 0)
            {
                for (int i = 0; i < temp.Length; i++)
                {
                    string name = temp[i].Replace("\\", "/").Replace(m_ApkPersistDataPath, string.Empty);
                    if (!m_ApkDirectoryList.ContainsKey(name))
                    {
                        m_ApkDirectoryList.Add(name, "0");
                    }
                    GetDirectoryList(temp[i]);
                }
            }
        }
        else
        {
            Directory.CreateDirectory(m_Path);
        }
    }
    
    private void GetDirectoryFiles(string m_path)
    {
        // Lists only the files directly in m_path; the caller covers the subfolders by passing
        // every folder. Files whose full path contains any of the four table names are skipped,
        // and a path already in the list is not added twice.
        if (Directory.Exists(m_path))
        {
            DirectoryInfo theFolder = new DirectoryInfo(m_path);  //创建一个文件夹类的对象(一个文件夹 例如sound 其他的文件夹 以实际路径为准)
            //遍历文件
            if (theFolder.GetFiles().Length > 0)
            {
                foreach (FileInfo NextFile in theFolder.GetFiles())
                {
                    string fileName = NextFile.FullName.Replace("\\", "/").Replace(m_ApkPersistDataPath, string.Empty);
                    if (!m_ApkRealAssetsList.Contains(fileName) 
                    	&& !NextFile.FullName.Contains("assetslist.csv") 
                    	&& !NextFile.FullName.Contains("version.csv") 
                    	&& !NextFile.FullName.Contains("sceneneedasset.csv") 
                    	&& !NextFile.FullName.Contains("directorylist.csv"))
                    {
                    	m_ApkRealAssetsList.Add(fileName);
                    }
                    
                }
            }
        }
    }
    
    /// <summary>
    /// 获取本地Version
    /// </summary>
    private void GetLocalVersion(string m_path)
    {
        // Keeps only the first line, which ReadLine returns without its line terminator.
        if (File.Exists(m_path))
        {
            StreamReader read = new StreamReader(m_path);
            m_ApkVersionStr = read.ReadLine();
            read.Close();
            read.Dispose();
        }
        else
        {
            Debug.LogError(m_path + "  does not exist!");
        }
    }
	
	private void GetLocalSceneNeed(string m_path)
    {
        if (File.Exists(m_path))
        {
            // Reads the whole file and trims trailing line breaks the same way the server text is
            // trimmed, so identical tables compare equal.
            StreamReader read = new StreamReader(m_path);
            m_ApkSceneNeedStr = read.ReadToEnd();
            m_ApkSceneNeedStr = m_ApkSceneNeedStr.TrimEnd('\n').TrimEnd('\r');
            read.Close();
            read.Dispose();
        }
        else
        {
            Debug.LogError(m_path + "  does not exist!");
        }
    }

    #endregion

    private void StartGame()
    {
        // Frees unused assets and forces a collection, then passes "Game_Login" to
        // GameSceneToLoad.CheckGameStart.
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
        GameSceneToLoad.Instance.CheckGameStart("Game_Login");
    }

    /// <summary>
    /// 删除目录下的所有文件和文件夹
    /// </summary>
    /// <param name="deleteDirectory">要删除的目录</param>
    public void DeleteFolder(string deleteDirectory)
    {
        //删除这个目录下的所有子目录
        if (Directory.Exists(deleteDirectory))
        {
            // Files are deleted and every other entry is emptied recursively as a folder.
            // Directory.Delete without the recursive flag needs an empty folder, which is why this
            // order is needed.
            string[] fileSystemEntries = Directory.GetFileSystemEntries(deleteDirectory);
            foreach (string fileSystemEntry in fileSystemEntries)
            {
                if (File.Exists(fileSystemEntry))
                {
                    //如果当前子目录是一个文件则删除该文件
                    File.Delete(fileSystemEntry);
                }
                else
                {
                    //递归删除子目录
                    DeleteFolder(fileSystemEntry);
                }
            }
            //删除空目录
            Directory.Delete(deleteDirectory);
        }
    }

    /// <summary>
    /// 转换编码格式
    /// </summary>
    public static string ConvertStrToInset(string m_str)
    {
        // Gets the string's bytes in the platform default encoding, converts them to UTF-8 and
        // decodes them, so the result is whatever survives that round trip.
        byte[] msg = Encoding.Default.GetBytes(m_str);
        msg = Encoding.Convert(Encoding.Default, Encoding.UTF8, msg);
        string str = Encoding.UTF8.GetString(msg);
        return str;
    }

    public void SetProgressBar_A(float m_pro, int m_type)
    {
        // m_pro is a fraction from 0 to 1, and the percentage is truncated, so 0.246 shows as 24%.
        // An m_type above 0 picks the loading label; otherwise the update label is used.
        int m_num = (int)(m_pro * 100);
        if (m_type > 0)
        {
            m_labelA.text = "资源加载中  请稍候..." + m_num + "%";
        }
        else
        {
            m_labelA.text = "新版本更新中  请稍候..." + m_num + "%";
        }
        // The bar grows by scaling x up to 184 while its x position moves from -7.3 to 0. At 0.5
        // it sits at -3.65 with a scale of 92.
        m_BarA.localPosition = new Vector3((1 - m_pro) * -7.3f, 0, 0);
        m_BarA.localScale = new Vector3(m_pro * 184f,1,1);
    }

}
