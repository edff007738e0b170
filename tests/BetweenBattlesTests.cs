// Between battles, played in the player's scenes; then the rules they rest on.
using UnityEngine;
using Xunit;
using AssemblyCSharp;
using Step = PanelTutorial.Step;

namespace Tests
{
	/// <summary>
	/// Tests the screens between battles and the PlayerPrefs records behind them: mission select,
	/// levelup, squad assembly, skill and slot purchases, the shop and the tutorials. Each test
	/// resumes a saved game through Game.Resume and clicks through it. The helpers look the
	/// managers up by name on every read, so they still reach the live objects after Restart loads
	/// the scenes anew. The closing tests check refusals: too few badges leave badges, levels and
	/// prefs untouched and show the not-enough panel, and an unpaid store purchase gives nothing.
	/// </summary>
	public class BetweenBattlesTests
	{
		// levelup of mission 3 (Rifleman, and SMGunner new), his introduction slid away
		static Game Levelup(int badges, string tutorialLeft = "")
		{
			// Resume(2) stores 3 badges each for missions 0 and 1. Button 2 then opens the levelup
			// 4 s later.
			return Game.Resume(2, badges, tutorialLeft).Do("click PanelMission1 OnClickButtonMission 2", "wait 4", "click PanelNewSoldier OnSlideAway");
		}

		// pause menu, Quit to the main menu, Resume: the Gameplay scene loaded anew from PlayerPrefs
		static Game Restart(Game g)
		{
			// Quit leaves the battle. OnClickResume then goes back through the main menu, and the
			// managers are rebuilt from what was saved.
			return g.Do("click PanelTop OnClick_Gear", "click PanelTop OnClick_Quit", "wait 1", "click ManagerMain OnClickResume", "wait 3");
		}

		static ManagerGeneral General { get { return Game.General; } }
		static PanelDeploy Deploy { get { return General.panelDeploy; } }
		/// <summary>
		/// Slots are numbered from 1, as in the commands, so Slot(n) reads buttonList[n - 1].
		/// </summary>
		static ButtonDeploy Slot(int n) { return Deploy.buttonList[n - 1].GetComponent<ButtonDeploy>(); }
		/// <summary>
		/// Button i on the first mission panel, counted from 0.
		/// </summary>
		static ButtonMission Mission(int i) { return General.mMission.panelList[0].GetComponent<PanelMission>().buttonList[i].GetComponent<ButtonMission>(); }
		static Rifleman Rifleman { get { return General.tempRifleman.GetComponent<Rifleman>(); } }
		static Skill RiflemanDmg { get { return Rifleman.skillDmg.GetComponent<Skill>(); } }

		[Fact]
		public void MissionSelect_ButtonsFromRecords_NextOpens_PagesMove_OpenMissionGoesToLevelup()
		{
			// With two missions won, button 3 is locked, so clicking it leaves the state at
			// Mission.
			Game g = Game.Resume(2, 0).Do("click PanelMission1 OnClickButtonMission 3", "wait 3");
			Assert.Equal(ManagerGeneral.State.Mission, General.state);
			// Won missions show the 3 badges that Resume stored. The next mission is Open and the
			// one after it Locked.
			Assert.Equal(new[] { 3, 3, 0, 0 }, new[] { Mission(0).numBadge, Mission(1).numBadge, Mission(2).numBadge, Mission(3).numBadge });
			Assert.Equal(new[] { ButtonMission.Status.Open, ButtonMission.Status.Locked }, new[] { Mission(2).status, Mission(3).status });
			g.Do("click ManagerMission OnMoveLeft", "wait 1");
			Assert.Equal(2, General.mMission.iPanel);
			g.Do("click ManagerMission OnMoveRight", "wait 1", "click PanelMission1 OnClickButtonMission 2", "wait 3");
			Assert.Equal(ManagerGeneral.State.Levelup, General.state);
			Assert.Equal(2, General.iMission);
			Assert.Empty(Host.Exceptions);

			// mission 4 opening asks for a rating
			Game.Resume(3);
			// With three missions won, the mission screen shows the rate panel.
			Assert.True(General.mMission.panelRate.isShowing);
		}

		[Fact]
		public void LevelupAndSquad_AssembleIntoHighlightedSlot_Remove_StartNextHasThatSquad()
		{
			// Thumb 0 goes into slot 1, then clicking slot 2 highlights it. By this point
			// introduceSMGunner is saved as 1.
			Game g = Levelup(0).Do("click ButtonAssemble OnClick", "click PanelDeploy OnClick 1", "click PanelSoldierThumb OnClick 0", "click PanelDeploy OnClick 2");
			Assert.Equal(1, PlayerPrefs.GetInt("introduceSMGunner", 0));
			Assert.Equal(ButtonDeploy.State.Highlighed, Slot(2).state);
			// Thumb 1 fills the highlighted slot 2, then slot 1 is picked and removed. The battle
			// therefore starts with slot 1 empty and the SMGunner in slot 2.
			g.Do("click PanelSoldierThumb OnClick 1", "click PanelDeploy OnClick 1", "click ButtonDeployRemove OnClick", "click ManagerLevelup OnClickStartNext", "wait 3");
			Assert.Equal(ManagerGeneral.State.Gameplay, General.state);
			Assert.Equal(ButtonDeploy.State.Empty, Slot(1).state);
			Assert.Equal(ButtonDeploy.State.Deployed, Slot(2).state);
			Assert.Equal("SMGunner", Slot(2).soldierDeployed.name);
			Assert.Empty(Host.Exceptions);
		}

		[Fact]
		public void SkillUpgrade_SpendsBadges_LevelsUp_RecalculatesAndSaves()
		{
			// With 20 badges, level 1 of thumb 0's first skill costs 3, leaving 17. The next level
			// is then priced at 6.
			Levelup(20).Do("click PanelSoldierThumb OnClick 0", "click PanelSkillThumb OnButtonClickSkill_1", "click PanelSkillThumb OnButtonClickBuy");
			Assert.Equal(17, General.numBadge);
			Assert.Equal(17, PlayerPrefs.GetInt("badge", 0));
			Assert.Equal(1, RiflemanDmg.lvl);
			Assert.Equal(1, PlayerPrefs.GetInt("RiflemanSkillDmg", 0));
			// Level 1 of this skill adds exactly 1 to paraDmgInitial.
			Assert.Equal(Rifleman.paraDmgInitial + 1f, Rifleman.paraDmg);
			Assert.Equal("Cost: 6", General.mLevelup.panelSkillThumb.cost.GetComponent<UnityEngine.UI.Text>().text);
			Assert.True(General.mLevelup.panelSkillThumb.buttonSkillList[0].starList[0].gameObject.activeSelf);
			Assert.Empty(Host.Exceptions);
		}

		[Fact]
		public void UnlockSlot_CostsBadges_AndIsSaved()
		{
			// The first click on locked slot 4 opens the unlock panel and Cancel closes it. A
			// second click must bring the panel back, active and showing.
			Game g = Levelup(20).Do("click PanelDeploy OnClick 4", "wait 1", "click PanelUnlock OnClickCancel", "wait 0.2", "click PanelDeploy OnClick 4", "wait 1");
			Assert.True(Deploy.panelUnlock.isShowing);
			Assert.True(Deploy.panelUnlock.gameObject.activeSelf);
			// Unlocking costs 5 badges (20 → 15) and saves ButtonDeployUnlock4 as the string
			// "TRUE".
			g.Do("click PanelUnlock OnClickUnlock", "wait 1");
			Assert.Equal(15, General.numBadge);
			Assert.Equal(15, PlayerPrefs.GetInt("badge", 0));
			Assert.Equal(ButtonDeploy.State.Empty, Slot(4).state);
			Assert.Equal("TRUE", PlayerPrefs.GetString("ButtonDeployUnlock4", "FALSE"));
			Assert.Empty(Host.Exceptions);
		}

		[Fact]
		public void Shop_TopPurchaseSlidesIn_ShowsPrices_UnpaidBuyGivesNoBadges()
		{
			// The price reported for 60Badge before the shop opens shows in the fourth price text.
			// The first and third texts fall back to their defaults when no price was reported.
			PanelShop.ObtainPriceInfo("60Badge", "5.99 EUR");
			Game g = Levelup(5).Do("click PanelTop OnClick_TopPurchase", "wait 1", "click PanelShop OnClickCancel", "wait 0.2", "click PanelTop OnClick_TopPurchase", "wait 1");
			PanelShop shop = Deploy.panelShop;
			Assert.True(shop.isShowing);
			Assert.True(shop.gameObject.activeSelf);
			Assert.Equal(PanelShop.priceItem1 ?? "0.99 USD", shop.textPrice1.GetComponent<UnityEngine.UI.Text>().text);
			Assert.Equal(PanelShop.priceItem3 ?? "3.49 USD", shop.textPrice3.GetComponent<UnityEngine.UI.Text>().text);
			Assert.Equal("5.99 EUR", shop.textPrice4.GetComponent<UnityEngine.UI.Text>().text);
			// Market.SetPaying(true) is never called here, so the 15-badge purchase leaves the
			// count at 5.
			g.Do("click PanelShop OnClick_15Badge", "wait 1");
			Assert.Equal(5, General.numBadge);
			Assert.Empty(Host.Exceptions);
		}

		[Fact]
		public void Tutorials_Levelup_TapsAdvanceToCompleteAndIsSaved()
		{
			// Only CompleteLevelup is left unset, so opening mission 1's levelup with 3 badges
			// runs that tutorial.
			Game g = Game.Resume(1, 3, "CompleteLevelup").Do("click PanelMission1 OnClickButtonMission 1");
			PanelTutorial tutorial = General.panelTutorial;
			// Each command is paired with the step expected right after it. Buying keeps the step
			// at UpgradeSkill until 1.5 s have passed.
			foreach (var (command, step) in new[] { ("wait 6", Step.IntroLevelup), ("click PanelTutorial OnClick", Step.LetsUpgrade),
				("click PanelTutorial OnClick", Step.SelectSoldierUpgrade), ("click PanelSoldierThumb OnClick 0", Step.SelectSkill),
				("click PanelSkillThumb OnButtonClickSkill_1", Step.UpgradeSkill), ("click PanelSkillThumb OnButtonClickBuy", Step.UpgradeSkill),
				("wait 1.5", Step.UpgradeDone), ("click PanelTutorial OnClick", Step.Assemble), ("click ButtonAssemble OnClick", Step.StartBattle),
				("click ManagerLevelup OnClickStartNext", Step.CompleteTutLevelup) })
			{
				g.Do(command);
				Assert.Equal(step, tutorial.step);
			}
			Assert.False(tutorial.isInTutorial);
			Assert.Equal("TRUE", PlayerPrefs.GetString("CompleteLevelup", "FALSE"));
			Assert.Empty(Host.Exceptions);
		}

		[Fact]
		public void Tutorials_Retreat_OnMission3Battle_TapsAdvanceAndIsSaved()
		{
			// Only CompleteRetreat is left unset. The mission-3 battle reaches IntroRetreat 11 s
			// in.
			Game g = Levelup(0, "CompleteRetreat").Do("click ManagerLevelup OnClickStartNext", "wait 3");
			PanelTutorial tutorial = General.panelTutorial;
			foreach (var (command, step) in new[] { ("wait 11", Step.IntroRetreat), ("click PanelTutorial OnClick", Step.InstructionRetreat),
				("click PanelTutorial OnClick", Step.BenefitRetreat), ("click PanelTutorial OnClick", Step.CompleteRetreat) })
			{
				g.Do(command);
				Assert.Equal(step, tutorial.step);
			}
			// One second after CompleteRetreat, the tutorial is closed and the battle is no longer
			// paused.
			g.Do("wait 1");
			Assert.False(tutorial.isInTutorial);
			Assert.False(Game.Gameplay.isPaused);
			Assert.Equal("TRUE", PlayerPrefs.GetString("CompleteRetreat", "FALSE"));
			Assert.Empty(Host.Exceptions);
		}

		[Fact]
		public void SavedProgress_BadgesMissionsSkillAndSlot_ReloadedAfterSceneReload()
		{
			// 20 badges less 3 for the skill and 5 for slot 4 leave 12. That count, the skill
			// level, the damage and the unlocked slot must all survive Restart.
			Game g = Levelup(20).Do("click PanelSoldierThumb OnClick 0", "click PanelSkillThumb OnButtonClickSkill_1", "click PanelSkillThumb OnButtonClickBuy",
				"click PanelDeploy OnClick 4", "wait 1", "click PanelUnlock OnClickUnlock", "wait 1");
			Restart(g);
			Assert.Equal(ManagerGeneral.State.Mission, General.state);
			Assert.Equal(12, General.numBadge);
			Assert.Equal(3, Mission(1).numBadge);
			Assert.Equal(1, RiflemanDmg.lvl);
			Assert.Equal(Rifleman.paraDmgInitial + 1f, Rifleman.paraDmg);
			Assert.Equal(ButtonDeploy.State.Empty, Slot(4).state);
			Assert.Empty(Host.Exceptions);
		}

		// rules

		[Fact]
		public void SkillBuy_NotEnoughBadges_NoSpendNoLevel_PanelNotEnough_BuyMoreOpensShop()
		{
			// With 2 badges the 3-badge skill is refused. Nothing is spent, the level stays 0, and
			// no RiflemanSkillDmg key is written, so it reads back as the -1 default.
			Game g = Levelup(2).Do("click PanelSoldierThumb OnClick 0", "click PanelSkillThumb OnButtonClickSkill_1", "click PanelSkillThumb OnButtonClickBuy", "wait 1");
			Assert.Equal(2, General.numBadge);
			Assert.Equal(0, RiflemanDmg.lvl);
			Assert.Equal(-1, PlayerPrefs.GetInt("RiflemanSkillDmg", -1));
			Assert.True(Deploy.panelNotEnough.gameObject.activeSelf && Deploy.panelNotEnough.isShowing);
			// BuyMore deactivates the not-enough panel and shows the shop.
			g.Do("click PanelNotEnough OnClickBuyMore", "wait 1.5");
			Assert.False(Deploy.panelNotEnough.gameObject.activeSelf);
			Assert.True(Deploy.panelShop.isShowing);
			Assert.Empty(Host.Exceptions);
		}

		[Fact]
		public void Store_UnpaidGivesNothing_PaidGivesEachPackOnce_AfterGameplayLoadedTwice()
		{
			// Restart comes first and the mission-3 levelup is opened again, so the shop runs on a
			// Gameplay scene loaded a second time.
			Game g = Restart(Levelup(0)).Do("click PanelMission1 OnClickButtonMission 2", "wait 4", "click PanelTop OnClick_TopPurchase", "wait 1");
			try
			{
				int badges = 0;
				// Each pack is clicked unpaid and then paid. The unpaid click leaves the count
				// unchanged and the paid one adds 10, 25 or 50 just once, saved to "badge", so the
				// totals run 10, 35, 85.
				foreach (var (button, amount) in new[] { ("OnClick_6Badge", 10), ("OnClick_15Badge", 25), ("OnClick_30Badge", 50) })
				{
					Soomla.Store.Market.SetPaying(false);
					g.Do("click PanelShop " + button);
					Assert.Equal(badges, General.numBadge);
					Soomla.Store.Market.SetPaying(true);
					g.Do("click PanelShop " + button);
					Assert.Equal(badges += amount, General.numBadge);
					Assert.Equal(badges, PlayerPrefs.GetInt("badge", 0));
				}
			}
			finally
			{
				// Paying is switched off in finally, so it is off again even when an assert above
				// fails.
				Soomla.Store.Market.SetPaying(false);
			}
			Assert.Empty(Host.Exceptions);
		}

		[Fact]
		public void UnlockSlot_NotEnoughBadges_StaysLocked_PanelNotEnough()
		{
			// 4 badges are below the 5 that unlocking slot 4 costs. The not-enough panel shows
			// instead of the unlock panel, and nothing is spent or saved.
			Levelup(4).Do("click PanelDeploy OnClick 4", "wait 1");
			Assert.True(Deploy.panelNotEnough.isShowing);
			Assert.False(Deploy.panelUnlock.gameObject.activeSelf);
			Assert.Equal(ButtonDeploy.State.Locked, Slot(4).state);
			Assert.Equal(4, General.numBadge);
			Assert.Equal("FALSE", PlayerPrefs.GetString("ButtonDeployUnlock4", "FALSE"));
			Assert.Empty(Host.Exceptions);
		}
	}
}
