/*
 * Runs the level-up screen between battles. On entry it opens the doors, switches to background
 * music, puts the deploy panel into its level-up layout and, after a short pause, checks which
 * soldiers have become available. Each newly available soldier is introduced once in a slide-in
 * panel showing a demo copy of its template, and PlayerPrefs remembers the introduction. The start
 * button closes the doors and asks ManagerGeneral to switch to gameplay two seconds later, and
 * OnFinalize hides the buttons used only on this screen.
 */
using UnityEngine;
using UnityEngine.UI;


public class ManagerLevelup : MonoBehaviour
{
    public ManagerGeneral mGeneral;

    public PanelSoldierThumb panelSoldierThumb;
    public PanelSkillThumb panelSkillThumb;
    public PanelNewSoldier panelNewSoldier;

    void Awake()
    {
        // The reference is looked up by object name on wake, replacing whatever the inspector
        // assigned.
        GameObject objectManager = GameObject.Find("ManagerGeneral");
        mGeneral = objectManager.GetComponent<ManagerGeneral>();
    }

    // Use this for initialization

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void OnClickStartNext()
    {
        this.mGeneral.OnCloseDoor();
        // The 2 second delay lets the doors close before the screens swap.
        this.mGeneral.OnChangeState(ManagerGeneral.State.Gameplay, 2f);

        //if in tutorial
        if (mGeneral.panelTutorial.isInTutorial)
        {
            mGeneral.panelTutorial.StartTutorial(PanelTutorial.Step.CompleteTutLevelup);
        }

    }

    public void OnIntroduceNewSoldier(Transform newSoldier)
    {

        panelNewSoldier.gameObject.SetActive(true);
        panelNewSoldier.OnSlideIn();

        Transform _newSoldier = Instantiate(newSoldier);
        _newSoldier.GetComponent<Soldier>().ChangeState(Soldier.State.Demo);
        _newSoldier.parent = panelNewSoldier.transform;
        _newSoldier.localPosition = new Vector3(-200, -20, -1.5f);

        // The copy starts with hidden renderers because its template was hidden, so they are
        // switched back on and given sorting order 10.
        ManagerGeneral.ShowSpriteRenderers(_newSoldier);
        ManagerGeneral.ChangeSortingLayer(_newSoldier, 10);

        panelNewSoldier.soldier = _newSoldier;
        panelNewSoldier.textDes.GetComponent<Text>().text = _newSoldier.GetComponent<Soldier>().description;
        panelNewSoldier.textPara.GetComponent<Text>().text = _newSoldier.GetComponent<Soldier>().parameter;
        panelNewSoldier.textSpecial.GetComponent<Text>().text = _newSoldier.GetComponent<Soldier>().specialAbility;

    }

    public void DetectNewSoldierIntroduction()
    {

        foreach (ButtonSoldierThumb b in panelSoldierThumb.thumbList)
        {
            // A thumb becomes visible once the mission index reaches the soldier's levelToIntro.
            // For example, with iMission 3 and levelToIntro 3, it is shown.
            if (mGeneral.iMission >= b.soldier.GetComponent<Soldier>().levelToIntro)
            {
                b.gameObject.SetActive(true);

                // The introduce flag is stored per soldier name, so each soldier is introduced
                // once across sessions until the prefs are cleared.
                if (PlayerPrefs.GetInt("introduce" + b.soldier.GetComponent<Soldier>().name.ToString(), 0) == 0)
                {
                    OnIntroduceNewSoldier(b.soldier);
                    PlayerPrefs.SetInt("introduce" + b.soldier.GetComponent<Soldier>().name.ToString(), 1);

                    // These two soldiers are moved to a different height after the shared position
                    // set in OnIntroduceNewSoldier.
                    if (b.soldier.gameObject.name == "Sandbag")
                    {
                        panelNewSoldier.soldier.localPosition = new Vector3(-200, 80, -1.5f);
                    }
                    if (b.soldier.gameObject.name == "Sniper")
                    {
                        panelNewSoldier.soldier.localPosition = new Vector3(-200, 40, -1.5f);
                    }
                }
            }
        }
    }

    public void OnInitialize()
    {


        mGeneral.OnOpenDoor();

        // Background music is restarted, and gameplay music stopped, only when background music is
        // not already playing.
        if (!mGeneral.BGMusic.isPlaying)
        {
            mGeneral.BGMusic.Play();
            mGeneral.gameplayMusic.Stop();
        }


        mGeneral.panelDeploy.GetReadyForLevelup();


        mGeneral.panelDeploy.buttonAssemble.gameObject.SetActive(true);
        mGeneral.panelDeploy.buttonStartNext.gameObject.SetActive(true);
        mGeneral.panelTop.UpdateNumBadge();
        mGeneral.panelTop.UpdateNumCoin();
        mGeneral.panelTop.buttonTopPurchase.gameObject.SetActive(true);


        // Detection waits 1.5 seconds, after the doors have started opening.
        Invoke("DetectNewSoldierIntroduction", 1.5f);
    }

    public void OnFinalize()
    {
        mGeneral.panelDeploy.buttonAssemble.gameObject.SetActive(false);
        mGeneral.panelDeploy.buttonStartNext.gameObject.SetActive(false);
        mGeneral.panelTop.buttonTopPurchase.gameObject.SetActive(false);



        // A soldier left in the skill panel is hidden and silenced, then unloaded from the panel
        // by passing null.
        if (panelSkillThumb.soldier != null)
        {
            ManagerGeneral.HideSpriteRenderers(panelSkillThumb.soldier.transform);
            panelSkillThumb.soldier.ChangeState(Soldier.State.Silent);
            panelSkillThumb.LoadSoldierAndSkill(null);
        }

    }
}
