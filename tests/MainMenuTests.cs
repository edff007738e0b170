// The main menu, music, rate and escape, played through the player's scenes.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Each test builds a Game, which opens on the MainMenu scene, and drives it with string steps
	/// passed to Do ("click object method", "wait seconds", "key escape"). It then checks the scene
	/// name, sprite names, PlayerPrefs and static state read through Game and Host. Values saved in
	/// PlayerPrefs before a Load or a click are what the menu or the next scene is expected to
	/// read, so the order of setting and loading matters in every test.
	/// </summary>
	public class MainMenuTests
	{
		[Fact]
		public void StartOpensOnTheMainMenuWithTheSavedVolume()
		{
			Game g = new Game();
			Assert.Equal("MainMenu", Host.SceneName);
			Assert.Equal("Music2", Game.Find<Image>("ButtonMusic").sprite.name);

			// The volume is saved first and the menu reloaded so that it is read at start; with
			// 0.3 saved, the button sprite changes from the Music2 of the fresh start to Music1.
			PlayerPrefs.SetFloat("music volume", 0.3f);
			g.Load("MainMenu");
			Assert.Equal("Music1", Game.Find<Image>("ButtonMusic").sprite.name);
			Assert.Equal(0.3f, AudioListener.volume);
		}

		[Fact]
		public void NewGameClearsProgressAndOpensMissionZeroWithTheIntro()
		{
			Game g = new Game();
			// Progress is seeded before the click so the new game can be seen to clear it, with
			// mission index and badges back to 0.
			PlayerPrefs.SetInt("mission0", 3);
			PlayerPrefs.SetInt("badge", 7);
			// After 1.8 seconds the menu is still open with its DoorLeft object; after another 0.5
			// seconds, 2.3 in all, Gameplay has loaded.
			g.Do("click ManagerMain OnClickNew", "wait 1.8");
			Assert.Equal("MainMenu", Host.SceneName);
			Assert.NotNull(GameObject.Find("DoorLeft"));

			g.Do("wait 0.5");
			Assert.Equal("Gameplay", Host.SceneName);
			Assert.Equal(ManagerGeneral.State.Gameplay, Game.General.state);
			Assert.Equal(0, Game.General.iMission);
			Assert.Equal(0, Game.General.numBadge);
			ButtonDeploy slot1 = Game.General.panelDeploy.buttonList[0].GetComponent<ButtonDeploy>();
			Assert.Equal(ButtonDeploy.State.Deployed, slot1.state);
			Assert.Equal("Rifleman", slot1.soldierDeployed.name);
			// The intro step shows up only after a further 3.5 seconds in Gameplay.
			g.Do("wait 3.5");
			Assert.Equal(PanelTutorial.Step.Intro, Game.General.panelTutorial.step);
			Assert.Empty(Host.Exceptions);
		}

		[Fact]
		public void ResumeLoadsTheSavedProgress()
		{
			Game g = new Game();
			PlayerPrefs.SetInt("mission0", 2);
			PlayerPrefs.SetInt("badge", 7);
			g.Do("click ManagerMain OnClickResume", "wait 2.5");
			Assert.Equal(ManagerGeneral.State.Mission, Game.General.state);
			Assert.Equal(7, Game.General.numBadge);
			// The badge count must match both in the field and in the text shown on screen.
			Assert.Equal("7", Game.Find<Text>("TextBadge").text);
			Assert.Equal(AssemblyCSharp.ButtonMission.Status.Open, Game.Find<AssemblyCSharp.ButtonMission>("ButtonMission2").status);
		}

		[Fact]
		public void GunmanWikiShowsEachGunmanAndIsDismissed()
		{
			Game g = new Game().Do("click ManagerMain OnClickGunmanWiki");
			GunmanWiki wiki = Game.Find<GunmanWiki>("GunmanWiki");
			// Eight panels: index 0 is the rifleman, and index 5 carries the "Multiple Shots"
			// special.
			Assert.Equal(8, wiki.gunmanPanelList.Count);
			GunmanPanelWiki rifleman = wiki.gunmanPanelList[0].GetComponent<GunmanPanelWiki>();
			Assert.Contains("backbone of your army", rifleman.textDes.GetComponent<Text>().text);
			Assert.Equal("Damage: 3\nHP: 40", rifleman.textPara.GetComponent<Text>().text);
			Assert.Equal("Can do melee attack", rifleman.textSpecial.GetComponent<Text>().text);
			Assert.Equal("Multiple Shots", wiki.gunmanPanelList[5].GetComponent<GunmanPanelWiki>().textSpecial.GetComponent<Text>().text);

			g.Do("click GunmanWiki OnDismiss");
			Assert.Null(GameObject.Find("GunmanWiki"));
		}

		[Fact]
		public void MusicCyclesTheVolumeInTheMenuAndInTheGame()
		{
			Game g = new Game();
			// Starting from 0, three menu clicks show Music1, Music2 and then MusicOff, and the
			// last of them saves 0 again.
			PlayerPrefs.SetFloat("music volume", 0f);
			g.Load("MainMenu");
			foreach (string sprite in new[] { "Music1", "Music2", "MusicOff" })
			{
				g.Do("click ManagerMain OnClickMusic");
				Assert.Equal(sprite, Game.Find<Image>("ButtonMusic").sprite.name);
			}
			Assert.Equal(0f, PlayerPrefs.GetFloat("music volume", -1));

			g.Do("click ManagerMain OnClickNew", "wait 2.5", "click PanelTop OnClick_Music");
			Assert.Equal(0f, AudioListener.volume);
			Assert.Equal(0f, PlayerPrefs.GetFloat("music volume", -1));
			Assert.Equal("MusicOff", Game.General.panelTop.buttonMusic.GetComponent<ButtonMusic>().button.GetComponent<Image>().sprite.name);
			// A second click in the game brings the volume from 0 to 0.3.
			g.Do("click PanelTop OnClick_Music");
			Assert.Equal(0.3f, AudioListener.volume);
		}

		[Fact]
		public void RateReachesThePlatformBridge()
		{
			int asked = 0;
			// The handler only counts calls, so each Rate click in the menu or the game must add
			// exactly one.
			System.Action<string> rate = url => asked++;
			WP8CallBack.OnOpenUrlRate += rate;
			try
			{
				Game g = new Game().Do("click ManagerMain OnClickRate");
				Assert.Equal(1, asked);
				g.Do("click ManagerMain OnClickNew", "wait 2.5", "click PanelTop OnClick_Rate");
				Assert.Equal(2, asked);
			}
			finally
			{
				// The event is static, so the handler is removed even when an assert throws, to
				// keep the counter out of later tests.
				WP8CallBack.OnOpenUrlRate -= rate;
			}
		}

		[Fact]
		public void EscapeQuitsTheMenuAndPausesTheGame()
		{
			Game g = new Game().Do("key escape");
			Assert.True(Host.IsQuitRequested);

			// In Gameplay one escape pauses and shows the quit button after 0.6 seconds, and a
			// second escape undoes both.
			g = new Game("Gameplay").Do("wait 0.5", "key escape", "wait 0.6");
			Assert.True(Game.Gameplay.isPaused);
			Assert.True(Game.Find<ButtonQuit>("ButtonQuit").isShowing);
			g.Do("key escape", "wait 0.6");
			Assert.False(Game.Gameplay.isPaused);
			Assert.False(Game.Find<ButtonQuit>("ButtonQuit").isShowing);
		}
	}
}
