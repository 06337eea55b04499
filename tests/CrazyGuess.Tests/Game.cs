/*
 * Starts the game once per test process and then drives it like a player with a remote control.
 * Boot brings up an in-process CGServer, a temporary persistent data directory and the host's
 * scenes, then runs frames until the main menu's category panel is shown. Main, Stages and Play
 * each build on the one before. Each resets the engine, seeds the hero's stamina and items on both
 * the client and the server role, and walks deeper into the menus. All of them advance time only
 * through Engine.Frame in 0.05 s steps, so every test shares one static game and must run alone.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CrazyGuess.Tests
{
	// 启动一次游戏 (宿主的场景, 进程内的服务器替身, file:// 资源服务器, 临时数据目录), 测试共用
	public static class Game
	{
		public static readonly string Repo = FindRepo();
		public static readonly string AssetServer = "file://" + Path.Combine(Repo, "stubs/assetserver") + "/";
		public static CGServer.GameServer Server;
		public static string Data;

		static string FindRepo()
		{
			string dir = AppContext.BaseDirectory;
			while (!File.Exists(Path.Combine(dir, "CrazyGuess.slnx"))) dir = Path.GetDirectoryName(dir);
			return dir;
		}

		public static string Address { get { return "127.0.0.1:" + Server.Port; } }

		// 第一次: 下载资源, 加载, 登录, 进入菜单
		public static void Boot()
		{
			// A non-null Server marks that Boot has already run, so the download, load and login
			// happen once and later calls return at once.
			if (Server != null) return;
			Server = new CGServer.GameServer(0, "1.2.0");
			Server.Start();
			Data = Path.Combine(Path.GetTempPath(), "cg-tests-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Data);
			Application.persistentDataPath = Data;
			Engine.Reset();
			// Address reads Server.Port, so it is built only after Start.
			Scenes.Register(AssetServer, Address);
			Engine.LoadLevel("Game_Start");
			Until(() => Application.loadedLevelName == "Game_Main" && UI_TixingPanel.Instance && UI_TixingPanel.Instance.m_IsShow, 60);
		}

		// 重新打开主菜单 (分类面板), 体力与道具由测试指定
		public static void Main(int sp = 100, int items = 3)
		{
			Boot();
			// Reset destroys every scene object and clears timers, coroutines and keys, but not
			// registrations, so scenes are registered again before Game_Main is loaded.
			Engine.Reset();
			Scenes.Register(AssetServer, Address);
			Hero hero = Hero.Myhero;
			// Client hero and server role get the same value, so the two agree from the first
			// reply on.
			hero.m_SP = Server.Roles[hero.m_roleID].SP = sp;
			hero.m_itemNum = Server.Roles[hero.m_roleID].Items = items;
			hero.m_UsedHelp = 1;
			hero.m_ShowStage = hero.m_TixingToStart = hero.m_SelectedStage = 0;
			hero.m_ShowStar = hero.m_ShowUnlock = -1;
			hero.m_isUnlockNew = false;
			for (int i = 0; i < 7; i++)
				for (int j = 0; j < 10; j++) hero.m_CorrectNumberList[i][j] = j == 0 ? 0 : -1;
			Engine.LoadLevel("Game_Main");
			Until(() => PhotonGame.Instance.ServerConnected);
			Run(1.5f);
		}

		// 以 0.05 秒一帧运行游戏时间
		public static void Run(float seconds)
		{
			// Each pass is one 0.05 s frame, so Run(0.2f) gives about four frames; float rounding
			// can add one.
			for (float t = 0; t < seconds; t += 0.05f) Engine.Frame(0.05f);
		}

		// 运行到条件成立; 等服务器 (UDP) 回复时才占用真实时间, 有上限
		public static void Until(Func<bool> done, float maxSeconds = 30)
		{
			for (float t = 0; !done(); t += 0.05f)
			{
				// The limit counts game time, not wall time, and is checked before each frame; the
				// 1 ms sleep gives UDP replies from the server a chance to arrive.
				Assert.True(t < maxSeconds, "timed out");
				Engine.Frame(0.05f);
				Thread.Sleep(1);
			}
		}

		public static GameObject Find(string name)
		{
			// Inactive and destroyed objects are skipped, so a hidden panel with the same name is
			// never returned.
			return Engine.Objects.FirstOrDefault(go => go.name == name && go.activeInHierarchy);
		}

		// 遥控器: 选中再按确定
		public static void Press(string name)
		{
			GameObject go = Find(name);
			Assert.True(go, name + " is not on screen");
			UICamera.selectedObject = go;
			// Key holds the key for exactly one frame, then runs 0.2 s more so the press and what
			// it starts can settle.
			Key(KeyCode.Return);
		}

		public static void Key(KeyCode key)
		{
			Engine.PressKey(key);
			Engine.Frame(0.05f);
			Run(0.2f);
		}

		public static string Text(string name) { return Find(name).GetComponent<UILabel>().text; }

		// 主菜单 → 题型 → 选关
		public static void Stages(int tixing = 0, int sp = 100, int items = 3)
		{
			Main(sp, items);
			Press("Table_" + tixing);
			Until(() => UI_stageselect.Instance.m_IsShow);
			Run(0.5f);
		}

		// 进入第一关, 等到可以答题
		public static void Play(int tixing = 0, int items = 3)
		{
			Stages(tixing, 100, items);
			Press("A");
			Until(() => Application.loadedLevelName == "Game_Play" && UI_GamePanel.Instance && UI_GamePanel.Instance.m_canUseitem && PhotonGame.Instance.ServerConnected);
		}

		// 按下正确 (或第一个错误) 的答案
		public static QuestionItem Answer(bool right)
		{
			Until(() => UI_GamePanel.Instance.m_canpress);
			// First throws when no item matches, for example when asking for a wrong answer and
			// every item is right.
			QuestionItem item = UI_GamePanel.Instance.m_QuestionItemList.First(q => (q.m_Correctindex > 0) == right);
			UICamera.selectedObject = item.gameObject;
			Key(KeyCode.Return);
			return item;
		}

		// 全部答对, 回到选关
		public static void Clear()
		{
			for (int i = 0; i < 10; i++) Answer(true);
			Until(() => Application.loadedLevelName == "Game_Main" && UI_stageselect.Instance && UI_stageselect.Instance.m_IsShow);
		}
	}
}
