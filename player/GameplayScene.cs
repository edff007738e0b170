// The player plays the Unity host's part: the Gameplay scene as the editor scene holds it, every
// object, child, template, prefab and field the scripts reach. Art and sounds are blank placeholders.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using AssemblyCSharp;
using static Player.Build;

namespace Player
{
	/// <summary>
	/// Built when the host loads "Gameplay", as registered in Commands.RegisterScenes. The scene's
	/// managers, panels and templates are wired into ManagerGeneral's fields, which are also what
	/// Commands.Show reads.
	/// </summary>
	static class GameplayScene
	{
		public static void Build()
		{
			// The camera sits at z -10 facing the z 0 plane. Tap relies on Camera.main to turn
			// world points into screen points.
			Make<Camera>("Main Camera", null).transform.position = new Vector3(0, 0, -10);
			// This must come before Soldiers and Zombies, because those copy the prefab transforms
			// that Units.MakePrefabs stores into each unit. Called later, the units would hold
			// nulls.
			Units.MakePrefabs();
			List<Transform> soldiers = Units.Soldiers();
			List<Transform> zombies = Units.Zombies();

			ManagerGeneral mGeneral = Make<ManagerGeneral>("ManagerGeneral", null);
			mGeneral.panelTop = Top();
			mGeneral.panelTutorial = Tutorial();
			mGeneral.panelDeploy = Deploy();
			mGeneral.mMission = Mission();
			mGeneral.mLevelup = Levelup(soldiers);
			mGeneral.mGameplay = Gameplay();

			// The indices follow the order of the list Units.Zombies returns: 0 Normal, 1 Strong,
			// 2 Skeleton, 3 Parachute, 4 Bomb, 5 NormalAxe, 6 StrongStick.
			mGeneral.tempZombieNormal = zombies[0];
			mGeneral.tempZombieStrong = zombies[1];
			mGeneral.tempZombieSkeleton = zombies[2];
			mGeneral.tempZombieParachute = zombies[3];
			mGeneral.tempZombieBomb = zombies[4];
			mGeneral.tempZombieNormalAxe = zombies[5];
			mGeneral.tempZombieStrongStick = zombies[6];
			// GetRange(0, 6) takes Normal through NormalAxe, so StrongStick is in no list and is
			// reachable only through its own field.
			mGeneral.tempZombieList = zombies.GetRange(0, 6);

			// Same order as Units.Soldiers and the level-up thumbs.
			mGeneral.tempRifleman = soldiers[0];
			mGeneral.tempSMGunner = soldiers[1];
			mGeneral.tempShotgunner = soldiers[2];
			mGeneral.tempSandbag = soldiers[3];
			mGeneral.tempGrenadier = soldiers[4];
			mGeneral.tempSniper = soldiers[5];
			mGeneral.tempMGunner = soldiers[6];
			mGeneral.tempChocolate = soldiers[7];
			mGeneral.tempSoldierList = soldiers;
			// Placed at (-20, -20), outside the screen box like the waiting units.
			mGeneral.tempOfficer = Sprite<SpriteRenderer>("Officer", null, -20, -20).transform;

			// The two doors stand 4.5 world units left and right of centre. Each carries a
			// one-shot "anim_Door" clip.
			mGeneral.doorParentLeft = Door("DoorLeft", -4.5f);
			mGeneral.doorParentRight = Door("DoorRight", 4.5f);
			mGeneral.BGMusic = Audio("BGMusic", mGeneral.transform);
			mGeneral.gameplayMusic = Audio("GameplayMusic", mGeneral.transform);
			mGeneral.audioDoor = Audio("AudioDoor", mGeneral.transform);
		}

		static PanelTop Top()
		{
			// The bar sits at y 4.4, just inside the 5.5 top edge that Show treats as the screen.
			PanelTop top = Make<PanelTop>("PanelTop", null, 0, 4.4f);
			top.black = Hidden(Img("BlackTop", top.transform).gameObject).transform;
			top.buttonGear = Img("ButtonGear", top.transform, 8f, 0).transform;

			// the pause menu slides down from above the screen, its buttons call PanelTop
			ButtonQuit quit = UI<ButtonQuit>("ButtonQuit", null, 7.8f, 11f);
			ButtonMusic music = UI<ButtonMusic>("ButtonMusic", null, 7.8f, 9.8f);
			ButtonRate rate = UI<ButtonRate>("ButtonRate", null, 7.8f, 8.6f);
			// The chained assignment gives all three buttons the same BlackTop overlay that
			// PanelTop holds.
			quit.black = music.black = rate.black = top.black;
			// Each button gets its own OnClickTarget pointing at PanelTop, so a click command
			// falls back to PanelTop's methods when the button's own scripts lack the method.
			quit.gameObject.AddComponent<OnClickTarget>().target = music.gameObject.AddComponent<OnClickTarget>().target = rate.gameObject.AddComponent<OnClickTarget>().target = top;
			music.button = music.transform;
			top.buttonQuit = quit.transform;
			top.buttonMusic = music.transform;
			top.buttonRate = rate.transform;

			top.buttonTopPurchase = Hidden(Img("ButtonTopPurchase", top.transform, 5f, 0).gameObject).transform;
			top.numCoin = Label("TextCoin", top.transform, -6f, 0).transform;
			top.numBadge = Label("TextBadge", top.transform, -4f, 0).transform;
			top.indicator = UI<Indicator>("Indicator", top.transform, 2f, 0).transform;
			// PopupText is added to the label's object, so the popup script and its Text share one
			// object.
			top.popupText = Label("PopupText", top.transform, -4f, -0.5f).gameObject.AddComponent<PopupText>().transform;
			top.musicOff = Art("MusicOff");
			top.music1 = Art("Music1");
			top.music2 = Art("Music2");
			top.audioButton = Audio("AudioButton", top.transform);
			return top;
		}

		static PanelTutorial Tutorial()
		{
			// a world-space canvas: the script places its text and arrow in canvas units
			PanelTutorial tutorial = Make<PanelTutorial>("PanelTutorial", null, 4.7f, 2.3f);
			// With a scale of 0.01, one world unit is 100 canvas units. Under Unity's transform
			// rules, the text at local (-467.5, -279.2) lands near world (4.7 - 4.675, 2.3 -
			// 2.792), which is about (0.03, -0.49).
			tutorial.transform.localScale = new Vector3(0.01f, 0.01f, 1f);
			tutorial.gameObject.AddComponent<Canvas>();
			tutorial.black = Hidden(Img("BlackTutorial", tutorial.transform).gameObject).transform;
			// The TextTutorial script sits on the same hidden object as its Text.
			tutorial.textTutorial = Hidden(Label("TextTutorial", tutorial.transform, -467.5f, -279.2f).gameObject).AddComponent<TextTutorial>();
			tutorial.arrow = Hidden(Img("Arrow", tutorial.transform, -473f, -281.6f).gameObject).transform;
			tutorial.textTap = Hidden(Label("TextTap", tutorial.transform, -467.5f, -330f, "Tap to continue").gameObject).transform;
			tutorial.audioZombie = Audio("AudioZombie", tutorial.transform);
			return tutorial;
		}

		static PanelDeploy Deploy()
		{
			PanelDeploy deploy = Make<PanelDeploy>("PanelDeploy", null);
			deploy.buttonDeployEmpty = Art("ButtonDeployEmpty");
			deploy.buttonDeployLock = Art("ButtonDeployLock");
			deploy.buttonDeployHighlight = Art("ButtonDeployHighlight");
			deploy.BGMask = Img("BGMask", deploy.transform).transform;
			deploy.audioError = Audio("AudioError", deploy.transform);

			// six slots, the last three locked until bought with badges
			for (int i = 1; i <= 6; i++)
			{
				// Slot i sits at x = -5 + 1.3·i, so slot 1 is at -3.7 and slot 6 at 2.8.
				// buttonIndex counts from 1 to match the name.
				ButtonDeploy slot = UI<ButtonDeploy>("ButtonDeploy" + i, deploy.transform, -5f + i * 1.3f, 0);
				slot.buttonIndex = i;
				slot.blackShadow = Img("BlackShadow", slot.transform).transform;
				// The shadow is almost fully transparent, with alpha 0.01.
				slot.blackShadow.GetComponent<Image>().color = new Color(0, 0, 0, 0.01f);
				slot.unlockParent = Obj("Unlock", slot.transform).transform;
				slot.state = i <= 3 ? ButtonDeploy.State.Empty : ButtonDeploy.State.Locked;
				slot.GetComponent<Image>().sprite = i <= 3 ? deploy.buttonDeployEmpty : deploy.buttonDeployLock;
				if (i > 3)
				{
					// The unlock cost grows by 5 badges per slot: slot 4 costs 5, slot 5 costs 10
					// and slot 6 costs 15. The label shows the same number.
					slot.costToUnlock = 5 * (i - 3);
					slot.textCostToUnlock = Label("TextCostToUnlock", slot.unlockParent, 0, 0, slot.costToUnlock.ToString()).transform;
				}
				else
					slot.unlockParent.gameObject.SetActive(false);
				// buttonList keeps slot order 1 to 6, which is the order Show prints.
				deploy.buttonList.Add(slot.transform);
			}

			Img("ButtonRetreat", deploy.transform, 4.5f, 0);		// its onClick: PanelSpot.OnClickRetreat
			deploy.buttonDeployRemove = UI<ButtonDeployRemove>("ButtonDeployRemove", deploy.transform, 0, -1f).transform;
			// A root object at y -4. Its holder is itself, and it starts hidden.
			ButtonAssemble assemble = UI<ButtonAssemble>("ButtonAssemble", null, 0, -4f);
			assemble.panelDeploy = deploy;
			assemble.holder = assemble.transform;
			deploy.buttonAssemble = Hidden(assemble.gameObject).transform;
			deploy.buttonStartNext = Hidden(Img("ButtonStartNext", null, 7f, -4f).gameObject).transform;

			// The dialogs are roots at y -7.88, below the screen box, and hidden. Each dark
			// overlay is a separate hidden root, not a child.
			PanelUnlock unlock = UI<PanelUnlock>("PanelUnlock", null, 0, -7.88f);
			unlock.textCost = Label("TextCost", unlock.transform).transform;
			unlock.black = Hidden(Img("BlackUnlock", null).gameObject).transform;
			// Hidden returns the GameObject, so GetComponent recovers the typed panel for the
			// field.
			deploy.panelUnlock = Hidden(unlock.gameObject).GetComponent<PanelUnlock>();

			PanelNotEnough notEnough = UI<PanelNotEnough>("PanelNotEnough", null, 0, -7.88f);
			Label("TextNotEnough", notEnough.transform, 0, 0, "Not enough badges.");
			notEnough.black = Hidden(Img("BlackNotEnough", null).gameObject).transform;
			deploy.panelNotEnough = Hidden(notEnough.gameObject).GetComponent<PanelNotEnough>();

			PanelShop shop = UI<PanelShop>("PanelShop", null, 0, -7.88f);
			shop.black = Hidden(Img("BlackShop", null).gameObject).transform;
			shop.textPrice1 = Label("TextPrice1", shop.transform, -3f, 0).transform;
			shop.textPrice2 = Label("TextPrice2", shop.transform, -1f, 0).transform;
			shop.textPrice3 = Label("TextPrice3", shop.transform, 1f, 0).transform;
			shop.textPrice4 = Label("TextPrice4", shop.transform, 3f, 0).transform;
			deploy.panelShop = Hidden(shop.gameObject).GetComponent<PanelShop>();
			return deploy;
		}

		static ManagerMission Mission()
		{
			ManagerMission mission = Make<ManagerMission>("ManagerMission", null);
			// At y 8 the panel is above the screen box. Show lists it as a panel once it is on
			// screen, through its PanelRate component.
			PanelRate rate = UI<PanelRate>("PanelRate", mission.transform, 0, 8f);
			rate.black = Hidden(Img("BlackRate", null).gameObject).transform;
			mission.panelRate = rate;

			// two pages of 24 missions, the second one screen to the right
			for (int page = 0; page < 2; page++)
			{
				// Page 2 sits at x 12, past the 9.5 edge, so Show lists its missions only once the
				// page has moved into view.
				PanelMission panel = Make<PanelMission>("PanelMission" + (page + 1), mission.transform, page * 12f, 0);
				panel.panelIndex = page;
				panel.thumbLocked = Art("ThumbLocked");
				panel.thumbOpen = Art("ThumbOpen");
				panel.audioButton = Audio("AudioButton", panel.transform);
				for (int i = 0; i < 24; i++)
				{
					// Six columns by four rows: i = 7 gives column 1, row 1, at (-3, 1.0). The
					// number is page·24 + i + 1, so 8 on page 1 and 32 on page 2.
					ButtonMission button = UI<ButtonMission>("ButtonMission" + (page * 24 + i + 1), panel.transform, -5f + (i % 6) * 2f, 2.5f - (i / 6) * 1.5f);
					button.status = ButtonMission.Status.Locked;
					button.button = button.transform;
					button.text = Label("Text", button.transform, 0, 0, (page * 24 + i + 1).ToString()).transform;
					for (int b = 1; b <= 3; b++)
						button.badgeList.Add(Hidden(Img("Badge" + b, button.transform, -0.5f + b * 0.25f, -0.5f).gameObject).transform);
					panel.buttonList.Add(button.transform);
				}
				mission.panelList.Add(panel.transform);
			}
			return mission;
		}

		static ManagerLevelup Levelup(List<Transform> soldiers)
		{
			ManagerLevelup levelup = Make<ManagerLevelup>("ManagerLevelup", null);

			PanelSoldierThumb thumbs = Make<PanelSoldierThumb>("PanelSoldierThumb", levelup.transform, -5f, 1f);
			for (int i = 0; i < soldiers.Count; i++)
			{
				// Four thumbs per row spaced 1.2 apart: i = 5 lands at (1.2, -1.2). Names come
				// from the soldier names, such as "ThumbRifleman".
				ButtonSoldierThumb thumb = UI<ButtonSoldierThumb>("Thumb" + soldiers[i].name, thumbs.transform, (i % 4) * 1.2f, -(i / 4) * 1.2f);
				thumb.soldier = soldiers[i];
				// All thumbs start hidden, and Show lists only those made active.
				thumbs.thumbList.Add(Hidden(thumb.gameObject).GetComponent<ButtonSoldierThumb>());
			}
			thumbs.highlight = UI<Highlight>("HighlightThumb", thumbs.transform).transform;
			// The highlight exists but draws nothing until its Image is enabled.
			thumbs.highlight.GetComponent<Image>().enabled = false;
			thumbs.audioButton = Audio("AudioButton", thumbs.transform);
			thumbs.audioWoosh = Audio("AudioWoosh", thumbs.transform);
			levelup.panelSoldierThumb = thumbs;

			PanelSkillThumb skills = Make<PanelSkillThumb>("PanelSkillThumb", levelup.transform, 3f, 1f);
			for (int i = 1; i <= 4; i++)
			{
				// Four skill buttons in a row, each with five hidden stars for its level.
				ButtonSkill button = UI<ButtonSkill>("ButtonSkill" + i, skills.transform, (i - 1) * 1.2f, 0);
				for (int s = 1; s <= 5; s++)
					button.starList.Add(Hidden(Img("Star" + s, button.transform, -0.6f + s * 0.2f, -0.5f).gameObject).transform);
				skills.buttonSkillList.Add(button);
			}
			skills.description = Label("TextDescription", skills.transform, 1.5f, -1.5f).transform;
			skills.highlight = UI<Highlight>("HighlightSkill", skills.transform).transform;
			skills.highlight.GetComponent<Image>().enabled = false;
			skills.black = Hidden(Img("BlackSkill", skills.transform).gameObject).transform;
			skills.cost = Label("TextCost", skills.transform, 1.5f, -2.5f).transform;
			skills.badgeSmall = Img("BadgeSmall", skills.transform, 2.5f, -2.5f).transform;
			skills.badgeSmall.GetComponent<Image>().enabled = false;
			skills.thumbSkillEmpty = Art("ThumbSkillEmpty");
			// Both the upgrade and purchase buttons start hidden.
			skills.buttonUpgrade = Hidden(UI<ButtonUpgrade>("ButtonUpgrade", skills.transform, 4f, -2.5f).gameObject).GetComponent<ButtonUpgrade>();
			skills.buttonIAP = Hidden(Img("ButtonIAP", skills.transform, 4f, -3.5f).gameObject).transform;
			skills.audioButton = Audio("AudioButton", skills.transform);
			skills.audioUpgrade = Audio("AudioUpgrade", skills.transform);
			skills.audioError = Audio("AudioError", skills.transform);
			levelup.panelSkillThumb = skills;

			// At y 7 the panel is above the screen box, and it also starts hidden.
			PanelNewSoldier newSoldier = UI<PanelNewSoldier>("PanelNewSoldier", levelup.transform, 0, 7f);
			newSoldier.textDes = Label("TextDes", newSoldier.transform, 1f, 1f).transform;
			newSoldier.textPara = Label("TextPara", newSoldier.transform, 1f, 0).transform;
			newSoldier.textSpecial = Label("TextSpecial", newSoldier.transform, 1f, -1f).transform;
			newSoldier.black = Hidden(Img("BlackNewSoldier", null).gameObject).transform;
			newSoldier.audioSlide = Audio("AudioSlide", newSoldier.transform);
			levelup.panelNewSoldier = Hidden(newSoldier.gameObject).GetComponent<PanelNewSoldier>();

			// The level-up manager starts hidden, so every panel under it is inactive in the
			// hierarchy.
			return Hidden(levelup.gameObject).GetComponent<ManagerLevelup>();
		}

		static ManagerGameplay Gameplay()
		{
			ManagerGameplay gameplay = Make<ManagerGameplay>("ManagerGameplay", null);
			Transform t = gameplay.transform;
			gameplay.canvasGameplay = Make<Canvas>("CanvasGameplay", t);
			gameplay.bg = Sprite<BGGameplay>("BG", t).transform;
			gameplay.BGAct1 = Art("BGAct1");
			gameplay.BGAct2 = Art("BGAct2");

			// 4 lanes of 8 spots, lane 0 on top
			PanelSpot panelSpot = Make<PanelSpot>("PanelSpot", t);
			// The array holds the same list objects as PanelSpot, so adding through it fills
			// spotList1 to spotList4.
			List<Transform>[] lanes = { panelSpot.spotList1, panelSpot.spotList2, panelSpot.spotList3, panelSpot.spotList4 };
			for (int row = 0; row < 4; row++)
			{
				for (int col = 0; col < 8; col++)
				{
					// x = -5.2 + 0.8·col and y = 0.5 - row, so Spot3_7 sits at (0.4, -2.5). Show
					// prints these names and positions.
					Spot spot = UI<Spot>("Spot" + row + "_" + col, panelSpot.transform, -5.2f + col * 0.8f, 0.5f - row);
					// The bottom marker sits half a unit below each spot.
					spot.spotBottom = Obj("SpotBottom", spot.transform, 0, -0.5f).transform;
					lanes[row].Add(spot.transform);
				}
			}
			panelSpot.audioButton = Audio("AudioButton", panelSpot.transform);
			gameplay.panelSpot = panelSpot;

			gameplay.zCreator = Make<ZombieCreator>("ZombieCreator", t);
			gameplay.badgeCalculator = Make<BadgeCalculator>("BadgeCalculator", t);
			// No field keeps the InputManager; it exists only as a component under the manager.
			Make<InputManager>("InputManager", t);

			// At y 7.8 the panel is above the screen box. Its three large badges and their
			// radiance images start disabled.
			PanelSummary summary = UI<PanelSummary>("PanelSummary", t, 0, 7.8f);
			summary.text = Label("TextSummary", summary.transform, 0, 1f).transform;
			for (int i = 0; i < 3; i++)
			{
				BadgeLarge badge = UI<BadgeLarge>("BadgeLarge" + (i + 1), summary.transform, -1.5f + i * 1.5f, 0);
				badge.GetComponent<Image>().enabled = false;
				badge.radiance = UI<Radiance>("Radiance", badge.transform).transform;
				badge.radiance.GetComponent<Image>().enabled = false;
				badge.audioBadge = Audio("AudioBadge", badge.transform);
				summary.badgeList.Add(badge.transform);
			}
			gameplay.panelSummary = summary;
			gameplay.panelFail = UI<PanelFail>("PanelFail", t, 0, 7.8f);
			// The failure message is a child of PanelFail, so it shares the panel's off-screen
			// position.
			Label("TextFail", gameplay.panelFail.transform, 0, 1f, "The zombies broke through!");

			// The coin is built as a root with its own sprites and sound, then registered as a
			// prefab.
			GoldCoin gold = Make<GoldCoin>("GoldCoin", null);
			gold.coin = Sprite<SpriteRenderer>("Coin", gold.transform).transform;
			gold.shadow = Sprite<SpriteRenderer>("Shadow", gold.transform).transform;
			gold.audioCollect = Audio("AudioCollect", gold.transform);
			// Prefab registers the object with the host and hands back the same component, so the
			// field can take its transform.
			gameplay.prefGoldCoin = Prefab(gold).transform;
			gameplay.prefBloodShoot = Prefab(Sprite<BloodShoot>("BloodShoot", null)).transform;
			gameplay.prefBloodSplash = Prefab(Sprite<BloodSplash>("BloodSplash", null)).transform;
			gameplay.prefBloodDrop = Prefab(Sprite<BloodDrop>("BloodDrop", null)).transform;
			gameplay.prefInfoPopup = Prefab(Label("InfoPopup", null).gameObject.AddComponent<InfoPopup>()).transform;
			gameplay.prefExplosion = Prefab(Sprite<SpriteRenderer>("Explosion", null)).transform;
			gameplay.prefMud = Prefab(Sprite<Mud>("Mud", null)).transform;
			gameplay.prefLandingPost = Prefab(Sprite<SpriteRenderer>("LandingPost", null)).transform;
			gameplay.prefTargetMarker = Prefab(Sprite<SpriteRenderer>("TargetMarker", null)).transform;
			gameplay.prefTargetChoco = Prefab(Sprite<SpriteRenderer>("TargetChoco", null)).transform;
			gameplay.prefClawCurve = Prefab(Sprite<ClawCurve>("ClawCurve", null)).transform;

			gameplay.audioSoldierReady = Audio("AudioSoldierReady", t);
			gameplay.audioSoldierGo = Audio("AudioSoldierGo", t);
			gameplay.audioAlarm = Audio("AudioAlarm", t);
			// The whole gameplay manager starts hidden, so every object under it is inactive in
			// the hierarchy.
			return Hidden(gameplay.gameObject).GetComponent<ManagerGameplay>();
		}
	}
}
