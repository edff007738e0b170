/*
 * Grenadier is a Soldier that attacks with a thrown grenade object. A new grenade is made on the
 * front arm whenever it becomes ready or reloads. OnShoot picks the nearest zombie in its row, and
 * 0.3 s later LaunchGrenade detaches the grenade and sends it to that point. ChangeState plays the
 * animation for each state, and Die removes the soldier from its row list and frees its spot. In
 * Demo, Update switches between run and throw at random intervals.
 */
using UnityEngine;

public class Grenadier : Soldier 
{
	public Transform skillDmg;
	public Transform skillMelee;
	public Transform skillHP;
	public Transform prefGrenade;
	public Transform grenade;
	public Transform armFront;
	public Vector3 pGrenadeLocal;
	public Vector3 pLaunchTarget;

	public override void Awake()
	{
		base.Awake();

		//skills
		foreach(Transform skill in skillList)
		{
			skill.parent = transform;
			skill.GetComponent<Skill>().soldier = this;
		}

		canShoot = true;
		canMelee = false;
		nameDisplay = "Grenade Thrower";
		description = "'Grenade Thrower' \n\nGrenade can cause area damage.";
		parameter = "Damage: " + paraDmgInitial.ToString() +  "\nHP: " + paraHPInitial.ToString();
		specialAbility = "Area damage";
	}
		
	public override void Start()
	{
		base.Start();
		// The grenade's rest position on the arm is recorded once, so every grenade spawned later
		// sits at the same place.
		pGrenadeLocal = grenade.localPosition;
	}

	public override void Update()
	{
		base.Update();

		if(mGeneral != null)
		{
			if(!mGeneral.mGameplay.isPaused)
			{
				switch(state)
				{
				case State.Demo:

					// After a random 3–6 s interval (3–5 s for the first, set in ChangeState), the
					// demo switches between run and throw.
					if(Time.time - t0Demo > tTillDemoAnimChange)
					{
						if(GetComponent<Animation>().IsPlaying("anim_Run"))
						{
							GetComponent<Animation>().Play("anim_Throw");
							t0Shoot = Time.time;
						}
						else
						{
							GetComponent<Animation>().Play("anim_Run");
						}

						tTillDemoAnimChange = Random.Range(3f, 6f);
						t0Demo = Time.time;
					}
					// While the soldier is not running, a throw replays every 1.5 s.
					if(!GetComponent<Animation>().IsPlaying("anim_Run") && Time.time - t0Shoot > 1.5f)
					{
						GetComponent<Animation>().Play("anim_Throw");
						t0Shoot = Time.time;
					}
					
					break;
				default:
					
					break;
				}
			}
		}

	}

	public override void ChangeState(State newState)
	{
		switch(newState)
		{
		case State.Demo:

			tTillDemoAnimChange = Random.Range(3f, 5f);
			state = State.Demo;
			break;

		case State.Run:

			GetComponent<Animation>().Play("anim_Run");
			state = State.Run;
			break;

		case State.Retreat:

			GetComponent<Animation>().Play("anim_Run");
			state = State.Retreat;
			// Negating the x scale mirrors the sprite so the soldier faces the way it retreats.
			transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
			if(!isInstantDeploy)
			{
				mGeneral.mGameplay.audioSoldierGo.Play();
			}
			break;

		case State.Idle:
			
			GetComponent<Animation>().Play("anim_Idle");
			state = State.Idle;
			break;

		case State.Shoot:

			if(GetComponent<Animation>().isPlaying)
			{
				GetComponent<Animation>().Stop();
			}
			GetComponent<Animation>().Play("anim_Throw");
			GetComponent<Animation>()["anim_Throw"].wrapMode = WrapMode.Once;
			GetComponent<Animation>()["anim_Throw"].speed = 2f;
			state = State.Shoot;
			break;

		case State.Die:

			GetComponent<Animation>().Play("anim_Die");
			state = State.Die;

			// Every child named Head gets the dead-face sprite. GetComponentsInChildren also
			// returns this object's own transform.
			Transform[] children = GetComponentsInChildren<Transform>();
			foreach(Transform child in children)
			{
				if(child.name == "Head")
				{
					child.GetComponent<SpriteRenderer>().sprite = spriteDeadFace;
				}
			}



			mGeneral.mGameplay.soldierLists[spotDest.GetComponent<Spot>().rowNum].Remove(transform);
			mGeneral.mGameplay.numSoldierKilled ++;
			// OnDestroy is delayed 2 s, which leaves time for the die animation, while the spot is
			// released and hidden at once.
			Invoke("OnDestroy", 2f);
			spotDest.GetComponent<Spot>().soldierAssigned = null;
			spotDest.GetComponent<Spot>().isAssigned = false;
			spotDest.GetComponent<Spot>().isOccupied = false;
			spotDest.GetComponent<Spot>().OnChangeState(Spot.State.Hidden);
			break;
		}
	}

	public override void OnShoot(bool isPiercing)
	{
		GetComponent<Animation>().Play("anim_Throw");
		numBulletLeft --;
		if(numBulletLeft == 0)
		{
			// Using the last round raises the reload prompt.
			OnPromptUserToReload();
		}
		t0Shoot = Time.time;
		isReadyToShoot = false;
		// Only zombies closer than 10 units along x can become the target, and the closest one
		// wins. For example, with zombies at dx 7 and 4, the one at 4 is chosen. If none is in
		// range, nothing is launched.
		float minDis = 10f;
		Transform target = null;

		foreach(Transform zombie in mGeneral.mGameplay.zombieLists[spotDest.GetComponent<Spot>().rowNum])
		{
			float dis = Mathf.Abs(zombie.position.x - transform.position.x);
			if(dis < minDis)
			{
				target = zombie;
				minDis = dis;
			}
		}

		if(target != null)
		{
			// The target point is stored before the 0.3 s delay ends, so LaunchGrenade reads the
			// zombie's position as it was when the throw began.
			Invoke("LaunchGrenade", 0.3f);
			pLaunchTarget = target.position;
		}
	}

	public void LaunchGrenade()
	{
		// Unparenting lets the grenade move in world space, no longer tied to the arm's animation.
		grenade.parent = null;
		grenade.GetComponent<Grenade>().OnLaunch(new Vector2(grenade.position.x, grenade.position.y), new Vector2(pLaunchTarget.x, pLaunchTarget.y), spotDest.GetComponent<Spot>().rowNum);
	}

	public override void OnReadyToShoot()
	{
		base.OnReadyToShoot();
		// A new grenade is spawned at scale 0.6 on the front arm. It replaces the reference to the
		// one already thrown.
		grenade = Instantiate(prefGrenade);
		grenade.localScale = new Vector3(0.6f, 0.6f, 1f);
		grenade.SetParent(armFront);
		grenade.localPosition = pGrenadeLocal;
	}

	public override void OnReload()
	{
		base.OnReload();
		grenade = Instantiate(prefGrenade);
		grenade.localScale = new Vector3(0.6f, 0.6f, 1f);
		grenade.SetParent(armFront);
		grenade.localPosition = pGrenadeLocal;
	}

	public override void CalculateStats()
	{
		// Damage grows by 3 per level and HP by 10 per level. With damage lvl 1 and an initial of
		// 10, paraDmg is 13 and paraDmgNext is 16.
		paraDmg = skillDmg.GetComponent<Skill>().lvl * 3f + paraDmgInitial;
		paraHP = skillHP.GetComponent<Skill>().lvl * 10 + paraHPInitial;
		paraDmgNext = (1 + skillDmg.GetComponent<Skill>().lvl) * 3f + paraDmgInitial;
		paraHPNext = (1 + skillHP.GetComponent<Skill>().lvl) * 10 + paraHPInitial;
		base.CalculateStats();

	}
}
