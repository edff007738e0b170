/*
 * Button that shows the deploy panel and hides its holder when clicked. During the tutorial it
 * acts only at the Assemble step, where it first advances the tutorial to StartBattle. While
 * moving, it applies the inherited pCurrent to its position.
 */
using UnityEngine;

public class ButtonAssemble : AnimatedObject {

	public PanelDeploy panelDeploy;
	public Transform holder;

	public override void Awake()
	{
		base.Awake();
	}
	
	public override void Start()
	{
		base.Start();
	}
	
	public override void Update()
	{
		base.Update();
		
		if(isMoving)
		{
			transform.position = new Vector3(pCurrent.x, pCurrent.y, transform.position.z);
		}
	}
	
	public void OnClick()
	{
		// process tutorial actions
		if(panelDeploy.mGeneral.panelTutorial.isInTutorial)
		{
			// click to proceed
			if(panelDeploy.mGeneral.panelTutorial.step == PanelTutorial.Step.Assemble)
			{
				panelDeploy.mGeneral.panelTutorial.StartTutorial(PanelTutorial.Step.StartBattle);
				
				panelDeploy.OnShowPanel();
				
				OnHide();
			}
		}
		// normal action
		else
		{
			panelDeploy.OnShowPanel();
			
			OnHide();
		}
	}
	
	public void OnHide()
	{
		// Deactivates the holder rather than this object, so everything under that holder
		// disappears together.
		holder.gameObject.SetActive(false);
	}
}
