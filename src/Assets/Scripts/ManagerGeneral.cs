/*
 * Coordinates the three screens of the gameplay scene (level-up, gameplay and mission) by keeping
 * the matching manager object active and recording which one in state. Screen switches go through
 * OnChangeState, which schedules a transition method by name after a delay. That method finalizes
 * and deactivates the outgoing manager, then activates and initializes the incoming one. The class
 * also holds the badge and coin counts shown on the top panel, the door animation that covers
 * switches and the prefab templates. Static helpers toggle or reorder every SpriteRenderer under a
 * transform.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ManagerGeneral : MonoBehaviour
{
    /// <summary>
    /// Read by the store setup in Start, which sets it to true just before the check.
    /// </summary>
    public static bool isAndroid;
    private static SoomlaEventHandler soomlaEventHandler;

    public enum State
    {
        Levelup,
        Gameplay,
        Mission,
    }

    /// <summary>
    /// The screen currently active. During the delay scheduled by OnChangeState it still holds the
    /// old screen, because only the delayed transition method assigns it.
    /// </summary>
    public State state;

    public ManagerGameplay mGameplay;
    public ManagerLevelup mLevelup;
    public ManagerMission mMission;
    public PanelDeploy panelDeploy;
    public PanelTop panelTop;
    public PanelTutorial panelTutorial;

    public Transform tempZombieNormal;
    public Transform tempZombieBomb;
    public Transform tempZombieSkeleton;
    public Transform tempZombieStrong;
    public Transform tempZombieParachute;
    public Transform tempZombieNormalAxe;
    public Transform tempZombieStrongStick;

    public enum Z
    {
        Normal,
        Strong,
        Skeleton,
        Bomb,
    }

    public List<Transform>tempZombieList;

    //Soldier templates
    public Transform tempRifleman;
    public Transform tempShotgunner;
    public Transform tempSMGunner;
    public Transform tempMGunner;
    public Transform tempOfficer;
    public Transform tempGrenadier;
    public Transform tempSandbag;
    public Transform tempSniper;
    public Transform tempChocolate;

    public List<Transform> tempSoldierList;

    //Skill templates
    public Transform prefSkillDmg;
    public Transform prefSkillMelee;
    public Transform prefSkillHP;

    //Major scene changer
    public Transform doorParentLeft;
    public Transform doorParentRight;

    //Local variables
    public int numBadge;
    public int numCoin;
    public int iMission;

    public float musicLevel;

    //Main sound
    public AudioSource BGMusic;
    public AudioSource gameplayMusic;
    public AudioSource audioDoor;

    void Awake()
    {
        // The key built here is "mission0". A saved value above zero sends the player to the
        // mission screen; otherwise a fresh start goes straight into gameplay.
        if (PlayerPrefs.GetInt("mission" + 0.ToString(), 0) > 0)
        {
            state = State.Mission;

        }
        else
        {
            state = State.Gameplay;
            // With no saved progress, gameplay opens directly and the level-up screen is skipped.
            mMission.gameObject.SetActive(false);
            mGameplay.gameObject.SetActive(true);
            mGameplay.OnInitialize();

            panelDeploy.GetReadyForGameplay();
            panelDeploy.buttonStartNext.gameObject.SetActive(false);
            // The first soldier in the level-up thumb list is pre-assembled into the first deploy
            // slot and its image is shown, so the first battle starts with one unit. The
            // start-next button stays hidden because gameplay is already running.
            panelDeploy.buttonList[0].GetComponent<ButtonDeploy>().OnAssemble(mLevelup.panelSoldierThumb.thumbList[0].soldier,
                                                                               mLevelup.panelSoldierThumb.thumbList[0]);
            panelDeploy.buttonList[0].GetComponent<Image>().enabled = true;
        }

		//Hide all sprite renderers in warehouse

		//soldiers
		HideSpriteRenderers (tempRifleman);
		// The templates sit in the scene only to be copied. Hiding their renderers keeps them out
		// of view, and copies made from them start hidden until ShowSpriteRenderers is called.
		HideSpriteRenderers (tempShotgunner);
		HideSpriteRenderers (tempSMGunner);
		HideSpriteRenderers (tempMGunner);
		HideSpriteRenderers (tempOfficer);
		HideSpriteRenderers (tempGrenadier);
		HideSpriteRenderers (tempSandbag);
		HideSpriteRenderers (tempSniper);
		HideSpriteRenderers (tempChocolate);

		//zombies
		HideSpriteRenderers (tempZombieNormal);
		HideSpriteRenderers (tempZombieBomb);
		HideSpriteRenderers (tempZombieSkeleton);
		HideSpriteRenderers (tempZombieStrong);
		HideSpriteRenderers (tempZombieParachute);
		HideSpriteRenderers (tempZombieNormalAxe);
		HideSpriteRenderers (tempZombieStrongStick);




		// Badges are restored from PlayerPrefs, but coins restart at 120 each time this object
		// awakes. musicLevel starts at 1 whatever volume was stored.
		numBadge = PlayerPrefs.GetInt("badge", 0);
        numCoin = 120;

        musicLevel = 1f;
    }

    // Use this for initialization

    void Start()
    {

        // Each soldier template loads its parameters in Start, after every Awake of objects active
        // at scene load has run.
        foreach (Transform t in tempSoldierList)
        {
            t.GetComponent<Soldier>().LoadPara();
        }

        this.panelTop.UpdateNumBadge();
        this.panelTop.UpdateNumCoin();
        isAndroid = true; //temporaray
        if (isAndroid)
        {
                soomlaEventHandler = new SoomlaEventHandler();
                // Store setup and the background billing service start only when the store reports
                // that it is not yet initialized.
                if (!Soomla.Store.SoomlaStore.Initialized)
            {
                Soomla.Store.SoomlaStore.Initialize(new Soomla.Store.Example.AndroidStoreAssets());
                Soomla.Store.SoomlaStore.StartIabServiceInBg();
                }
        }
    }
    // Update is called once per frame
    void Update()
    {
        // Escape, which Unity also reports for the Android back button, triggers the same handler
        // as the top panel's gear button.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            panelTop.OnClick_Gear();
        }
    }

    /// <summary>
    /// Schedules one of five transitions by method name after delay seconds, chosen from the
    /// current and the requested state. Any other pair, such as Mission to Gameplay or a state to
    /// itself, does nothing. ManagerLevelup, for example, closes the doors and then calls this with
    /// Gameplay and 2, so the swap happens behind the closed doors.
    /// </summary>
    public void OnChangeState(State newState, float delay)
    {
        switch (newState)
        {
            case State.Gameplay:
                if (this.state == State.Levelup)
                {
                    Invoke("OnChangeStateLevelupToGameplay", delay);
                }
                break;
            case State.Levelup:
                if (this.state == State.Gameplay)
                {
                    Invoke("OnChangeStateGameplayToLevelup", delay);
                }
                else if (this.state == State.Mission)
                {
                    Invoke("OnChangeStateMissionToLevelup", delay);
                }
                break;
            case State.Mission:
                if (this.state == State.Gameplay)
                {
                    Invoke("OnChangeStateGameplayToMission", delay);
                }
                else if (this.state == State.Levelup)
                {
                    Invoke("OnChangeStateLevelupToMission", delay);
                }
                break;
        }
    }

    /// <summary>
    /// Every transition keeps the same order: the outgoing manager finalizes while its object is
    /// still active, that object is deactivated, the incoming object is activated, state is
    /// updated, and only then does the incoming manager initialize.
    /// </summary>
    public void OnChangeStateLevelupToGameplay()
    {
        mLevelup.OnFinalize();
        mLevelup.gameObject.SetActive(false);

        mGameplay.gameObject.SetActive(true);
        this.state = State.Gameplay;
        mGameplay.OnInitialize();
        // Coming from level-up, the deploy buttons are also switched to their gameplay look.
        panelDeploy.GetReadyForGameplay();
    }

    public void OnChangeStateGameplayToLevelup()
    {
        mGameplay.OnFinalize();
        mGameplay.gameObject.SetActive(false);

        mLevelup.gameObject.SetActive(true);
        this.state = State.Levelup;
        mLevelup.OnInitialize();
    }

    public void OnChangeStateMissionToLevelup()
    {
        mMission.OnFinalize();
        mMission.gameObject.SetActive(false);

        mLevelup.gameObject.SetActive(true);
        this.state = State.Levelup;
        mLevelup.OnInitialize();
    }

    public void OnChangeStateGameplayToMission()
    {
        mGameplay.OnFinalize();
        mGameplay.gameObject.SetActive(false);

        mMission.gameObject.SetActive(true);
        this.state = State.Mission;
        mMission.OnInitialize();
    }

    public void OnChangeStateLevelupToMission()
    {
        mLevelup.OnFinalize();
        mLevelup.gameObject.SetActive(false);

        mMission.gameObject.SetActive(true);
        this.state = State.Mission;
        mMission.OnInitialize();
    }

    /// <summary>
    /// Sets the global listener volume, which scales every AudioSource, and saves it under the same
    /// key that ManagerMain reads on start.
    /// </summary>
    public void ChangeVolume(float newLevel)
    {
        AudioListener.volume = newLevel;
        this.musicLevel = newLevel;
        PlayerPrefs.SetFloat("music volume", newLevel);
    }
    
    /// <summary>
    /// Updates the count, refreshes the top panel and saves immediately. Nothing here stops the
    /// count from going below zero.
    /// </summary>
    public void SpendBadge(int amount)
    {
        this.numBadge -= amount;
        panelTop.UpdateNumBadge();
        PlayerPrefs.SetInt("badge", numBadge);
    }

    public void AwardBadge(int amount)
    {
        this.numBadge += amount;
        panelTop.UpdateNumBadge();
        PlayerPrefs.SetInt("badge", numBadge);
    }

    /// <summary>
    /// Coins are kept only in memory; unlike badges, they are not written to PlayerPrefs.
    /// </summary>
    public void SpendCoin(int amount)
    {
        this.numCoin -= amount;
        panelTop.UpdateNumCoin();
    }
    
    public void AwardCoin(int amount)
    {
        this.numCoin += amount;
        panelTop.UpdateNumCoin();
    }

    /// <summary>
    /// The door objects are activated before playing so the animation is visible. The clip runs
    /// forward at speed 1, and the door sound starts 0.3 seconds later.
    /// </summary>
    public void OnCloseDoor()
    {
        doorParentLeft.gameObject.SetActive(true);
        doorParentRight.gameObject.SetActive(true);
        doorParentLeft.GetComponent<Animation>()["anim_Door"].speed = 1f;
        doorParentLeft.GetComponent<Animation>().Play();

        doorParentRight.GetComponent<Animation>()["anim_Door"].speed = 1f;
        doorParentRight.GetComponent<Animation>().Play();

        Invoke("PlayDoorSound", 0.3f);
    }

    /// <summary>
    /// Opening plays the same anim_Door clip at speed -1, that is backwards, instead of using a
    /// separate clip. The door objects stay active afterwards.
    /// </summary>
    public void OnOpenDoor()
    {
        doorParentLeft.GetComponent<Animation>()["anim_Door"].speed = -1f;
        doorParentLeft.GetComponent<Animation>().Play();

        doorParentRight.GetComponent<Animation>()["anim_Door"].speed = -1f;
        doorParentRight.GetComponent<Animation>().Play();

        Invoke("PlayDoorSound", 0.3f);
    }

    public void PlayDoorSound()
    {
        audioDoor.Play();
    }



    //Sprite renderer controll
    public static void HideSpriteRenderers(Transform t)
    {
        // GetComponentsInChildren returns t itself plus its active descendants, so renderers on
        // inactive children are left unchanged.
        Transform[] list = t.GetComponentsInChildren<Transform>();

        foreach (Transform _t in list)
        {
            if (_t.GetComponent<SpriteRenderer>() != null)
            {
                _t.GetComponent<SpriteRenderer>().enabled = false;
            }
        }
    }

    /// <summary>
    /// Re-enables every renderer under t except the two reload icon objects, which keep their
    /// current state.
    /// </summary>
    public static void ShowSpriteRenderers(Transform t)
    {
        Transform[] list = t.GetComponentsInChildren<Transform>();

        foreach (Transform _t in list)
        {
            if (_t.GetComponent<SpriteRenderer>() != null)
            {
                if (_t.name != "ReloadIconInner" && _t.name != "ReloadIconOuter")
                {
                    _t.GetComponent<SpriteRenderer>().enabled = true;
                }
            }
        }
    }

    /// <summary>
    /// The value is written to sortingOrder on each SpriteRenderer, not to the sorting layer. For
    /// example, 10 draws these sprites above sprites with a lower order in the same layer.
    /// </summary>
    public static void ChangeSortingLayer(Transform t, int layer)
    {

        Transform[] list = t.GetComponentsInChildren<Transform>();

        foreach (Transform _t in list)
        {

            if (_t.GetComponent<SpriteRenderer>() != null)
            {
                _t.GetComponent<SpriteRenderer>().sortingOrder = layer;
            }
        }
    }


}
