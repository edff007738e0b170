/*
 * Controls the deploy bar, which slides between a hidden and a shown position and holds the
 * ButtonDeploy slots. While the panel moves, the base class animation supplies pCurrent. On
 * arrival the panel snaps to its target and, when shown, recomputes each button's normal and
 * raised positions. Saved unlocks are applied at start. GetReadyForGameplay and GetReadyForLevelup
 * switch the slots between their battle and level-up appearance.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections.Generic;

public class PanelDeploy : AnimatedObject
{
    public ManagerGeneral mGeneral;
    public PanelUnlock panelUnlock;
    public PanelNotEnough panelNotEnough;
    public PanelShop panelShop;

    public Transform buttonDeployRemove;
    public Transform buttonAssemble;
    public Transform buttonStartNext;

    public List<Transform> buttonList;

    public Sprite buttonDeployEmpty;
    public Sprite buttonDeployLock;
    public Sprite buttonDeployHighlight;

    public Transform BGMask;

    public float buttonLocalY;

    public Vector3 pHide;
    public Vector3 pShow;

    public bool isShowing;

    public AudioSource audioError;

    public override void Awake()
    {
        base.Awake();
        GameObject objectManager = GameObject.Find("ManagerGeneral");
        mGeneral = objectManager.GetComponent<ManagerGeneral>();

        // Both positions share x and differ only in y: hidden at -0.8, shown at 0.6.
        pHide = new Vector3(-0.5f, -0.8f, 1);
        pShow = new Vector3(-0.5f, 0.6f, 1);

        transform.localPosition = new Vector3(pHide.x, pHide.y, 1);
    }

    // Use this for initialization

    public override void Start()
    {
        base.Start();

        // Every button is given the first button's y in OnFinishMoving.
        this.buttonLocalY = this.buttonList[0].localPosition.y;

        foreach (Transform t in this.buttonList)
        {
            // A slot is unlocked at start when its key, built from the button index, holds the
            // string TRUE.
            if (PlayerPrefs.GetString("ButtonDeployUnlock" + t.GetComponent<ButtonDeploy>().buttonIndex.ToString(), "FALSE") == "TRUE")
            {
                t.GetComponent<ButtonDeploy>().Unlock();
            }
        }
    }


    // Update is called once per frame

    public override void Update()
    {
        base.Update();

        if (isMoving)
        {
            // Only x and y follow the animation; z is kept.
            transform.position = new Vector3(this.pCurrent.x, this.pCurrent.y, transform.position.z);
        }
    }

    public override void OnFinishMoving()
    {
        base.OnFinishMoving();

        if (isShowing)
        {
            transform.localPosition = new Vector3(this.pShow.x, this.pShow.y, 0.5f);

            foreach (Transform t in buttonList)
            {
                t.localPosition = new Vector3(t.localPosition.x, buttonLocalY, t.localPosition.z);
                // The normal position is read in world space after the y reset, and the highlight
                // position lies 0.4 units higher.
                t.GetComponent<ButtonDeploy>().pNormal = t.position;
                t.GetComponent<ButtonDeploy>().pHighlight = t.GetComponent<ButtonDeploy>().pNormal + new Vector2(0f, 0.4f);
            }
        }

        else
        {
            transform.localPosition = new Vector3(this.pHide.x, this.pHide.y, 0.5f);
        }


        buttonDeployRemove.GetComponent<ButtonDeployRemove>().Initialize();
    }

    public void OnShowPanel()
    {
        StartMoving(pHide, pShow, 0.3f, true);
        isShowing = true;

        // On mission 2, the sub-tutorial starts each time the panel opens, until CompleteSubM is
        // saved as something other than FALSE.
        if (mGeneral.iMission == 2)
        {
            if (PlayerPrefs.GetString("CompleteSubM", "FALSE") == "FALSE")
            {
                mGeneral.panelTutorial.StartTutorial(PanelTutorial.Step.LetsDeploySubM);
            }
        }
    }

    public void OnHidePanel()
    {
        StartMoving(pShow, pHide, 0.3f, true);
        isShowing = false;
    }

    public void OnClick(int index)
    {
        // index is 1-based, so 1 maps to buttonList[0].
        buttonList[index - 1].GetComponent<ButtonDeploy>().OnClick();
    }

    public void AllButtonBackToInitialPosition()
    {
        foreach (Transform t in this.buttonList)
        {
            if (t.GetComponent<ButtonDeploy>().isHighlightedInGame)
            {
                t.GetComponent<ButtonDeploy>().isHighlightedInGame = false;
                // Raised buttons drop back to their stored normal position at z 0.4.
                t.position = new Vector3(t.GetComponent<ButtonDeploy>().pNormal.x, t.GetComponent<ButtonDeploy>().pNormal.y, 0.4f);
            }
        }
    }

    public void OnClickButtonIAP()
    {
        panelShop.gameObject.SetActive(true);
        panelShop.OnSlideInDelay(0.1f);
    }


    
    public void GetReadyForGameplay()
    {
        foreach (Transform t in buttonList)
        {
            // For battle, lock overlays are hidden, highlighted slots get OnRemove and lose their
            // image, empty slots lose their image, and any in-game highlight is toggled off.
            if (t.GetComponent<ButtonDeploy>().state == ButtonDeploy.State.Locked)
            {
                t.GetComponent<ButtonDeploy>().unlockParent.gameObject.SetActive(false);
            }
            if (t.GetComponent<ButtonDeploy>().state == ButtonDeploy.State.Highlighed)
            {
                t.GetComponent<ButtonDeploy>().OnRemove();
                t.GetComponent<Image>().enabled = false;
            }
            if (t.GetComponent<ButtonDeploy>().state == ButtonDeploy.State.Empty)
            {
                t.GetComponent<Image>().enabled = false;
            }
            if (t.GetComponent<ButtonDeploy>().isHighlightedInGame)
            {
                t.GetComponent<ButtonDeploy>().OnToggleHighlightInGame();
            }
        }
    }

    public void GetReadyForLevelup()
    {
        foreach (Transform t in buttonList)
        {
            // The level-up counterpart brings back lock overlays and empty-slot images and also
            // toggles off in-game highlights.
            if (t.GetComponent<ButtonDeploy>().state == ButtonDeploy.State.Locked)
            {
                t.GetComponent<ButtonDeploy>().unlockParent.gameObject.SetActive(true);
            }

            if (t.GetComponent<ButtonDeploy>().state == ButtonDeploy.State.Empty)
            {
                t.GetComponent<Image>().enabled = true;
            }
            if (t.GetComponent<ButtonDeploy>().isHighlightedInGame)
            {
                t.GetComponent<ButtonDeploy>().OnToggleHighlightInGame();
            }
        }
    }
}
