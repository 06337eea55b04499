// Stand-in for the Unity engine (UnityEngine): WWW downloads, asset bundles, and the Android activity (payment SDK).
using System;
using System.Collections;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	// http GET 或 file:// 读取; 进行中 error 为 null
	public class WWW
	{
		static readonly HttpClient s_http = new HttpClient();
		readonly string m_url;
		Task<byte[]> m_task;
		byte[] m_bytes;
		string m_error;
		readonly int m_frame = Engine.s_frame;

		public WWW(string url)
		{
			m_url = url;
			if (url.StartsWith("file://"))
			{
				string path = url.Substring("file://".Length);
				if (File.Exists(path)) m_bytes = File.ReadAllBytes(path);
				else m_error = "file not found: " + path;
			}
			else m_task = s_http.GetByteArrayAsync(url);
		}

		// 像 Unity 一样, 最早在下一帧完成
		public bool isDone { get { return Engine.s_frame > m_frame && (m_task == null || m_task.IsCompleted); } }
		public string error
		{
			get
			{
				if (!isDone) return null;
				if (m_task != null && m_task.IsCompleted && m_bytes == null && m_error == null)
				{
					if (m_task.IsCompletedSuccessfully) m_bytes = m_task.Result;
					else m_error = m_task.Exception.InnerException.Message;
				}
				return m_error;
			}
		}
		public byte[] bytes { get { return error == null && isDone ? m_bytes : new byte[0]; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		/// <summary>
		/// Any bytes make a bundle here, even none; Unity gives null when the data is not an asset
		/// bundle.
		/// </summary>
		public AssetBundle assetBundle { get { return error == null ? new AssetBundle(bytes) : null; } }
		/// <summary>
		/// Only drops the bytes, and a pending HTTP request keeps running; Unity's Dispose aborts a
		/// download in progress.
		/// </summary>
		public void Dispose() { m_bytes = null; }
	}

	// 资源包: 文件内容即其资源; GameObject 为宿主注册的同名预制体
	public class AssetBundle
	{
		readonly byte[] m_bytes;
		internal AssetBundle(byte[] bytes) { m_bytes = bytes; }

		public Object Load(string name) { return Engine.HasPrefab(name) ? Engine.Prefab(name) : Load(name, typeof(TextAsset)); }

		public Object Load(string name, Type type)
		{
			if (type == typeof(GameObject)) return Engine.Prefab(name);
			if (type == typeof(AudioClip)) return new AudioClip { name = name };
			return new TextAsset { name = name, text = Encoding.UTF8.GetString(m_bytes) };
		}

		public void Unload(bool unloadAllLoadedObjects) { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) { }
		public T GetStatic<T>(string fieldName) where T : AndroidJavaObject, new() { return new T(); }
	}

	// 安卓 Activity 的支付 SDK 替身: 从不付款, 像 UnitySendMessage 一样回复 PhotonGame 物体
	public class AndroidJavaObject
	{
		public void Call(string methodName, params object[] args)
		{
			Console.WriteLine("[android] " + methodName + " " + string.Join(" ", args) + " (unpaid)");
			GameObject receiver = GameObject.Find("PhotonGame");
			if (!receiver) return;
			switch (methodName)
			{
				case "SDKRequest_BuyItem": Reply(receiver, "SDKHideLoading", string.Empty); break;
				case "SDKRequest_GetBills": Reply(receiver, "SDKGetBillsReturn", ";"); break;
				case "CheckJoystick": Reply(receiver, "NibiruJoyStickConnected", "0"); break;
			}
		}

		// UnitySendMessage 的回复在之后的一帧到达
		static void Reply(GameObject receiver, string message, string value)
		{
			receiver.GetComponent<MonoBehaviour>().StartCoroutine(NextFrame(receiver, message, value));
		}

		static IEnumerator NextFrame(GameObject receiver, string message, string value)
		{
			yield return null;
			receiver.SendMessage(message, value);
		}
	}
}
