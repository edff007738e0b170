// The battle, played through the player's Gameplay scene with a person's clicks and taps.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Tests.Game;

namespace Tests
{
	/// <summary>
	/// Plays battles through Game's helpers. Each test starts from memory-only PlayerPrefs and a
	/// seeded Random, drives the scene with the same click, tap and wait commands a player uses,
	/// then reads the managers' fields and scene objects to check the outcome. Game.Battle resumes
	/// with every earlier mission won and assembles gunmen by thumb index from slot 2 on.
	/// FightUntil advances time in half-second steps and taps every reload icon and gold coin as it
	/// goes. Several tests build a second game partway through, and each Battle or Resume resets
	/// the host and the prefs first.
	/// </summary>
	public class BattleTests
	{
		[Fact]
		public void WavesComeOnTheMissionsLanesThenTheRushAndTheBoss()
		{
			// Mission 1 with thumb 0 in slot 2. Slot 1's gunman goes to lane 0 and slot 2's to
			// lane 1. After 4.5 s exactly one zombie is out and two rows are enabled.
			Game g = Game.Battle(1, 0).Do("click PanelDeploy OnClick 1", "click Spot0_7 OnClick", "click PanelDeploy OnClick 2", "click Spot1_7 OnClick", "wait 4.5");
			Assert.Single(Game.Zombies());
			Assert.Equal(2, Gameplay.panelSpot.rowEnabled);
			Indicator indicator = General.panelTop.indicator.GetComponent<Indicator>();
			// The indicator's end point must lie to the left of its starting point.
			Assert.True(indicator.pEnd.x < indicator.pInitial.x);

			// FightUntil stops at its 150 s default even if the stage never changes, so a missing
			// rush fails the next assert rather than hanging the run.
			g.FightUntil(() => Gameplay.stage == ManagerGameplay.Stage.InGameRush);
			Assert.True(Gameplay.audioAlarm.isPlaying);
			// The boss stage must come within 60 more seconds and leave a single ZombieStrongStick
			// on the lanes.
			g.FightUntil(() => Gameplay.stage == ManagerGameplay.Stage.InGameBoss, 60);
			Assert.IsType<ZombieStrongStick>(Assert.Single(Game.Zombies()));
			// No exception may have been recorded by the host at any point during the whole fight.
			Assert.Empty(Host.Exceptions);
		}

		[Fact]
		public void DeployLightsFreeSpotsAndSendsTheGunmanThere()
		{
			// Picking slot 1 lights the free spots: 16 spots across both spot lists must be in
			// HighlightedDeploy.
			Game g = Game.Battle(1).Do("click PanelDeploy OnClick 1");
			Assert.Equal(16, Gameplay.panelSpot.spotList1.Concat(Gameplay.panelSpot.spotList2).Count(t => t.GetComponent<Spot>().state == Spot.State.HighlightedDeploy));
			// Coins are read after the pick, so the drop measured below is the cost charged on the
			// spot click.
			int coins = General.numCoin;

			// The first number in a spot name is its row, as the axe test shows when it builds the
			// name from rowNum.
			g.Do("click Spot1_3 OnClick");
			Soldier rifleman = Assert.Single(Game.Soldiers());
			Assert.Equal(Soldier.State.Run, rifleman.state);
			Assert.Equal(coins - rifleman.cost, General.numCoin);
			Assert.True(General.panelDeploy.buttonList[0].GetComponent<ButtonDeploy>().isCoolingDown);
			Assert.False(General.panelDeploy.buttonList[0].GetComponent<ButtonDeploy>().isBouncing);
			Assert.True(Game.Find<Spot>("Spot1_3").isAssigned);
			// Once a spot is taken the highlights go away, so the free Spot1_4 is back to Hidden.
			Assert.Equal(Spot.State.Hidden, Game.Find<Spot>("Spot1_4").state);

			// After 5 s the rifleman has arrived at x ≈ -2.8, with a tolerance of 0.1.
			g.Do("wait 5");
			Assert.True(rifleman.hasArrived);
			Assert.Equal(-2.8f, rifleman.transform.position.x, 0.1f);
		}

		[Fact]
		public void GunmenShootZombiesThatBiteBack()
		{
			// Mission 4 with thumbs 3 and 1. The slot-2 sandbag goes to Spot0_7 and the slot-1
			// rifleman to Spot0_4 on the same lane.
			Game g = Game.Battle(4, 3).Do("click PanelDeploy OnClick 2", "click Spot0_7 OnClick", "click PanelDeploy OnClick 1", "click Spot0_4 OnClick");
			Soldier sandbag = Game.Soldiers().OfType<Sandbag>().Single();
			// The fight runs until the sandbag has lost HP and gold has dropped, or for at most 60
			// s.
			g.FightUntil(() => sandbag.paraHP < 150 && Gameplay.goldList.Count > 0, 60);
			Assert.True(sandbag.paraHP < 150);
			// The balance must end above 90 + 2 * 30 - 50 = 100.
			Assert.True(General.numCoin > 90 + 2 * 30 - 50);
			Assert.Empty(Host.Exceptions);

			// a grenade's mud fades away once it lands
			g = Game.Battle(5, 4).Do("click PanelDeploy OnClick 2", "click Spot0_7 OnClick");
			// Mission 5 with thumb 4 sent to Spot0_7. The fight runs until some object carries a
			// Mud component.
			g.FightUntil(() => Host.Objects.Any(o => o.GetComponent<Mud>() != null), 60);
			// Frames are stepped one at a time, up to 100, until a mud starts changing colour, so
			// the fade is caught near its start.
			for (int i = 0; i < 100 && !Host.Objects.Any(o => o.GetComponent<Mud>() != null && o.GetComponent<Mud>().isColorChanging); i++)
				Host.Frame();
			Mud mud = Host.Objects.Select(o => o.GetComponent<Mud>()).First(m => m != null && m.isColorChanging);
			g.Do("wait 0.1");
			// Alpha is sampled 0.1 s into the fade and again 0.2 s later. The first sample must
			// lie in 0.5..1 and the second below it, so the mud fades gradually instead of
			// vanishing at once.
			float alpha = mud.GetComponent<SpriteRenderer>().color.a;
			g.Do("wait 0.2");
			Assert.InRange(alpha, 0.5f, 1f);
			Assert.True(mud.GetComponent<SpriteRenderer>().color.a < alpha);

			// a piercing shot (Update's roll of paraPierce) hits each zombie in range once: the closest too, and the
			// one after a zombie it kills; two more zombies on each gunman's lane, set in range, and one beyond it;
			// blood only where a shot hits, on the bullet line
			g = Game.Battle(8, 1, 6).Do("click PanelDeploy OnClick 2", "click Spot0_7 OnClick", "click PanelDeploy OnClick 3", "click Spot1_7 OnClick", "wait 8");
			// Each gunman is checked in turn, on his own lane, with the zombies that lane holds.
			foreach (Soldier gunman in Game.Soldiers())
			{
				int row = gunman.spotDest.GetComponent<Spot>().rowNum;
				List<Transform> lane = Gameplay.zombieLists[row];
				// The gear button pauses the battle, as the pause test shows, so the zombies added
				// and moved below keep their places. The second gear click at the end of the loop
				// body resumes play.
				g.Do("click PanelTop OnClick_Gear");
				Gameplay.OnCreateZombie(row, 1);
				Gameplay.OnCreateZombie(row, 1);
				g.Do("wait 1");
				// Zombie i is set at gunman x + paraRange - 1 - 0.3 * i, which puts them 1, 1.3
				// and 1.6 short of the range edge.
				for (int i = 0; i < lane.Count; i++)
					lane[i].position = new Vector3(gunman.transform.position.x + gunman.paraRange - 1f - 0.3f * i, lane[i].position.y, lane[i].position.z);
				// This zombie is added after the placing, so it keeps its spawn x, and the range
				// filter below decides whether it counts.
				Gameplay.OnCreateZombie(row, 0);
				// Shots repeat until some zombie's HP reaches zero or below. Each round re-reads
				// which zombies are in range and what HP they have.
				for (bool killed = false; !killed; )
				{
					Zombie[] zombies = lane.Where(z => z.position.x - gunman.transform.position.x < gunman.paraRange).Select(z => z.GetComponent<Zombie>()).ToArray();
					float[] hp = zombies.Select(z => z.paraHP).ToArray();
					int blood = Host.Objects.Count(o => o.GetComponent<BloodShoot>() != null);
					Assert.NotEmpty(zombies);
					// OnShoot(true) fires a single shot. Every zombie in range must lose exactly
					// paraDmg from it.
					gunman.OnShoot(true);
					for (int i = 0; i < zombies.Length; i++)
						Assert.Equal(hp[i] - gunman.paraDmg, zombies[i].paraHP);
					// The slope is the tangent of the bullet line's z rotation. A blood mark at x
					// must sit at bulletLine.y + slope * (x - gunman x), within 0.02.
					float slope = Mathf.Tan(gunman.bulletLine.eulerAngles.z * Mathf.Deg2Rad);
					// Only the blood objects this shot created are taken, by skipping the count
					// made before it. Their number must equal the number of zombies in range.
					Transform[] shed = Host.Objects.Where(o => o.GetComponent<BloodShoot>() != null).Skip(blood).Select(o => o.transform).ToArray();
					Assert.Equal(zombies.Length, shed.Length);
					foreach (Transform b in shed)
						Assert.Equal(gunman.bulletLine.position.y + slope * (b.position.x - gunman.transform.position.x), b.position.y, 0.02f);
					killed = zombies.Any(z => z.paraHP <= 0);
				}
				g.Do("click PanelTop OnClick_Gear");
			}
		}

		[Fact]
		public void AnEmptyGunShowsTheReloadIconAndATapReloads()
		{
			// Battle(0) returns right after Resume(0), with no mission marked won and nothing
			// assembled. The deploy and spot clicks then act on the scene that resuming leads to.
			Game g = Game.Battle(0).Do("click PanelDeploy OnClick 1", "click Spot0_7 OnClick");
			Soldier rifleman = Game.Soldiers()[0];
			// Waits in half-second steps, up to 60 s, until the rifleman has emptied his gun.
			for (int i = 0; i < 120 && !rifleman.isWaitingToReload; i++)
				g.Do("wait 0.5");
			Assert.Equal(0, rifleman.numBulletLeft);
			Assert.True(rifleman.reloadIcon.GetComponent<ReloadIcon>().iconInner.GetComponent<SpriteRenderer>().enabled);

			// Reload taps the reload icon of every soldier who is waiting to reload.
			g.Reload();
			Assert.False(rifleman.isWaitingToReload);
			Assert.False(rifleman.reloadIcon.GetComponent<ReloadIcon>().iconInner.GetComponent<SpriteRenderer>().enabled);
			// Waiting the reload time plus 0.2 s must refill the gun.
			g.Do("wait " + (rifleman.tReload + 0.2f));
			Assert.True(rifleman.numBulletLeft > 0);
		}

		[Fact]
		public void DeadZombiesDropGoldThatATapCollects()
		{
			Game g = Game.Battle(1).Do("click PanelDeploy OnClick 1", "click Spot0_7 OnClick", "click PanelDeploy OnClick 1");
			// Waits in half-second steps, up to 100 s, and taps reload icons but never gold until
			// a coin is on the list.
			for (int i = 0; i < 200 && Gameplay.goldList.Count == 0; i++)
				g.Do("wait 0.5").Reload();
			GoldCoin gold = Gameplay.goldList[0].GetComponent<GoldCoin>();
			int coins = General.numCoin;

			g.Do("tap " + gold.transform.position.x + " " + gold.transform.position.y);
			Assert.True(gold.isPickedUp);
			Assert.Equal(coins + gold.amount, General.numCoin);
			// The coin label shows the new balance, and an active text reads "+N Gold".
			Assert.Equal(General.numCoin.ToString(), Game.Find<Text>("TextCoin").text);
			Assert.Contains("+" + gold.amount + " Gold", Game.Texts());

			// two coins at one place, tapped together, leave the list in the same frame
			g.Do("wait 1");
			// Two 5-coin drops at (3, 2) are tapped with one tap. Frames then step until the list
			// shrinks, and it must lose both coins in that same step.
			Gameplay.OnGenerateGold(new Vector3(3f, 2f, 0f), 5);
			Gameplay.OnGenerateGold(new Vector3(3f, 2f, 0f), 5);
			g.Do("tap 3 2");
			int count = Gameplay.goldList.Count;
			for (int i = 0; i < 100 && Gameplay.goldList.Count == count; i++)
				Host.Frame();
			Assert.Equal(count - 2, Gameplay.goldList.Count);
		}

		[Fact]
		public void RetreatSendsTheGunmanBackForAFullRefund()
		{
			// The rifleman is sent to Spot0_2 and given 4 s.
			Game g = Game.Battle(1).Do("click PanelDeploy OnClick 1", "click Spot0_2 OnClick", "wait 4");
			Soldier rifleman = Game.Soldiers()[0];
			int coins = General.numCoin;

			// Retreat mode highlights only occupied spots: Spot0_2 becomes HighlightedRetreat and
			// the empty Spot0_3 stays Hidden.
			g.Do("click PanelSpot OnClickRetreat");
			Assert.Equal(Spot.State.HighlightedRetreat, Game.Find<Spot>("Spot0_2").state);
			Assert.Equal(Spot.State.Hidden, Game.Find<Spot>("Spot0_3").state);
			g.Do("click Spot0_2 OnClick");
			Assert.Equal(Soldier.State.Retreat, rifleman.state);
			Assert.False(Game.Find<Spot>("Spot0_2").isAssigned);

			g.Do("wait 4");
			// Four seconds later the rifleman compares equal to null, and exactly 20 coins have
			// come back.
			Assert.True(rifleman == null);
			Assert.Equal(coins + 20, General.numCoin);
			Assert.Contains("Recycled\n+20 Gold", Game.Texts());
		}

		[Fact]
		public void TheSniperKillsTheMarkedZombies()
		{
			// Mission 6 with thumb 5 in slot 2. After 8.5 s exactly two zombies are out.
			Game g = Game.Battle(6, 5).Do("wait 8.5");
			Zombie[] zombies = Game.Zombies().ToArray();
			Assert.Equal(2, zombies.Length);
			int coins = General.numCoin;

			// Picking slot 2 arms the sniper. isSniperWaitingCommand stays true until a tap lands
			// on a zombie.
			g.Do("click PanelDeploy OnClick 2");
			Assert.True(Gameplay.isSniperWaitingCommand);
			g.Do("tap " + zombies[1].transform.position.x + " " + zombies[1].transform.position.y);
			Assert.False(Gameplay.isSniperWaitingCommand);
			Assert.Equal(coins - 50, General.numCoin);
			ButtonDeploy slot = General.panelDeploy.buttonList[1].GetComponent<ButtonDeploy>();
			Assert.True(slot.isCoolingDown);
			Assert.Equal(20f, slot.tCoolDown);

			// 2.5 s after the tap that marks the second zombie, both zombies are dead and gone
			// from the lanes.
			g.Do("wait 2.5");
			Assert.All(zombies, z => Assert.True(z.paraHP <= 0));
			Assert.Empty(Game.Zombies());

			// the Sniper picked and put back, other gunmen deployed down to 30 coins: a tap marks nothing, spends nothing
			g = Game.Battle(6, 5, 4).Do("wait 8.5", "click PanelDeploy OnClick 2", "click PanelDeploy OnClick 2", "click PanelDeploy OnClick 3", "click Spot0_0 OnClick",
				"click PanelDeploy OnClick 1", "click Spot1_0 OnClick", "wait 3.1", "click PanelDeploy OnClick 1", "click Spot0_1 OnClick", "wait 3.1", "click PanelDeploy OnClick 1", "click Spot1_1 OnClick");
			// Before this tap, slot 3 and three slot-1 deploys spaced 3.1 s apart have brought the
			// balance to exactly 30 coins.
			Zombie zombie = Game.Zombies()[0];
			g.Do("tap " + zombie.transform.position.x + " " + zombie.transform.position.y);
			// The balance stays at 30, and no TargetMarker object exists.
			Assert.Equal(30, General.numCoin);
			Assert.Contains("Not Enough Coin.", Game.Texts());
			Assert.DoesNotContain(Host.Objects, o => o.name.StartsWith("TargetMarker"));
		}

		[Fact]
		public void ChocolateMakesTheNearbyGunmenFightFaster()
		{
			// Mission 10 with thumb 7 in slot 2. The rifleman at Spot0_3 gets 4 s to reach x ≈
			// -2.8, so the tap at (-2.8, 0) below lands on him.
			Game g = Game.Battle(10, 7).Do("click PanelDeploy OnClick 1", "click Spot0_3 OnClick", "wait 4");
			Soldier rifleman = Game.Soldiers()[0];
			int coins = General.numCoin;

			g.Do("click PanelDeploy OnClick 2", "tap -2.8 0");
			Assert.True(rifleman.isUnderChocoEffect);
			// While the effect lasts his coefficient is 0.33 and 30 coins are spent. After 6.5 s
			// it is back to 1.
			Assert.Equal(0.33f, rifleman.coefChoco);
			Assert.Equal(coins - 30, General.numCoin);
			g.Do("wait 6.5");
			Assert.False(rifleman.isUnderChocoEffect);
			Assert.Equal(1f, rifleman.coefChoco);

			// the Chocolate picked and put back, other gunmen deployed down to 20 coins: a tap feeds nobody, spends nothing
			g = Game.Battle(10, 7, 6).Do("click PanelDeploy OnClick 2", "click PanelDeploy OnClick 2", "click PanelDeploy OnClick 3", "click Spot0_3 OnClick",
				"click PanelDeploy OnClick 1", "click Spot1_3 OnClick", "wait 3.1", "click PanelDeploy OnClick 1", "click Spot0_2 OnClick", "wait 3.1",
				"click PanelDeploy OnClick 1", "click Spot1_2 OnClick", "wait 3.1", "click PanelDeploy OnClick 1", "click Spot0_1 OnClick", "tap -2.8 0");
			// Thumbs 7 and 6 are in slots 2 and 3. After slot 2 is picked and put back, slot 3 and
			// four slot-1 deploys leave 20 coins when the tap at (-2.8, 0) comes.
			Assert.Equal(20, General.numCoin);
			Assert.Contains("Not Enough Coin.", Game.Texts());
			Assert.DoesNotContain(Game.Soldiers(), s => s.isUnderChocoEffect);
		}

		[Fact]
		public void ParachutistsLandOnPostsAndTheAxeZombieThrowsHisAxe()
		{
			// Mission 14: 4.5 s in there are three landing posts and a single parachutist still
			// falling. Eight seconds later he runs at his yLanding height.
			Game g = Game.Battle(14).Do("wait 4.5");
			Assert.Equal(3, Gameplay.landingPostList.Count);
			ZombieParachute parachutist = Assert.IsType<ZombieParachute>(Assert.Single(Game.Zombies()));
			Assert.Equal(Zombie.State.Parachuting, parachutist.state);
			g.Do("wait 8");
			Assert.Equal(Zombie.State.Run, parachutist.state);
			Assert.Equal(parachutist.yLanding, parachutist.transform.position.y, 0.1f);

			// Mission 22 with thumb 3 in slot 2. The axe zombie's lane comes from its rowNum, so
			// the gunman is placed at column 7 of that same lane.
			g = Game.Battle(22, 3).Do("wait 4.2");
			ZombieNormalAxe axe = Assert.IsType<ZombieNormalAxe>(Assert.Single(Game.Zombies()));
			g.Do("click PanelDeploy OnClick 2", "click Spot" + axe.rowNum + "_7 OnClick", "wait 8");
			Assert.False(axe.isWeaponAttached);
			// The gunman must be left with exactly 150 - 30 = 120 HP, and the zombie no longer has
			// its weapon attached.
			Assert.Equal(150f - 30f, Game.Soldiers()[0].paraHP);
		}

		[Fact]
		public void WinningShowsTheSummaryAwardsBadgesAndGoesToMissionSelect()
		{
			// win replays the same battle each time it is called. Mission 1 has both lanes doubled
			// by a second round of deploys 3.5 s in, and the fight lasts up to 150 s or until
			// Finishing.
			System.Func<Game> win = () => Game.Battle(1, 0).Do("click PanelDeploy OnClick 1", "click Spot0_7 OnClick", "click PanelDeploy OnClick 2", "click Spot1_7 OnClick",
				"wait 3.5", "click PanelDeploy OnClick 1", "click Spot0_6 OnClick", "click PanelDeploy OnClick 2", "click Spot1_6 OnClick").Fight(150);
			Game g = win();
			Assert.Equal(ManagerGameplay.Stage.Finishing, Gameplay.stage);
			Assert.Equal("Soldiers Lost: " + Gameplay.numSoldierKilled, Gameplay.panelSummary.text.GetComponent<Text>().text);
			// Badges come from the game's own calculator for mission 1 and the soldiers lost. They
			// must match both the badge total and the "mission1" pref.
			int badges = Gameplay.badgeCalculator.CalculateNumBadge(1, Gameplay.numSoldierKilled);
			Assert.Equal(badges, General.numBadge);
			Assert.Equal(badges, PlayerPrefs.GetInt("mission1", 0));

			g.Do("wait 4");
			// 4 s later the summary sits at y = 0, with as many badge images enabled as badges
			// earned.
			Assert.Equal(0f, Gameplay.panelSummary.transform.position.y, 0.1f);
			Assert.Equal(badges, Gameplay.panelSummary.badgeList.Count(b => b.GetComponent<Image>().enabled));
			g.Do("click PanelSummary OnClickNext", "wait 1.5");
			Assert.Equal(ManagerGeneral.State.Mission, General.state);
			Assert.Empty(Host.Exceptions);

			// Replay while the summary slides in: it slides away, and no badge comes up on it afterwards
			g = win();
			// Steps 0.05 s at a time, up to 100 times, until the panel starts moving. Replay is
			// then clicked 0.1 s into the slide.
			for (int i = 0; i < 100 && !Gameplay.panelSummary.isMoving; i++)
				g.Do("wait 0.05");
			g.Do("wait 0.1", "click PanelSummary OnClickReplay", "wait 2");
			Assert.Equal(Gameplay.panelSummary.pInitial.y, Gameplay.panelSummary.transform.position.y, 0.1f);
			Assert.DoesNotContain(Gameplay.panelSummary.badgeList, b => b.GetComponent<Image>().enabled);
		}

		[Fact]
		public void AZombieAtTheLeftEdgeLosesTheBattle()
		{
			// With no gunman deployed, the test waits up to 60 s in half-second steps for
			// Finishing. At that point a zombie must be past x = -6.2.
			Game g = Game.Battle(1);
			for (int i = 0; i < 120 && Gameplay.stage != ManagerGameplay.Stage.Finishing; i++)
				g.Do("wait 0.5");
			Assert.Contains(Game.Zombies(), z => z.transform.position.x < -6.2f);
			Assert.True(Gameplay.isPaused);
			Assert.True(Gameplay.isCameraShaking);

			// After 2 s the camera is back at x = 0 and the fail panel rests at its final y.
			g.Do("wait 2");
			Assert.Equal(0f, Camera.main.transform.position.x);
			Assert.Equal(Gameplay.panelFail.pFinal.y, Gameplay.panelFail.transform.position.y, 0.1f);
			g.Do("click PanelFail OnClickBack", "wait 1.5");
			Assert.Equal(ManagerGeneral.State.Mission, General.state);
		}

		[Fact]
		public void ThePauseMenuStopsTheBattleAndQuitsToTheMainMenu()
		{
			// Mission 1, 4.5 s in, the gear button opens the pause menu with its music and rate
			// buttons. The zombie's x must not change across 2 s of waiting.
			Game g = Game.Battle(1).Do("wait 4.5", "click PanelTop OnClick_Gear", "wait 1");
			Assert.True(Gameplay.isPaused);
			Assert.True(Game.Find<ButtonMusic>("ButtonMusic").isShowing);
			Assert.True(Game.Find<ButtonRate>("ButtonRate").isShowing);
			float x = Game.Zombies()[0].transform.position.x;
			g.Do("wait 2");
			Assert.Equal(x, Game.Zombies()[0].transform.position.x);

			// the paused time does not count towards the next zombie
			g.Do("click PanelTop OnClick_Gear", "wait 2.5");
			// After resuming, 2.5 s bring no second zombie but 1 s more does. This shows that the
			// 2 s spent paused were not counted.
			Assert.Single(Game.Zombies());
			g.Do("wait 1");
			Assert.Equal(2, Game.Zombies().Count);

			// Quit from the pause menu loads the MainMenu scene.
			g.Do("click ButtonQuit OnClick_Quit");
			Assert.Equal("MainMenu", Host.SceneName);
		}
	}
}
