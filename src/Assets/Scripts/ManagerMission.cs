/*
 * Manages the mission screen, a row of PanelMission pages that all slide sideways together. iPanel
 * counts the page shown, from 1 to numPanel. Entering restarts background music, hides the top
 * panel, resets the deploy buttons and refreshes every page's mission buttons from the saved
 * record; leaving shows the top panel again.
 */
using UnityEngine;

using System.Collections.Generic;

public class ManagerMission : MonoBehaviour
{
    public ManagerGeneral mGeneral;

    public PanelRate panelRate;
    public List<Transform> panelList;
    public int numPanel;
    public int iPanel;

    public void Awake()
    {
        GameObject objectManager = GameObject.Find("ManagerGeneral");
        mGeneral = objectManager.gameObject.GetComponent<ManagerGeneral>();
        numPanel = 2;
        iPanel = 1;
    }

    void Start()
    {
        foreach (Transform t in panelList)
        {
            t.GetComponent<PanelMission>().RefreshMissionButtonFromRecord();
        }
    }

    // Update is called once per frame

    void Update()
    {
    }

    public void OnMoveLeft()
    {
        // Moves only when not on the last page and only while the panels are at rest. The first
        // panel's isMoving stands for all of them because they move together. For example, with
        // numPanel 2, one move from page 1 reaches page 2 and further calls do nothing.
        if (iPanel < numPanel)
        {
            if (!panelList[0].GetComponent<PanelMission>().isMoving)
            {
                foreach (Transform t in panelList)
                {
                    t.GetComponent<PanelMission>().OnMoveLeft();
                }
                iPanel++;
            }
        }
    }

    public void OnMoveRight()
    {
        if (iPanel > 1)
        {
            if (!panelList[0].GetComponent<PanelMission>().isMoving)
            {
                foreach (Transform t in panelList)
                {
                    t.GetComponent<PanelMission>().OnMoveRight();
                }
                iPanel--;
            }
        }
    }



    public void OnInitialize()
    {
        mGeneral.BGMusic.Play();

        mGeneral.panelTop.gameObject.SetActive(false);
        mGeneral.panelDeploy.AllButtonBackToInitialPosition();


        foreach (Transform t in panelList)
        {
            t.GetComponent<PanelMission>().RefreshMissionButtonFromRecord();
        }
    }

    public void OnFinalize()
    {
        mGeneral.panelTop.gameObject.SetActive(true);
    }
}
