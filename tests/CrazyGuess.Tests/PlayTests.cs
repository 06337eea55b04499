/*
 * Plays stages through the Game helpers and checks the quiz screen, the SP and item counts on
 * Hero.Myhero, and what reaches the CGServer role and its Tongji counters. The shown question is
 * matched back to its EnjoyConfig row by its text, so a test knows which answer label is right.
 * Server-side values are awaited with Game.Until rather than asserted at once. Tests that edit
 * shared config rows or static state restore them in finally.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace CrazyGuess.Tests
{
	// 答题: 题目, 计时, 道具, 星星与幸运转盘, 解锁, 暂停, 统计
	public class PlayTests
	{
		/// <summary>
		/// Role record of the current hero on the test server, looked up anew on each access.
		/// </summary>
		static CGServer.Role Role { get { return Game.Server.Roles[Hero.Myhero.m_roleID]; } }

		[Fact]
		public void Answer_ShowsTheStagesQuestion_MarksRightAndWrong_CostsOneSP()
		{
			Game.Play();
			EnjoyConfigItem question = EnjoyConfig.Instance.EnjoyConfigList.Values.Single(q => q.m_Question == UI_GamePanel.Instance.m_Questions.text);
			// Stage index 0 uses config ids in the 1000s, and its questions are expected among
			// 1001 to 1010.
			Assert.InRange(question.m_ID, 1001, 1010);
			// Each answer costs one SP, right or wrong: 100 to 99, then 98. Only the right one
			// adds to m_CurrentCorrectNum.
			QuestionItem right = Game.Answer(true);
			Assert.Equal(question.m_Correct, right.m_label.text);
			Assert.Equal("correct", right.m_background.spriteName);
			Assert.Equal("yes", right.m_checksprite.spriteName);
			Game.Until(() => Hero.Myhero.m_SP == 99);
			QuestionItem wrong = Game.Answer(false);
			Assert.Equal("wrong", wrong.m_background.spriteName);
			Assert.Equal("no", wrong.m_checksprite.spriteName);
			Assert.Equal("wrong", UI_GamePanel.Instance.m_dialogSprite.spriteName);
			Game.Until(() => Hero.Myhero.m_SP == 98);
			Assert.Equal(1, UI_GamePanel.Instance.m_CurrentCorrectNum);
		}

		[Fact]
		public void Answer_EachQuestionHasItsRightAnswerOnceAndItsThreeWrongOnes()
		{
			Game.Play();
			for (int n = 0; n < 10; n++)
			{
				// Waits until the next question accepts input before reading its text and items.
				Game.Until(() => UI_GamePanel.Instance.m_canpress);
				EnjoyConfigItem q = EnjoyConfig.Instance.EnjoyConfigList.Values.Single(x => x.m_Question == UI_GamePanel.Instance.m_Questions.text);
				QuestionItem[] items = UI_GamePanel.Instance.m_QuestionItemList;
				// m_Correctindex is 1 on exactly one item, which holds m_Correct, and 0 on the
				// three wrong ones. Both sides are sorted so the order of the wrong labels does
				// not matter.
				Assert.Equal(q.m_Correct, items.Single(i => i.m_Correctindex == 1).m_label.text);
				Assert.Equal(new[] { q.m_Wrong1, q.m_Wrong2, q.m_Wrong3 }.OrderBy(s => s), items.Where(i => i.m_Correctindex == 0).Select(i => i.m_label.text).OrderBy(s => s));
				// The counter is lbl_questionshu formatted with the one-based question number over
				// 10, for example 1/10 on the first question.
				Assert.Equal(string.Format(StringsConfig.Instance.GetString("lbl_questionshu"), (n + 1) + "/10"), UI_GamePanel.Instance.m_QuestionDone.text);
				Game.Answer(n % 2 == 0);
			}
		}

		[Fact]
		public void LastAnswer_KeepsTheScore_BackAtStageSelectWithItsStars_AndTheServerStoresIt()
		{
			Game.Play();
			// Server counters are read before play so that only this run's increments are checked.
			int renshu = Game.Server.TongjiRenshu, tili = Game.Server.TongjiTili;
			Role.OfflineTime = 0;
			// Only answer index 3 is wrong, giving 9 of 10. That shows two stars and leaves stage
			// 1 locked.
			for (int i = 0; i < 10; i++) Game.Answer(i != 3);
			Game.Until(() => Application.loadedLevelName == "Game_Main" && UI_stageselect.Instance && UI_stageselect.Instance.m_IsShow);
			Assert.Equal(9, Hero.Myhero.m_CorrectNumberList[0][0]);
			Game.Run(4);
			Assert.Equal("9/10", UI_stageselect.Instance.m_StageItemList[0].m_label.text);
			Assert.Equal(new[] { true, true, false }, UI_stageselect.Instance.m_StageItemList[0].m_GameStarList.Select(s => s.enabled));
			Assert.True(UI_stageselect.Instance.m_StageItemList[1].m_lockGameobject.activeSelf);
			Game.Until(() => Role.Best[0] == 9);
			Assert.Equal(renshu + 1, Game.Server.TongjiRenshu);
			// Ten answers cost 10 SP (100 to 90); the Tili counter is allowed to grow by 10 or 11.
			Assert.InRange(Game.Server.TongjiTili, tili + 10, tili + 11);
			Assert.Equal(90, Role.SP);
			Assert.NotEqual(0, Role.OfflineTime);
		}

		[Fact]
		public void TimeUp_CostsOneSP_AndMovesOn_AtZeroSPOffersSP()
		{
			Game.Play();
			Hero.Myhero.m_SP = Role.SP = 2;
			// 19.2 simulated seconds run out one question's timer. The timeout shows timeup and
			// costs one SP (2 to 1).
			Game.Run(19.2f);
			Assert.Equal("timeup", UI_GamePanel.Instance.m_dialogSprite.spriteName);
			Assert.Equal(1, Hero.Myhero.m_SP);
			// 超时后到下一题之前按下答案: 不判题, 不再扣体力
			UICamera.selectedObject = UI_GamePanel.Instance.m_QuestionItemList.First(q => q.m_Correctindex > 0).gameObject;
			Game.Key(KeyCode.Return);
			Assert.Equal(0, UI_GamePanel.Instance.m_CurrentCorrectNum);
			Assert.Equal(1, Hero.Myhero.m_SP);
			Game.Until(() => Role.SP == 1);
			Game.Run(3);
			Assert.Equal(string.Format(StringsConfig.Instance.GetString("lbl_questionshu"), "2/10"), UI_GamePanel.Instance.m_QuestionDone.text);
			// With 0 SP, a second timeout opens the SP tip and stops the counting instead of
			// moving on.
			Hero.Myhero.m_SP = 0;
			Game.Run(19.2f);
			Assert.True(UI_GamePanel.Instance.m_isTimeUp);
			Assert.True(UI_Tilitips.Instance.m_UIroot.activeSelf);
			Assert.False(UI_GamePanel.Instance.m_CanCounting);
		}

		[Fact]
		public void Answer_WithNoSPLeft_OffersSPInsteadOfChecking()
		{
			Game.Play();
			// With no SP, an answer is not checked: the SP tip opens with m_EnterType 1 and the
			// score stays 0.
			Hero.Myhero.m_SP = 0;
			Game.Answer(true);
			Assert.True(UI_Tilitips.Instance.m_UIroot.activeSelf);
			Assert.Equal(1, UI_Tilitips.Instance.m_tilienter.m_EnterType);
			Assert.Equal(0, UI_GamePanel.Instance.m_CurrentCorrectNum);
		}

		[Fact]
		public void HintItem_AnswersRight_OneItemFewer_ServerTold_WithNoneOpensTheBuyPanel()
		{
			// Starts with one item. B marks the right answer and uses up the item, and the
			// server's item count and Daoju counter follow. With none left, B opens the buy panel
			// on item 100 and stops the timer.
			Game.Play(0, 1);
			int daoju = Game.Server.TongjiDaoju;
			Game.Key(KeyCode.B);
			QuestionItem right = UI_GamePanel.Instance.m_QuestionItemList.Single(q => q.m_Correctindex == 1);
			Assert.Equal("correct", right.m_background.spriteName);
			Assert.Equal(0, Hero.Myhero.m_itemNum);
			Game.Until(() => Role.Items == 0 && Game.Server.TongjiDaoju == daoju + 1);
			Game.Until(() => UI_GamePanel.Instance.m_canpress);
			Game.Run(1);
			Game.Key(KeyCode.B);
			Assert.True(UI_buytips_xiaomi.Instance.m_UIroot.activeSelf);
			Assert.Equal(100, UI_buytips_xiaomi.Instance.m_BuyItemList[0].m_itemID);
			Assert.False(UI_GamePanel.Instance.m_CanCounting);
		}

		[Fact]
		public void HelpTip_ShowsAtFiveSecondsLeft_WhenNeverUsed()
		{
			Game.Play();
			Hero.Myhero.m_UsedHelp = 0;
			Game.Run(13);
			Assert.False(UI_help.Instance.m_UIroot.activeSelf);
			Game.Run(1.5f);
			Assert.True(UI_help.Instance.m_UIroot.activeSelf);
			Assert.Equal(1, Hero.Myhero.m_UsedHelp);
			Assert.False(UI_GamePanel.Instance.m_CanCounting);
		}

		[Fact]
		public void Purchase_UnpaidBillGrantsNothing_ABillOnlyATestMarkedPaidGrants()
		{
			Game.Play(0, 1);
			// The argument is an item id and a bill id, joined by a comma. This bill was never
			// marked paid, so the item count stays 1.
			PhotonGame.Instance.Request_BuyItem("101,unpaid-bill");
			Game.Until(() => Hero.Myhero.m_Buyitembill == string.Empty && !UI_loadingicon.Instance.m_UIroot.activeSelf);
			Game.Run(2);
			Assert.Equal(1, Hero.Myhero.m_itemNum);
			// Once the bill is marked paid, the request adds item 101's quantity of 6, so 1
			// becomes 7.
			Game.Server.MarkPaid("paid-bill", 101);
			PhotonGame.Instance.Request_BuyItem("101,paid-bill");
			Game.Until(() => Hero.Myhero.m_itemNum == 7);
			Assert.Equal("7", UI_GamePanel.Instance.m_ItemCount.text);
			int sp = Role.SP;
			Game.Server.MarkPaid("sp-bill", 201);
			PhotonGame.Instance.Request_BuyItem("201,sp-bill");
			// Item 201 adds its configured quantity to the server's SP.
			Game.Until(() => Role.SP == sp + Item_Config.Instance.ItemConfigList[201].m_ItemNum);
		}

		[Fact]
		public void TenOfTen_ThreeStars_UnlocksTheNextStage_ThenTheWheelPaysItsDrawnPrize()
		{
			Game.Play();
			// Wheel row 1 is edited so the test controls the prize; the original string is kept
			// and put back in finally, since the config is shared.
			WheelConfigItem row = WheelConfig.Instance.WheelConfigList[1];
			string stage0 = row.m_items[1];
			// With only the fourth field at 100, the spin is expected to land on Bouns_4.
			row.m_items[1] = "0|0|0|100|0|0|0|0";
			try
			{
				// Clearing 10 of 10 gives three stars and unlocks stage 1, whose entry goes from
				// -1 to 0, before the wheel opens.
				Game.Clear();
				Assert.Equal(10, Hero.Myhero.m_CorrectNumberList[0][0]);
				Assert.Equal(0, Hero.Myhero.m_CorrectNumberList[0][1]);
				Game.Until(() => UI_HappyWheel.Instance.m_isShow, 10);
				Assert.True(UI_stageselect.Instance.m_StageItemList[0].m_GameStarList.All(s => s.enabled));
				Game.Run(1.5f);
				Assert.False(UI_stageselect.Instance.m_StageItemList[1].m_lockGameobject.activeSelf);
				int sp = Hero.Myhero.m_SP, items = Hero.Myhero.m_itemNum;
				Game.Press("Arrow");
				Game.Until(() => Game.Find("Get"), 20);
				Assert.Equal("Bouns_4", Game.Find("Get").GetComponent<UISprite>().spriteName);
				Game.Press("Get");
				// Get adds ItemConfig row 4's SP and item amounts to the hero and closes the
				// wheel.
				Assert.Equal(sp + ItemConfig.Instance.ItemConfigList[4].m_SP, Hero.Myhero.m_SP);
				Assert.Equal(items + ItemConfig.Instance.ItemConfigList[4].m_item, Hero.Myhero.m_itemNum);
				Assert.False(UI_HappyWheel.Instance.m_isShow);
				Game.Until(() => Role.SP == sp + ItemConfig.Instance.ItemConfigList[4].m_SP);
				// With the first field at 100, the next spin pays row 1's items.
				row.m_items[1] = "100|0|0|0|0|0|0|0";
				UI_HappyWheel.Instance.SetShow(true);
				Game.Press("Arrow");
				Game.Until(() => Game.Find("Get"), 20);
				Game.Press("Get");
				Game.Until(() => Role.Items == items + ItemConfig.Instance.ItemConfigList[1].m_item);
			}
			finally
			{
				row.m_items[1] = stage0;
			}
		}

		[Fact]
		public void LastStageCleared_ShowsTheUnlockTip_GoMovesToTheNextCategory()
		{
			Game.Main();
			Hero.Myhero.m_CurrentStage = 9;
			Hero.Myhero.m_CorrectNumberList[0][9] = 7;
			// A score of 10 on the last stage (index 9) sets m_isUnlockNew and m_ShowStar 9. A
			// later 8 keeps the stored 10.
			Hero.Myhero.CalculateBeforeSave(10);
			Assert.True(Hero.Myhero.m_isUnlockNew);
			Assert.Equal(9, Hero.Myhero.m_ShowStar);
			Hero.Myhero.CalculateBeforeSave(8);
			Assert.Equal(10, Hero.Myhero.m_CorrectNumberList[0][9]);
			Hero.Myhero.m_ShowStar = -1;
			Game.Press("Table_0");
			Game.Run(3);
			Assert.True(UI_unlocktips.Instance.m_UIroot.activeSelf);
			Assert.Equal("Go", UICamera.selectedObject.name);
			// Go moves to the next category, index 1, whose settled scroll position is -1422.
			Game.Key(KeyCode.Return);
			Assert.False(UI_unlocktips.Instance.m_UIroot.activeSelf);
			Assert.Equal(1, Hero.Myhero.m_TixingToStart);
			Assert.True(UI_TixingPanel.Instance.m_IsShow);
			Game.Run(3);
			Assert.Equal(-1422, UI_TixingPanel.Instance.m_ScrollView.transform.localPosition.x);
		}

		[Fact]
		public void Pause_BackStopsAndResumesTheTimer_AboutShowsTheVersion()
		{
			Game.Play();
			// Pause freezes the countdown text for two seconds; closing the About tip resumes it.
			Game.Key(KeyCode.Escape);
			Assert.True(UI_pause.Instance.m_IsShow);
			Assert.Equal("About", UICamera.selectedObject.name);
			string time = UI_GamePanel.Instance.m_CDtime.text;
			Game.Run(2);
			Assert.Equal(time, UI_GamePanel.Instance.m_CDtime.text);
			Game.Key(KeyCode.Return);
			Assert.Contains("p1.2.150123.1", UI_TipsOK.Instance.m_lable.text);
			Game.Press("TipsOK");
			Assert.False(UI_TipsOK.Instance.m_UIroot.activeSelf);
			Assert.False(UI_pause.Instance.m_IsShow);
			Game.Run(1);
			Assert.NotEqual(time, UI_GamePanel.Instance.m_CDtime.text);
		}

		[Fact]
		public void SevenHundredRight_WheelPrizeOpensFinish_ThenTheEnd()
		{
			Game.Stages();
			// Every one of the 7 × 10 stages at 10 right makes 700. The next wheel prize then
			// opens Finish, then End, and focus returns to m_lastBtn.
			for (int i = 0; i < 7; i++)
				for (int j = 0; j < 10; j++) Hero.Myhero.m_CorrectNumberList[i][j] = 10;
			Hero.Myhero.m_lastBtn = Game.Find("A");
			UI_HappyWheel.Instance.SetShow(true);
			Game.Press("Arrow");
			Game.Until(() => Game.Find("Get"), 20);
			Game.Press("Get");
			Assert.True(UI_Finish.Instance.m_isShow);
			Game.Press("FinishOK");
			Assert.False(UI_Finish.Instance.m_isShow);
			Assert.True(UI_End.Instance.m_isShow);
			Game.Press("EndOK");
			Assert.False(UI_End.Instance.m_isShow);
			Assert.Equal("A", UICamera.selectedObject.name);
		}

		[Fact]
		public void Saves_StageScoreCategoryUnlockAndOfflineTime_ReachTheServer()
		{
			Game.Main();
			Hero hero = Hero.Myhero;
			hero.m_TixingToStart = 6;
			hero.m_CurrentStage = 2;
			hero.m_CorrectNumberList[6][2] = 3;
			// Category 6 stage 2 goes from 3 to 7 and reaches the server as Best[52].
			hero.CalculateBeforeSave(7);
			Game.Until(() => Role.Best[52] == 7);
			hero.m_TiXingToUnlock = 5;
			hero.RefreshItem(300, 1, false);
			Role.OfflineTime = 0;
			hero.m_CorrectNumberList[5][4] = 6;
			// save sends the category 5 unlock, a new offline time and the score of category 5
			// stage 4, which the server stores as Best[64].
			hero.save();
			Game.Until(() => Role.Unlocks[5] == 1 && Role.OfflineTime != 0 && Role.Best[64] == 6);
		}
	}
}
