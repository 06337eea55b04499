/*
 * Drives the main menu through the Game and Engine helpers, then checks the UI singletons,
 * Hero.Myhero and the CGServer role records. Each test first reaches a starting screen (Game.Main,
 * Game.Stages or Game.Play). It then feeds presses, keys and simulated seconds, and asserts on
 * panel flags, labels and UICamera.selectedObject. Some tests capture System.Console output to
 * read sound, SDK and music lines. Others zero a server-side role field before an action, so that
 * a later non-zero value proves the write happened. Hero.Myhero is shared static state, so a test
 * that replaces it restores it in finally.
 */
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

namespace CrazyGuess.Tests
{
	// 主菜单: 题型, 选关, 返回键, 遥控器, 体力, 购买
	public class MenuTests
	{
		/// <summary>
		/// Horizontal position of the category scroll view. Once scrolling has settled, the tests
		/// expect it at the focused category index times -1422.
		/// </summary>
		static float ScrollX { get { return UI_TixingPanel.Instance.m_ScrollView.transform.localPosition.x; } }

		[Fact]
		public void Category_FocusScrollsToIt_ArrowsScroll_OkOpensItsStages()
		{
			Game.Main();
			// Focusing a tile is enough to scroll, without pressing it. Three simulated seconds
			// let the scroll finish before the position is read.
			UICamera.selectedObject = Game.Find("Table_3");
			Game.Run(3);
			Assert.Equal(-1422 * 3, ScrollX);
			// Right moves focus from category 3 to category 4, so the expected position becomes
			// -1422 * 4.
			Game.Press("Right");
			Game.Run(3);
			Assert.Equal(-1422 * 4, ScrollX);
			// The stages opened are those of the pressed tile, not the focused one, as
			// m_TixingToStart 2 and the Question_2 sprite show.
			Game.Press("Table_2");
			Assert.True(UI_stageselect.Instance.m_IsShow);
			Assert.False(UI_TixingPanel.Instance.m_IsShow);
			Assert.Equal(2, Hero.Myhero.m_TixingToStart);
			Assert.Equal("Question_2", UI_stageselect.Instance.m_TixingSprite.spriteName);
		}

		[Fact]
		public void Stage_ShowsCountsStarsLocks_LockedDoesNothing_OpenOnePlays()
		{
			Game.Main();
			// Sets the scores out of ten for the first two stages of category 0. A score of 8 is
			// expected to light two stars and 6 one star, while the unscored third stage stays
			// locked.
			Hero.Myhero.m_CorrectNumberList[0][0] = 8;
			Hero.Myhero.m_CorrectNumberList[0][1] = 6;
			Game.Press("Table_0");
			Game.Run(0.5f);
			StageItem[] stages = UI_stageselect.Instance.m_StageItemList;
			Assert.Equal(new[] { "8/10", "6/10", "0/10" }, stages.Take(3).Select(s => s.m_label.text));
			Assert.Equal(new[] { true, true, false }, stages[0].m_GameStarList.Select(s => s.enabled));
			Assert.Equal(new[] { true, false, false }, stages[1].m_GameStarList.Select(s => s.enabled));
			Assert.True(stages[2].m_lockGameobject.activeSelf);
			// A press on a locked stage leaves the game on Game_Main, even after a second.
			Game.Press("C");
			Game.Run(1);
			Assert.Equal("Game_Main", Application.loadedLevelName);
			// Stage button A is stage index 0, which becomes m_CurrentStage once Game_Play loads.
			Game.Press("A");
			Game.Until(() => Application.loadedLevelName == "Game_Play");
			Assert.Equal(0, Hero.Myhero.m_CurrentStage);
		}

		/// <summary>
		/// The second argument to Game.Stages is the SP, as the buy test later reads back. Both
		/// cases open the SP tip with item 200 focused. With 5 SP, Try is white and starts the
		/// stage; with 0 SP, it is grey and the game stays on Game_Main.
		/// </summary>
		[Theory]
		[InlineData(5, true)]
		[InlineData(0, false)]
		public void Stage_BelowTenSP_OffersTryOrBuy_AtZeroTryIsGreyed(int sp, bool canTry)
		{
			Game.Stages(0, sp);
			Game.Press("A");
			Assert.True(UI_Tilitips.Instance.m_UIroot.activeSelf);
			Assert.Equal("TiliBuy_0", UICamera.selectedObject.name);
			Assert.Equal(200, UI_Tilitips.Instance.m_BuyItemList[0].m_itemID);
			Assert.Equal(canTry ? Color.white : Color.grey, UI_Tilitips.Instance.m_tilienter.m_label.color);
			Game.Press("Try");
			Game.Run(1);
			Assert.Equal(canTry ? "Game_Play" : "Game_Main", Application.loadedLevelName);
		}

		[Fact]
		public void BackKey_StagesToCategories_ToExitDialog_NoReturns_YesQuitsTellingTheServer()
		{
			Game.Stages();
			// Each Escape steps back one level: from stages to categories, then to the exit
			// dialog.
			Game.Key(KeyCode.Escape);
			Assert.True(UI_TixingPanel.Instance.m_IsShow);
			Game.Key(KeyCode.Escape);
			Assert.True(UI_Exit.Instance.m_UIroot.activeSelf);
			Game.Run(0.5f);
			Assert.Equal("Yes", UICamera.selectedObject.name);
			Game.Press("No");
			Assert.False(UI_Exit.Instance.m_UIroot.activeSelf);
			Assert.True(UI_TixingPanel.Instance.m_IsShow);
			Game.Key(KeyCode.Escape);
			// OfflineTime is zeroed so that a non-zero value after Yes shows the quit reached the
			// server.
			CGServer.Role role = Game.Server.Roles[Hero.Myhero.m_roleID];
			role.OfflineTime = 0;
			Game.Run(0.5f);
			Game.Press("Yes");
			Assert.True(Engine.Quit);
			// The server write can land after Engine.Quit is set, so the test polls up to 100
			// times at 10 ms before asserting.
			for (int i = 0; i < 100 && role.OfflineTime == 0; i++) Thread.Sleep(10);
			Assert.NotEqual(0, role.OfflineTime);
		}

		[Fact]
		public void BackKey_ClosesTheOpenPopUpFirst()
		{
			Game.Stages(0, 5);
			Game.Press("A");
			Assert.True(UI_Tilitips.Instance.m_UIroot.activeSelf);
			// Escape closes only the topmost pop-up and leaves the screen beneath it shown.
			Game.Key(KeyCode.Escape);
			Assert.False(UI_Tilitips.Instance.m_UIroot.activeSelf);
			Assert.True(UI_stageselect.Instance.m_IsShow);
			Game.Press("BuySP");
			Game.Key(KeyCode.Escape);
			Assert.False(UI_buytips_xiaomi.Instance.m_UIroot.activeSelf);
			Assert.True(UI_stageselect.Instance.m_IsShow);
			// Two presses go from stages to categories and then to the exit dialog, which a third
			// Escape closes again.
			Game.Key(KeyCode.Escape);
			Game.Key(KeyCode.Escape);
			Assert.True(UI_Exit.Instance.m_UIroot.activeSelf);
			Game.Key(KeyCode.Escape);
			Assert.False(UI_Exit.Instance.m_UIroot.activeSelf);
			Assert.True(UI_TixingPanel.Instance.m_IsShow);
			// In play with no items, B opens the buy panel, and Escape closes it without opening
			// the pause panel.
			Game.Play(0, 0);
			Game.Key(KeyCode.B);
			Assert.True(UI_buytips_xiaomi.Instance.m_UIroot.activeSelf);
			Game.Key(KeyCode.Escape);
			Assert.False(UI_buytips_xiaomi.Instance.m_UIroot.activeSelf);
			Assert.False(UI_pause.Instance.m_IsShow);
		}

		[Fact]
		public void Remote_JoystickAPresses_BGoesBack_YUsesAnItem_LostFocusComesBack()
		{
			Game.Main();
			UICamera.selectedObject = Game.Find("Table_1");
			// Joystick button 0 acts as a press on the focused object, button 1 as back, and
			// button 3 uses an item.
			Game.Key(KeyCode.Joystick1Button0);
			Assert.True(UI_stageselect.Instance.m_IsShow);
			Game.Key(KeyCode.Joystick1Button1);
			Assert.True(UI_TixingPanel.Instance.m_IsShow);
			Game.Play();
			Game.Key(KeyCode.Joystick1Button3);
			// A new role starts with 3 items, as the login test reads, so one use leaves 2.
			Assert.Equal(2, Hero.Myhero.m_itemNum);
			// With focus cleared, the menu puts it back on stage button A within four seconds.
			UICamera.selectedObject = null;
			Game.Run(4);
			Assert.Equal("A", UICamera.selectedObject.name);
		}

		[Fact]
		public void SP_BelowHundredCountsDown_AndComesBackOneEachCountdown()
		{
			// Starting with 50 SP, below 100, shows the countdown group.
			Game.Main(50);
			Assert.True(UI_TixingPanel.Instance.m_SPCountGO.activeSelf);
			Hero.Myhero.m_SPCD = 300;
			GameControl.Instance.CheckSP();
			// m_SPCD holds seconds, shown as minutes and seconds: 300 becomes 05:00.
			Assert.Equal("05:00", UI_TixingPanel.Instance.m_lb_SPCD.text);
			Game.Run(2);
			// The countdown falls with simulated time; after two seconds the range 297 to 299
			// allows for where the ticks fall, and the label must match SetSPCDData for the
			// current value.
			Assert.InRange(Hero.Myhero.m_SPCD, 297, 299);
			Assert.Equal(GameControl.Instance.SetSPCDData(Hero.Myhero.m_SPCD), UI_TixingPanel.Instance.m_lb_SPCD.text);
			Assert.StartsWith("04:5", UI_TixingPanel.Instance.m_lb_SPCD.text);
			// With 2 seconds left, 2.5 seconds reach zero. SP goes from 50 to 51 on both client
			// and server, and the countdown restarts near 300.
			Hero.Myhero.m_SPCD = 2;
			Game.Run(2.5f);
			Game.Until(() => Game.Server.Roles[Hero.Myhero.m_roleID].SP == 51, 5);
			Assert.Equal(51, Hero.Myhero.m_SP);
			Assert.Equal("51", UI_TixingPanel.Instance.m_lb_SP.text);
			Assert.InRange(Hero.Myhero.m_SPCD, 298, 300);
		}

		[Fact]
		public void Buy_PaymentStandInNeverPays_IconShownThenHidden_NothingGranted()
		{
			Game.Stages(0, 50);
			// Console output is captured to read the SDK request lines that the purchase prints.
			TextWriter console = System.Console.Out;
			StringWriter output = new StringWriter();
			System.Console.SetOut(output);
			Game.Press("BuySP");
			Assert.Equal(StringsConfig.Instance.GetString("lbl_spshu_1"), UI_buytips_xiaomi.Instance.m_BuyItemList[1].m_itemNum.text);
			UICamera.selectedObject = Game.Find("Buy_1");
			// Return on Buy_1 asks for item 201. The loading icon shows within one 0.05 s frame
			// and is gone after five seconds, and with no paid bill, SP stays 50 on both sides.
			Engine.PressKey(KeyCode.Return);
			Engine.Frame(0.05f);
			Assert.True(UI_loadingicon.Instance.m_UIroot.activeSelf);
			Game.Run(5);
			System.Console.SetOut(console);
			Assert.Contains("[android] SDKRequest_BuyItem 201", output.ToString());
			Assert.Contains("[android] SDKRequest_GetBills", output.ToString());
			Assert.False(UI_loadingicon.Instance.m_UIroot.activeSelf);
			Assert.Equal(50, Hero.Myhero.m_SP);
			Assert.Equal(50, Game.Server.Roles[Hero.Myhero.m_roleID].SP);
		}

		[Fact]
		public void SP_EarnedWhileAway_IsCountedAtLogin()
		{
			Game.Main();
			CGServer.Role role = Game.Server.Roles[Hero.Myhero.m_roleID];
			role.SP = 50;
			// Offline for 3 × 300 + 120 seconds: three full 300-second countdowns add 3 SP (50 to
			// 53), and the extra 120 leave about 300 − 120 = 180 on the countdown, hence 175 to
			// 180.
			role.OfflineTime = System.DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 3 * 300 - 120;
			Hero hero = Hero.Myhero;
			// A fresh Hero makes login read the role from the server; the original is put back in
			// finally for the other tests.
			Hero.Myhero = new Hero();
			try
			{
				Engine.LoadLevel("Game_Login");
				Game.Until(() => Application.loadedLevelName == "Game_Main");
				Assert.Equal(53, Hero.Myhero.m_SP);
				Assert.InRange(Hero.Myhero.m_SPCD, 175, 180);
				Game.Until(() => role.SP == 53);
			}
			finally
			{
				Hero.Myhero = hero;
			}
		}

		[Fact]
		public void Sounds_PlayByName_OneGameSoundsAcrossScenes_BGMPauses()
		{
			Game.Main();
			TextWriter console = System.Console.Out;
			StringWriter output = new StringWriter();
			System.Console.SetOut(output);
			Game.Press("Table_0");
			System.Console.SetOut(console);
			Assert.Contains("[sound] SE_1002", output.ToString());
			// Reloading Game_Main must not create a second GameSounds object.
			Engine.LoadLevel("Game_Main");
			Game.Run(1);
			Assert.Single(Engine.Objects.Where(go => go.GetComponent<GameSounds>()));
			AudioSource bgm = Camera.main.GetComponent<AudioSource>();
			Assert.True(bgm.isPlaying);
			// Output is captured again so the pause and play lines land in it, with play as the
			// last line.
			System.Console.SetOut(output);
			GameSounds.Instance.PauseBGM(true);
			Assert.False(bgm.isPlaying);
			GameSounds.Instance.PauseBGM(false);
			System.Console.SetOut(console);
			Assert.True(bgm.isPlaying);
			Assert.Contains("[bgm] pause", output.ToString());
			Assert.EndsWith("[bgm] play" + System.Environment.NewLine, output.ToString());
		}

		[Fact]
		public void SceneSwitch_IrisClosesLoadsAndOpens_TickerScrolls_LabelsTakeTheirStrings()
		{
			Game.Stages();
			float x = Game.Find("TickerText").transform.localPosition.x;
			Assert.Equal(StringsConfig.Instance.GetString("lbl_announcement_1"), Game.Text("TickerText"));
			Game.Press("A");
			// After A, the iris overlay is shown at a scale below its full 250 while it closes,
			// and the ticker has already moved left.
			Assert.True(UISwitchScene.Instance.m_UIroot.activeSelf);
			Assert.True(UISwitchScene.Instance.m_UIroot.transform.localScale.x < 250);
			Assert.True(Game.Find("TickerText").transform.localPosition.x < x);
			Game.Until(() => Application.loadedLevelName == "Game_Play");
			// m_isSceneIN is 1 just after Game_Play loads and returns to 0 within a second, when
			// the iris is back at 250.
			Assert.Equal(1, Hero.Myhero.m_isSceneIN);
			Game.Run(1);
			Assert.Equal(0, Hero.Myhero.m_isSceneIN);
			Assert.Equal(250, UISwitchScene.Instance.m_UIroot.transform.localScale.x);
		}
	}
}
