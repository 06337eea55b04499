/*
 * Covers the start sequence: asset update in a separate host process, loading of asset groups,
 * login against the test server, config tables and EncryptHelp. StartHost runs the built host with
 * environment variables for the asset server, data folder and game server. It sends commands on
 * standard input and returns all the host printed, so the asset test judges a run by whether
 * Game_Login appears. The other tests run in process and reset Engine and Hero.Myhero around their
 * changes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace CrazyGuess.Tests
{
	// 启动: 资源更新, 加载, 登录, 配置, 加密
	public class StartTests
	{
		// 宿主作为第二个进程启动, 像玩家那样
		static string StartHost(string assetServer, string data)
		{
			// Input and output are redirected so the test can send commands and read the screen;
			// redirection requires UseShellExecute to be false.
			ProcessStartInfo info = new ProcessStartInfo("dotnet", Path.Combine(Game.Repo, "host/bin/Debug/net10.0/host.dll"))
			{
				RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false,
			};
			info.Environment["CG_ASSET_SERVER"] = assetServer;
			info.Environment["CG_DATA"] = data;
			info.Environment["CG_GAME_SERVER"] = "127.0.0.1:9";
			using (Process host = Process.Start(info))
			{
				// The host waits two seconds, then quits. ReadToEnd returns once it closes its
				// output, and a 30-second limit fails a host that hangs.
				host.StandardInput.WriteLine("wait 2");
				host.StandardInput.WriteLine("quit");
				string screen = host.StandardOutput.ReadToEnd();
				Assert.True(host.WaitForExit(30000));
				return screen;
			}
		}

		[Fact]
		public void AssetUpdate_DownloadsTheList_RefetchesChangedVersions_DeletesDroppedFiles()
		{
			// A fresh temp copy of the stub asset tree acts as the server, with the data folder
			// beside it, so runs share no files.
			string server = Path.Combine(Path.GetTempPath(), "cg-assets-" + Guid.NewGuid().ToString("N"));
			string data = server + "-data";
			foreach (string file in Directory.GetFiles(Path.Combine(Game.Repo, "stubs/assetserver"), "*", SearchOption.AllDirectories))
			{
				string to = server + file.Substring(Path.Combine(Game.Repo, "stubs/assetserver").Length);
				Directory.CreateDirectory(Path.GetDirectoryName(to));
				File.Copy(file, to);
			}
			string ad = Path.Combine(server, "_CrazyGuess_SELRILIA/AD");
			string list = Path.Combine(ad, "assetslist.csv");
			string url = "file://" + server + "/";

			Assert.Contains("Game_Login", StartHost(url, data));
			// Every file named in the first column of assetslist.csv must be in the data folder
			// after the first start.
			foreach (string line in File.ReadAllLines(list))
				Assert.True(File.Exists(Path.Combine(data, line.Split(',')[0])), line);

			// 新版本: 一个文件换了版本号, 一个文件不再列出
			string changed = "_CrazyGuess_SELRILIA/AD/UI/UI_End.assetbundle", dropped = "_CrazyGuess_SELRILIA/AD/UI/UI_Finish.assetbundle";
			// UI_End gets new content and version 2, so it is fetched again. UI_Exit gets new
			// content only, so the local copy stays as first fetched.
			File.WriteAllText(Path.Combine(server, changed), "UI_End v2\n");
			File.WriteAllLines(list, File.ReadAllLines(list).Where(l => !l.StartsWith(dropped))
				.Select(l => l.StartsWith(changed) ? changed + ",2" : l));
			File.WriteAllText(Path.Combine(server, "_CrazyGuess_SELRILIA/AD/UI/UI_Exit.assetbundle"), "not fetched again\n");
			Assert.Contains("Game_Login", StartHost(url, data));
			Assert.Equal("UI_End v2\n", File.ReadAllText(Path.Combine(data, changed)));
			Assert.Equal("UI_Exit\n", File.ReadAllText(Path.Combine(data, "_CrazyGuess_SELRILIA/AD/UI/UI_Exit.assetbundle")));

			// 本地清单已不含它: 下次启动删除
			Assert.Contains("Game_Login", StartHost(url, data));
			Assert.False(File.Exists(Path.Combine(data, dropped)));

			// 服务器上没有的文件: 错误不写成资源, 也不算作进度
			File.Delete(Path.Combine(server, changed));
			// UI_End is raised to version 3 while deleted from the server. The start must not
			// reach Game_Login, and no file may be left under that name.
			File.WriteAllLines(list, File.ReadAllLines(list).Select(l => l.StartsWith(changed) ? changed + ",3" : l));
			Assert.DoesNotContain("Game_Login", StartHost(url, data));
			Assert.False(File.Exists(Path.Combine(data, changed)));
		}

		[Fact]
		public void Loading_PutsEachGroupInPlace_ThenOpensLogin()
		{
			Game.Boot();
			GameAssetsClass assets = GameAssetsClass.Instance;
			// Boot leaves the common atlas among the loaded bundles, and puts each listed panel,
			// the SE_1002 clip and the ItemConfig text in GameAssetsClass.
			Assert.True(GameSceneToLoad.Instance.wwwAssetBundleList.ContainsKey("Atlas_Common"));
			foreach (string panel in new[] { "UI_TixingPanel", "UI_GamePanel", "UI_Error", "UISwitchScene", "Atlas_A" })
				Assert.True(assets.m_GameAssetsList[panel] as GameObject, panel);
			Assert.Equal("SE_1002", assets.m_SoundClips["SE_1002"].name);
			Assert.StartsWith("index,", assets.m_GameStringsList["ItemConfig"]);

			// 一组为空, 一个本地文件缺失: 进度不是 NaN, 照样加载完并进入登录
			GameSceneToLoad load = GameSceneToLoad.Instance;
			load.Atlas_A_List.Clear();
			load.RelyAssetsList.Clear();
			load.RelyAssetsList.Add("_CrazyGuess_SELRILIA/AD/Atlas/Atlas_Missing.assetbundle");
			load.AssetsToLoad_NameList.Clear();
			load.AssetsToLoad_NameList.Add("_CrazyGuess_SELRILIA/AD/Configs/ItemConfig.csv");
			load.m_GameSceneName = "Game_Login";
			// After Engine.Reset, a new Game_loading with its bar transform runs the load on the
			// edited lists; its first progress value must be a number.
			Engine.Reset();
			Game_loading loading = new GameObject("Game_loading").AddComponent<Game_loading>();
			loading.m_BarB = new GameObject("BarB").transform;
			loading.GetStart();
			Assert.False(float.IsNaN(loading.m_progressB));
			Game.Until(() => Application.loadedLevelName == "Game_Login");
		}

		[Fact]
		public void Login_ReadsTheRole_AndOpensTheMenuWithIt()
		{
			Game.Main();
			CGServer.Role role = Game.Server.Roles[Hero.Myhero.m_roleID];
			// A new role has 3 items, category 0 stage 0 open at 0 and stage 1 locked at -1, seven
			// categories, and 100 SP on the menu.
			Assert.Equal(3, role.Items);
			Assert.Equal(0, Hero.Myhero.m_CorrectNumberList[0][0]);
			Assert.Equal(-1, Hero.Myhero.m_CorrectNumberList[0][1]);
			Assert.Equal(7, Hero.Myhero.m_TixingUnlock.Count);
			Assert.Equal("Game_Main", Application.loadedLevelName);
			Assert.Equal("100", Game.Find("UI_TixingPanel").GetComponentsInChildren<UILabel>().First(l => l.name == "SP").text);
		}

		[Fact]
		public void Login_ToAServerOfAnotherVersion_ShowsTheError_WhoseButtonQuits()
		{
			Game.Boot();
			// A second server that reports version 9.9.9 runs alongside, and Scenes.Register
			// points login at its port.
			CGServer.GameServer other = new CGServer.GameServer(0, "9.9.9");
			other.Start();
			Hero hero = Hero.Myhero;
			try
			{
				Hero.Myhero = new Hero();
				Engine.Reset();
				Scenes.Register(Game.AssetServer, "127.0.0.1:" + other.Port);
				Engine.LoadLevel("Game_Login");
				Game.Until(() => Game.Find("ErrorText") && Game.Text("ErrorText") != "");
				Assert.Equal(StringsConfig.Instance.GetString("lbl_messagetips_1"), Game.Find("ErrorText").GetComponent<UILabel>().text);
				// Login stops at the error without a role id, and Return on the error quits.
				Assert.Equal(0, Hero.Myhero.m_roleID);
				Game.Key(KeyCode.Return);
				Assert.True(Engine.Quit);
			}
			finally
			{
				// Restores the hero and stops the extra server even when an assertion fails.
				Hero.Myhero = hero;
				other.Stop();
			}
		}

		[Fact]
		public void Configs_AreReadFromResources_AndAnUnknownStringIsUNKNOWN()
		{
			// 七个题型, 每关至少十题
			foreach (ICollection<int> keys in new ICollection<int>[] { EnjoyConfig.Instance.EnjoyConfigList.Keys, EncyclopediaConfig.Instance.EncyclopediaConfigList.Keys,
				MusicConfig.Instance.MusicConfigList.Keys, HistoryConfig.Instance.HistoryConfigList.Keys, GameConfig.Instance.GameConfigList.Keys,
				DongmanConfig.Instance.DongmanConfigList.Keys, SportsConfig.Instance.SportsConfigList.Keys })
				for (int stage = 1; stage <= 10; stage++) Assert.True(keys.Count(k => k >= stage * 1000 && k < (stage + 1) * 1000) >= 10, "stage " + stage);
			// Item 101 gives 6, ItemConfig has 8 rows, wheel row 7 has 11 fields, an unknown key
			// returns UNKNOWN, and strings keep their line breaks.
			Assert.Equal(6, Item_Config.Instance.ItemConfigList[101].m_ItemNum);
			Assert.Equal(8, ItemConfig.Instance.ItemConfigList.Count);
			Assert.Equal(11, WheelConfig.Instance.WheelConfigList[7].m_items.Length);
			Assert.Equal("UNKNOWN", StringsConfig.Instance.GetString("no_such_key"));
			Assert.Contains("\n", StringsConfig.Instance.GetString("lbl_about_1"));
		}

		[Fact]
		public void EncryptHelp_DecryptsWhatItEncrypted()
		{
			// The round trip must give back the exact text, including the Chinese characters.
			string secret = EncryptHelp.MD5.MD5Encrypt("role 42, 疯狂猜题");
			Assert.NotEqual("role 42, 疯狂猜题", secret);
			Assert.Equal("role 42, 疯狂猜题", EncryptHelp.MD5.MD5Decrypt(secret));
		}
	}
}
