// The player plays the Unity host's part: the gunmen and zombies as the editor scene holds them,
// with the scene's tuning numbers (plain, playable values). Art and sounds are blank placeholders.
using System;
using System.Collections.Generic;
using UnityEngine;
using static Player.Build;

namespace Player
{
	/// <summary>
	/// Builds the unit templates the scenes keep. The static prefab fields are filled by
	/// MakePrefabs and copied into each unit, so MakePrefabs must run before Soldiers or Zombies.
	/// </summary>
	static class Units
	{
		public static Transform bulletShell;
		public static Transform grenade;
		public static Transform bloodTrail;
		public static Transform skullFrag;

		// the prefabs the units instantiate
		public static void MakePrefabs()
		{
			bulletShell = Prefab(Sprite<BulletShell>("BulletShell", null)).transform;
			grenade = Prefab(Sprite<Grenade>("Grenade", null)).transform;
			bloodTrail = Prefab(Sprite<BloodTrail>("BloodTrail", null)).transform;
			BodyPart frag = Prefab(Sprite<BodyPart>("SkullFrag", null));
			// Skull fragments reuse the same blood-trail prefab the zombies get.
			frag.bloodTrail = bloodTrail;
			skullFrag = frag.transform;
		}

		// the eight gunmen, in the order of the soldier thumbs
		public static List<Transform> Soldiers()
		{
			// The arguments are name, cost and level to intro, then field-name and skill-type
			// pairs.
			Rifleman rifleman = MakeSoldier<Rifleman>("Rifleman", 20, 0, "skillDmg", typeof(SkillDmg), "skillMelee", typeof(SkillMelee), "skillHP", typeof(SkillHP), "skillRange", typeof(SkillRange));
			// In order: damage, HP, magazine size, time between bullets, reload time.
			Tune(rifleman, 3f, 40f, 6, 0.6f, 1.5f);
			rifleman.paraMeleeInitial = 3f;
			rifleman.paraRangeInitial = 5f;

			SMGunner smg = MakeSoldier<SMGunner>("SMGunner", 40, 2, "skillDmg", typeof(SkillDmg), "skillHP", typeof(SkillHP), "skillPierce", typeof(SkillPierce));
			Tune(smg, 1.5f, 50f, 20, 0.15f, 2f);
			smg.paraRange = 5f;
			smg.paraPierceInitial = 10f;

			Shotgunman shotgun = MakeSoldier<Shotgunman>("Shotgunner", 50, 3, "skillDmg", typeof(SkillDmg), "skillHP", typeof(SkillHP), "skillMag", typeof(SkillMag), "skillRange", typeof(SkillRange));
			Tune(shotgun, 6f, 60f, 4, 1f, 2f);
			shotgun.paraRangeInitial = 3f;

			Sandbag sandbag = MakeSoldier<Sandbag>("Sandbag", 30, 4, "skillHP", typeof(SkillHP));
			sandbag.paraHPInitial = 150f;

			Grenadier grenadier = MakeSoldier<Grenadier>("Grenadier", 60, 5, "skillDmg", typeof(SkillDmg), "skillHP", typeof(SkillHP));
			Tune(grenadier, 8f, 50f, 3, 1.5f, 2.5f);
			grenadier.paraRange = 6f;
			grenadier.prefGrenade = grenade;
			// Children are created in part order (Body, Head, Arm Front, …), so index 2 is "Arm
			// Front".
			grenadier.armFront = grenadier.transform.GetChild(2);
			grenadier.grenade = Sprite<Grenade>("Grenade", grenadier.armFront, 0.2f, 0.3f).transform;

			Sniper sniper = MakeSoldier<Sniper>("Sniper", 50, 6, "skillMultiShot", typeof(SkillMultiShot));
			sniper.paraMultiShotInitial = 2f;

			MGunner heavy = MakeSoldier<MGunner>("MGunner", 80, 8, "skillDmg", typeof(SkillDmg), "skillHP", typeof(SkillHP));
			Tune(heavy, 3f, 100f, 30, 0.1f, 3f);
			heavy.paraRange = 6f;
			heavy.spriteLegBent = Art("LegBent");
			heavy.spriteLegStraight = Art("LegStraight");
			heavy.spriteGunFront = Art("GunFront");
			heavy.spriteGunBack = Art("GunBack");

			Chocolate chocolate = MakeSoldier<Chocolate>("Chocolate", 30, 10, "skillDuration", typeof(SkillDuration), "skillMulti", typeof(SkillMultiServe));
			chocolate.paraMultiShotInitial = 2f;
			chocolate.paraDurationInitial = 6f;

			// This order fixes the indices that GameplayScene assigns and the thumb order.
			return List(rifleman, smg, shotgun, sandbag, grenadier, sniper, heavy, chocolate);
		}

		static void Tune(Soldier s, float dmg, float hp, int mag, float tBullet, float tReload)
		{
			// Initial and current values start equal.
			s.paraDmgInitial = s.paraDmg = dmg;
			s.paraHPInitial = s.paraHP = hp;
			s.paraMagInitial = s.paraMag = mag;
			s.tBullet = tBullet;
			s.tReload = tReload;
			s.tMelee = 1f;
		}

		// a gunman waiting in the warehouse (off screen), his skills as children: field name, skill type, ...
		static T MakeSoldier<T>(string name, int cost, int levelToIntro, params object[] skills) where T : Soldier
		{
			// Created at (-20, -20), off screen, as a template to copy.
			GameObject go = Obj(name, null, -20, -20);
			T s = go.AddComponent<T>();
			// The clips come as name, length and wrap mode triples. anim_Idle, the first, becomes
			// the default clip.
			Anim(go, "anim_Idle", 1f, WrapMode.Loop, "anim_Run", 0.5f, WrapMode.Loop, "anim_Shoot", 0.2f, WrapMode.Once,
				"anim_melee", 0.5f, WrapMode.Once, "anim_Die", 1f, WrapMode.Once, "anim_TurnHead", 1f, WrapMode.Once,
				"anim_RunLoadOnBack", 0.5f, WrapMode.Loop, "anim_IdleDown", 1f, WrapMode.Loop, "anim_ShootDown", 0.2f, WrapMode.Once,
				"anim_Throw", 0.6f, WrapMode.Once, "anim_die_object", 1f, WrapMode.Once, "anim_attacked_object", 0.3f, WrapMode.Once);
			// The head sits at y 0.8 and every other part at 0.3.
			foreach (string part in new[] { "Body", "Head", "Arm Front", "Leg Front", "Leg Back", "Gun" })
				Sprite<SpriteRenderer>(part, go.transform, 0, part == "Head" ? 0.8f : 0.3f);
			s.bulletLine = Sprite<SpriteRenderer>("BulletLine", go.transform, 0.4f, 0.55f).transform;

			ReloadIcon icon = Make<ReloadIcon>("ReloadIcon", go.transform, 0, 0.5f);
			icon.iconInner = Sprite<SpriteRenderer>("ReloadIconInner", icon.transform).transform;
			icon.iconOuter = Sprite<SpriteRenderer>("ReloadIconOuter", icon.transform).transform;
			icon.soldier = go.transform;
			s.reloadIcon = icon.transform;

			s.bulletShell = bulletShell;
			s.audioShoot = Audio("AudioShoot", go.transform);
			s.audioReload = Audio("AudioReload", go.transform);
			s.spriteDeadFace = Art("DeadFace");
			s.spriteUnhappyFace = Art("UnhappyFace");
			s.spriteEagerFace = Art("EagerFace");
			s.spriteOriginalFace = Art("OriginalFace");
			s.icon = new Texture2D { name = name };
			s.cost = cost;
			s.levelToIntro = levelToIntro;
			s.state = global::Soldier.State.Silent;

			for (int i = 0; i < skills.Length; i += 2)
				typeof(T).GetField((string)skills[i]).SetValue(s, MakeSkill(s, (Type)skills[i + 1]));
			return s;
		}

		static Transform MakeSkill(Soldier s, Type type)
		{
			GameObject go = Obj(type.Name, s.transform);
			// The skill type is known only at run time, so AddComponent<T>() is built by
			// reflection and its result cast to Skill.
			global::Skill skill = (global::Skill)typeof(GameObject).GetMethod("AddComponent", Type.EmptyTypes).MakeGenericMethod(type).Invoke(go, null);
			skill.iconSprite = Art(type.Name);
			// skillList keeps the given order, which Show numbers from 1.
			s.skillList.Add(go.transform);
			return go.transform;
		}

		// the zombies' templates: Normal, Strong, Skeleton, Parachute, Bomb, NormalAxe, StrongStick (the boss)
		public static List<Transform> Zombies()
		{
			// The arguments are HP, speed and melee damage.
			ZombieParachute parachute = MakeZombie<ZombieParachute>("ZombieParachute", 12f, -0.35f, 4f);
			parachute.parachute = Sprite<SpriteRenderer>("Parachute", parachute.transform, 0, 1.5f).transform;
			ZombieNormalAxe axe = MakeZombie<ZombieNormalAxe>("ZombieNormalAxe", 15f, -0.35f, 5f);
			axe.weapon = Sprite<LaunchableWeapon>("Axe", axe.transform, 0.3f, 0.6f).transform;

			// Parachute and axe are built first but placed at indices 3 and 5, matching
			// GameplayScene's field assignments.
			return List(MakeZombie<ZombieNormal>("ZombieNormal", 10f, -0.35f, 4f), MakeZombie<ZombieStrong>("ZombieStrong", 25f, -0.3f, 6f),
				MakeZombie<ZombieSkeleton>("ZombieSkeleton", 15f, -0.5f, 4f), parachute, MakeZombie<ZombieBomb>("ZombieBomb", 20f, -0.4f, 8f), axe,
				MakeZombie<ZombieStrongStick>("ZombieStrongStick", 40f, -0.22f, 8f));
		}

		static T MakeZombie<T>(string name, float hp, float speed, float melee) where T : Zombie
		{
			// Created at (20, -20), off screen.
			GameObject go = Obj(name, null, 20, -20);
			T z = go.AddComponent<T>();
			Anim(go, "zombie_walk", 1f, WrapMode.Loop, "zombie_attack", 0.5f, WrapMode.Once, "zombie_die", 1f, WrapMode.Once,
				"zombie_shot", 0.3f, WrapMode.Once, "anim_Idle", 1f, WrapMode.Loop, "zombie_throw", 0.4f, WrapMode.Once);
			foreach (string part in new[] { "Body", "Head", "Arm Front", "Arm Back", "Leg Front", "Leg Back" })
				Sprite<BodyPart>(part, go.transform, 0, part == "Head" ? 0.8f : 0.3f).bloodTrail = bloodTrail;
			Sprite<SpriteRenderer>("Shadow", go.transform);

			z.spriteBlastedHead = Art("BlastedHead");
			z.skullFrag = skullFrag;
			z.bloodTrail = bloodTrail;
			z.audioRoarList.Add(Audio("AudioRoar1", go.transform));
			z.audioRoarList.Add(Audio("AudioRoar2", go.transform));
			z.audioBloodSplatter = Audio("AudioBloodSplatter", go.transform);
			z.audioBloodSplatter2 = Audio("AudioBloodSplatter2", go.transform);
			z.paraHP = hp;
			z.speed = speed;
			z.paraMelee = melee;
			// All zombies share a melee interval of 1.5.
			z.tMelee = 1.5f;
			return z;
		}
	}
}
