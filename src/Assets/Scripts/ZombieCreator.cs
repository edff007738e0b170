/*
 * Spawns a mission's zombies from one row of type codes, each in a random lane through
 * ManagerGameplay.OnCreateZombie. In InGameNormal it goes through the row one entry every
 * tInterval seconds and then switches to WaitBeforeRush; in InGameRush it spawns the same row
 * again every tIntervalRush seconds and then switches to WaitBeforeBoss. OnStartNewLevel must run
 * first to pick the row and reset the counters and the timer.
 */
using UnityEngine;

public class ZombieCreator : MonoBehaviour
{
	public ManagerGameplay mGameplay;

	public int[][] zType;		// zombie types of each mission, index into ManagerGeneral.tempZombieList

	/// <summary>
	/// Index of the zType row in use, set by OnStartNewLevel; it must be 0 to 47.
	/// </summary>
	public int iLevel;
	public int iCurrent;
	public int iRush;
	public int numLanes;
	public bool isFinishedRush;

	/// <summary>
	/// Time of the last spawn or of the level start; a spawn waits until Time.time is past it by
	/// the interval.
	/// </summary>
	public float t0Create;
	public float tInterval;
	public float tIntervalRush;

	void Awake()
	{
		GameObject goMG = GameObject.Find("ManagerGameplay");
		mGameplay = goMG.GetComponent<ManagerGameplay>();

		// With these values, an 8-entry row takes just over 32 s in the normal pass and about 6.4
		// s in the rush.
		tInterval = 4f;
		tIntervalRush = 0.8f;

		// 0 normal, 1 strong, 2 skeleton, 3 parachute, 4 bomb, 5 axe
		zType = new int[48][];

		// Rows hold from 3 entries (row 1) to 16 entries (rows 46 and 47).
		zType[0] = new int[] {0, 0, 0, 0, 0, 0, 0, 0};
		zType[1] = new int[] {0, 0, 0};
		zType[2] = new int[] {0, 0, 0, 0};
		zType[3] = new int[] {1, 0, 1, 0};
		zType[4] = new int[] {0, 0, 1, 1, 1};
		zType[5] = new int[] {0, 1, 0, 0, 0};
		zType[6] = new int[] {1, 0, 0, 1, 0, 0};
		zType[7] = new int[] {0, 0, 0, 0, 0, 1};
		zType[8] = new int[] {0, 4, 2, 0, 0, 1, 2};
		zType[9] = new int[] {2, 2, 0, 0, 4, 0, 0};
		zType[10] = new int[] {4, 2, 0, 0, 0, 0, 0, 0};
		zType[11] = new int[] {4, 4, 0, 0, 2, 0, 2, 4};
		zType[12] = new int[] {1, 2, 1, 2, 2, 2, 0, 0, 0};
		zType[13] = new int[] {2, 0, 0, 1, 1, 4, 2, 0, 2};
		zType[14] = new int[] {3, 0, 0, 2, 0, 1, 3, 3, 3, 1};
		zType[15] = new int[] {0, 1, 1, 2, 4, 0, 2, 0, 4, 0};
		zType[16] = new int[] {0, 1, 0, 0, 3, 2, 4, 0, 2, 2, 0};
		zType[17] = new int[] {2, 0, 0, 0, 1, 0, 4, 0, 2, 4, 0};
		zType[18] = new int[] {2, 0, 0, 0, 3, 1, 0, 0, 2, 0, 0, 4};
		zType[19] = new int[] {0, 2, 3, 2, 1, 4, 0, 1, 0, 0, 0, 2};
		zType[20] = new int[] {4, 3, 1, 0, 2, 5, 0, 0, 5, 0, 4, 5, 1};
		zType[21] = new int[] {0, 1, 2, 2, 0, 4, 5, 5, 5, 2, 4, 0, 5};
		zType[22] = new int[] {5, 2, 1, 0, 0, 2, 3, 1, 4, 5, 1, 0, 2, 1};
		zType[23] = new int[] {5, 1, 5, 0, 2, 3, 3, 2, 4, 0, 0, 3, 1, 4};
		zType[24] = new int[] {2, 2, 1, 0, 4};
		zType[25] = new int[] {2, 0, 1, 3, 2};
		zType[26] = new int[] {3, 0, 3, 4, 4, 5};
		zType[27] = new int[] {1, 5, 5, 0, 2, 0};
		zType[28] = new int[] {4, 2, 2, 0, 0, 4, 5};
		zType[29] = new int[] {0, 4, 1, 2, 1, 1, 4};
		zType[30] = new int[] {2, 1, 4, 0, 4, 1, 2, 0};
		zType[31] = new int[] {0, 2, 4, 5, 4, 2, 1, 0};
		zType[32] = new int[] {1, 5, 0, 2, 0, 3, 5, 0, 5};
		zType[33] = new int[] {2, 0, 2, 4, 0, 0, 4, 1, 3};
		zType[34] = new int[] {0, 4, 4, 2, 3, 4, 0, 0, 2, 4};
		zType[35] = new int[] {2, 3, 4, 2, 1, 1, 5, 1, 2, 5};
		zType[36] = new int[] {0, 5, 4, 3, 5, 1, 0, 5, 5, 5, 5};
		zType[37] = new int[] {0, 0, 0, 2, 1, 4, 0, 3, 1, 2, 1};
		zType[38] = new int[] {1, 5, 0, 5, 3, 1, 0, 2, 3, 3, 4, 5};
		zType[39] = new int[] {2, 2, 4, 2, 1, 1, 3, 5, 3, 1, 0, 4};
		zType[40] = new int[] {0, 0, 3, 5, 0, 4, 2, 1, 5, 4, 5, 1, 2};
		zType[41] = new int[] {3, 2, 3, 3, 2, 3, 4, 4, 0, 2, 4, 1, 5};
		zType[42] = new int[] {3, 1, 1, 0, 2, 4, 4, 4, 3, 0, 0, 5, 1, 3};
		zType[43] = new int[] {2, 4, 5, 3, 4, 4, 2, 5, 1, 2, 5, 0, 2, 4};
		zType[44] = new int[] {0, 2, 2, 4, 4, 4, 0, 1, 3, 5, 4, 1, 5, 0, 5};
		zType[45] = new int[] {2, 2, 3, 4, 0, 0, 1, 3, 0, 1, 5, 0, 0, 1, 2};
		zType[46] = new int[] {1, 0, 3, 1, 2, 1, 4, 0, 5, 1, 4, 5, 4, 5, 5, 3};
		zType[47] = new int[] {4, 2, 2, 1, 0, 4, 2, 3, 2, 4, 1, 3, 3, 4, 5, 3};
	}

	/// <summary>
	/// The parameter shadows the field, hence this.numLanes. The first zombie comes tInterval
	/// seconds after this call.
	/// </summary>
	public void OnStartNewLevel(int iMission, int numLanes)
	{
		iLevel = iMission;
		this.numLanes = numLanes;
		iCurrent = 0;
		iRush = 0;
		isFinishedRush = false;
		t0Create = Time.time;
	}

	void Update()
	{
		// paused time does not count towards the next zombie
		if (mGameplay.isPaused)
		{
			// Moving the start forward by each paused frame keeps the elapsed time frozen, so 1 s
			// left before a pause is still 1 s left after it.
			t0Create += Time.deltaTime;
			return;
		}

		// the normal wave, one by one
		if (mGameplay.stage == ManagerGameplay.Stage.InGameNormal && Time.time - t0Create > tInterval)
		{
			t0Create = Time.time;
			// The int overload of Random.Range excludes its maximum, so lanes run from 0 to
			// numLanes - 1.
			mGameplay.OnCreateZombie(Random.Range(0, numLanes), zType[iLevel][iCurrent]);

			// For row 1, of length 3, spawns use entries 0, 1 and 2; the third changes the stage,
			// which stops this branch.
			if (iCurrent == zType[iLevel].Length - 1)
				mGameplay.stage = ManagerGameplay.Stage.WaitBeforeRush;
			else
				iCurrent++;
		}

		// the rush: the same zombies in a quick burst
		if (mGameplay.stage == ManagerGameplay.Stage.InGameRush && !isFinishedRush && Time.time - t0Create > tIntervalRush)
		{
			// t0Create still holds the time of the last normal spawn, so if the wait stage lasted
			// over 0.8 s, the first rush zombie appears on the first rush frame.
			t0Create = Time.time;
			mGameplay.OnCreateZombie(Random.Range(0, numLanes), zType[iLevel][iRush]);
			iRush++;

			if (iRush == zType[iLevel].Length)
			{
				isFinishedRush = true;
				mGameplay.stage = ManagerGameplay.Stage.WaitBeforeBoss;
			}
		}
	}
}
