// The rules the battle rests on: badges, stages, spots, slots, deaths, cloned gunmen, the intro.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Tests.Game;

namespace Tests
{
	/// <summary>
	/// Each test opens a battle with Game.Battle or Game.NewGame and pushes it forward with Do
	/// steps. It also makes direct calls such as OnShot, OnAttacked, SpendCoin and
	/// OnLevelFinishReady, then reads the results through the statically imported Gameplay and
	/// General. Together the tests pin down badge thresholds, the order of stages, deploying and
	/// retreating on spots, gold and cooldown on slots, deaths, skill ownership, the intro tutorial
	/// and how badges are saved.
	/// </summary>
	public class RuleTests
	{
		[Fact]
		public void BadgesFollowTheCasualtyThresholdsOfEachMission()
		{
			Game.Battle(1);
			BadgeCalculator calculator = Gameplay.badgeCalculator;
			// The thresholds differ by mission: in mission 0, 9 losses still give 3 badges and 10
			// give 2; in mission 1, 0 gives 3, 2 gives 2 and 3 gives 1.
			Assert.Equal(3, calculator.CalculateNumBadge(0, 9));
			Assert.Equal(2, calculator.CalculateNumBadge(0, 10));
			Assert.Equal(3, calculator.CalculateNumBadge(1, 0));
			Assert.Equal(2, calculator.CalculateNumBadge(1, 2));
			Assert.Equal(1, calculator.CalculateNumBadge(1, 3));
			Assert.Equal(3, calculator.CalculateNumBadge(47, 1));
			Assert.Equal(1, calculator.CalculateNumBadge(47, 7));
		}

		[Fact]
		public void StagesRunFromTheWaveThroughTheRushToTheBossesAndVictory()
		{
			// Each pair is a mission index and the number of ZombieStrongStick bosses that mission
			// is expected to send, so mission 16 expects 3.
			foreach (int[] missionBosses in new[] { new[] { 7, 1 }, new[] { 8, 2 }, new[] { 16, 3 }, new[] { 24, 4 } })
			{
				Game g = Game.Battle(missionBosses[0]);
				List<ManagerGameplay.Stage> stages = new List<ManagerGameplay.Stage> { Gameplay.stage };
				HashSet<Zombie> bosses = new HashSet<Zombie>();
				// At most 400 steps of 0.2 seconds, which is 80 seconds of play, end early once
				// the stage reaches Finishing.
				for (int i = 0; i < 400 && Gameplay.stage != ManagerGameplay.Stage.Finishing; i++)
				{
					g.Do("wait 0.2");
					// A stage is recorded only when it changes, so the list holds the distinct
					// stages in the order they came.
					if (Gameplay.stage != stages.Last())
						stages.Add(Gameplay.stage);
					// Bosses are gathered across steps into a set, so each one is counted once
					// however many steps it lives.
					bosses.UnionWith(Game.Zombies().OfType<ZombieStrongStick>());
					// a sharpshooter: every zombie falls, the bosses once they have all come
					foreach (Zombie z in Game.Zombies())
						if (!(z is ZombieStrongStick) || bosses.Count == missionBosses[1])
							z.OnShot(1000f, false, false, false);
					// Tutorial panels are clicked away so they do not hold up the battle.
					if (General.panelTutorial.isInTutorial)
						g.Do("click PanelTutorial OnClick");
				}
				Assert.Equal(new[] { ManagerGameplay.Stage.InGameNormal, ManagerGameplay.Stage.WaitBeforeRush, ManagerGameplay.Stage.SoundAlarm, ManagerGameplay.Stage.InGameRush,
					ManagerGameplay.Stage.WaitBeforeBoss, ManagerGameplay.Stage.InGameBoss, ManagerGameplay.Stage.Finishing }, stages);
				Assert.Equal(missionBosses[1], bosses.Count);
				Assert.All(bosses, b => Assert.True(b.isHeavy));
				// With no gunman lost, the mission ends with 3 badges.
				Assert.Equal(3, General.numBadge);
			}
		}

		[Fact]
		public void SpotsDeployOnlyWhenLitAndASandbagRetreatsAtOnce()
		{
			// Clicking a spot with no slot selected deploys nothing and leaves the spot free.
			Game g = Game.Battle(4, 3).Do("click Spot0_5 OnClick");
			Assert.Empty(Game.Soldiers());
			Assert.False(Game.Find<Spot>("Spot0_5").isAssigned);

			int coins = General.numCoin;
			// Slot 2 places a sandbag at the spot's x position for 30 gold.
			g.Do("click PanelDeploy OnClick 2", "click Spot0_5 OnClick");
			Sandbag sandbag = Assert.IsType<Sandbag>(Assert.Single(Game.Soldiers()));
			Assert.Equal(Game.Find<Spot>("Spot0_5").transform.position.x, sandbag.transform.position.x);
			Assert.Equal(coins - 30, General.numCoin);

			// Retreating refunds all 30 gold at once and frees the spot, so slot 1 can place a
			// rifleman there straight away.
			g.Do("click PanelSpot OnClickRetreat", "click Spot0_5 OnClick");
			Assert.Equal(coins, General.numCoin);
			Assert.Empty(Game.Soldiers());
			g.Do("click PanelDeploy OnClick 1", "click Spot0_5 OnClick");
			Assert.IsType<Rifleman>(Assert.Single(Game.Soldiers()));
		}

		[Fact]
		public void ASlotIsRefusedWithoutGoldAndWhileCoolingDown()
		{
			Game g = Game.Battle(1);
			ButtonDeploy slot = General.panelDeploy.buttonList[0].GetComponent<ButtonDeploy>();
			// This leaves 19 gold, too little for slot 1, so the slot is not highlighted and the
			// "Not Enough Gold!" text appears.
			General.SpendCoin(General.numCoin - 19);
			g.Do("click PanelDeploy OnClick 1");
			Assert.False(slot.isHighlightedInGame);
			Assert.False(Gameplay.panelSpot.isEnabledDeploy);
			Assert.Contains("Not Enough Gold!", Game.Texts());

			General.AwardCoin(40);
			// With 59 gold the rifleman deploys, but picking the slot again at once is refused; it
			// is accepted after 3 seconds.
			g.Do("click PanelDeploy OnClick 1", "click Spot0_7 OnClick", "click PanelDeploy OnClick 1");
			Assert.False(slot.isHighlightedInGame);
			g.Do("wait 3", "click PanelDeploy OnClick 1");
			Assert.True(slot.isHighlightedInGame);
			Assert.True(Gameplay.panelSpot.isEnabledDeploy);
		}

		[Fact]
		public void GunmenAndZombiesDieAndTheLossesAreCounted()
		{
			Game g = Game.Battle(1).Do("click PanelDeploy OnClick 1", "click Spot0_7 OnClick", "wait 4.5");
			Soldier rifleman = Game.Soldiers()[0];
			// 1000 damage kills him at once: the loss is counted, he leaves the soldier list and
			// the spot is freed.
			rifleman.OnAttacked(1000f);
			Assert.Equal(Soldier.State.Die, rifleman.state);
			Assert.Equal(1, Gameplay.numSoldierKilled);
			Assert.Empty(Game.Soldiers());
			Assert.False(Game.Find<Spot>("Spot0_7").isAssigned);

			Zombie zombie = Game.Zombies()[0];
			// A killed zombie leaves the list, drops one gold and has its body parts detached.
			zombie.OnShot(1000f, false, true, false);
			Assert.Empty(Game.Zombies());
			Assert.Single(Gameplay.goldList);
			Assert.All(zombie.bodyParts, part => Assert.Null(part.parent));
			g.Do("wait 1");
			// Unity's == compares destroyed objects equal to null, so this shows the zombie is
			// destroyed within 1 second and the rifleman within 2.1.
			Assert.True(zombie == null);
			g.Do("wait 1.1");
			Assert.True(rifleman == null);
		}

		[Fact]
		public void ADeployedGunmanOwnsHisOwnSkills()
		{
			Game.Battle(1).Do("click PanelDeploy OnClick 1", "click Spot0_7 OnClick");
			Soldier template = General.tempRifleman.GetComponent<Soldier>();
			Rifleman deployed = Assert.IsType<Rifleman>(Game.Soldiers()[0]);
			// The deployed rifleman holds as many skills as the template, each parented to him and
			// pointing back to him. His skillDmg is his first skill and is not one of the
			// template's, so changing it cannot touch the template.
			Assert.Equal(template.skillList.Count, deployed.skillList.Count);
			Assert.All(deployed.skillList, skill =>
			{
				Assert.Equal(deployed.transform, skill.parent);
				Assert.Same(deployed, skill.GetComponent<Skill>().soldier);
			});
			Assert.Same(deployed.skillDmg, deployed.skillList[0]);
			Assert.DoesNotContain(deployed.skillDmg, template.skillList);
		}

		[Fact]
		public void TheIntroTutorialWalksThroughDeployReloadGoldAndTheSecondGunman()
		{
			Game g = Game.NewGame().Do("click PanelDeploy OnClick 1");
			Assert.Equal(PanelTutorial.Step.DeployToSpot, General.panelTutorial.step);
			g.Do("click Spot0_7 OnClick");
			Assert.Equal(PanelTutorial.Step.PromptToReload, General.panelTutorial.step);
			// The intro must reach LetsStartSecond within a limit of 60 and save CompleteIntro as
			// "TRUE".
			g.FightUntil(() => General.panelTutorial.step == PanelTutorial.Step.LetsStartSecond, 60);
			Assert.Equal("TRUE", PlayerPrefs.GetString("CompleteIntro", "FALSE"));

			// read at a person's pace, the second deploy is taught before the rush, and the two win mission 0
			g.Do("wait 3", "click PanelTutorial OnClick", "wait 3");
			Assert.Equal(PanelTutorial.Step.SelectSoldierThumbSecond, General.panelTutorial.step);
			// Placing the second gunman on Spot0_6 ends the tutorial while the battle is still in
			// its normal stage.
			g.Do("click PanelDeploy OnClick 1", "wait 3", "click Spot0_6 OnClick");
			Assert.Equal(PanelTutorial.Step.CompleteTutGameplay, General.panelTutorial.step);
			Assert.False(General.panelTutorial.isInTutorial);
			Assert.Equal(2, Game.Soldiers().Count);
			Assert.Equal(ManagerGameplay.Stage.InGameNormal, Gameplay.stage);
			g.Fight(150);
			// Winning mission 0 saves a badge count above 0 for it.
			Assert.True(PlayerPrefs.GetInt("mission0", 0) > 0);
		}

		[Fact]
		public void BadgesAreAwardedOncePerBestResult()
		{
			Game g = Game.Battle(1);
			// 2 badges are already saved, so a clean win worth 3 awards only the difference of 1
			// and saves 3.
			PlayerPrefs.SetInt("mission1", 2);
			Gameplay.OnLevelFinishReady(true);
			Assert.Equal(1, General.numBadge);
			Assert.Equal(3, PlayerPrefs.GetInt("mission1", 0));

			g.Do("wait 4", "click PanelSummary OnClickReplay");
			Assert.Equal(ManagerGameplay.Stage.InGameNormal, Gameplay.stage);
			// The replay's win matches the saved best of 3, so no badge is added.
			Gameplay.OnLevelFinishReady(true);
			Assert.Equal(1, General.numBadge);
		}
	}
}
