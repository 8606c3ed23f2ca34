/*
 * Reads the in-level touch buttons. Update turns restart, pause and help releases into
 * PauseControl calls, and the hold and hit accessors let other code poll the riding buttons each
 * frame.
 */
using UnityEngine;

public class HudInputManager : MonoBehaviour 
{
	public static HudInputManager Instance;
	
	public TouchButtonLogic restartButton;
	public TouchButtonLogic pauseButton;
	public TouchButtonLogic helpButton;
	public TouchButtonLogic OptionsBroadPhase;
	
	public TouchButtonLogic pedalButton;
	public TouchButtonLogic spinButton;
	
	public TouchButtonLogic hopButton;

	public GameObject feebleButton;
	public GameObject smithButton;

	TouchButtonLogic smithButtonLogic;
	TouchButtonLogic feebleButtonLogic;
	
	// Use this for initialization
	void Start () 
	{
		Instance = this;
		// The smith and feeble logic sit on children of the assigned objects, so they are looked
		// up once here.
		smithButtonLogic = smithButton.GetComponentInChildren<TouchButtonLogic> ();
		feebleButtonLogic = feebleButton.GetComponentInChildren<TouchButtonLogic> ();
	}
	// Update is called once per frame
	void Update () 
	{
		// Menu buttons are checked only on frames when OptionsBroadPhase reports a release. At
		// most one of them acts per frame, with restart checked first.
		if (OptionsBroadPhase.IsReleased () == true)
		{
			if (restartButton.IsReleased () == true)
			{
				// Restart is ignored during the first 0.3 s after the level loads.
				if (Time.timeSinceLevelLoad > 0.3f)
				{
					PauseControl.Instance.Restart();
				}
			}
			else if (pauseButton.IsReleased () == true)
			{
				if (!PauseControl.Instance.IsPaused())
				{	
					PauseControl.Instance.Pause();
				}
				else
				{
					PauseControl.Instance.Resume();
				}
			}
			
			else if (helpButton.IsReleased () == true)
			{
				PauseControl.Instance.ShowHelp(true);
			}
		}
	}
	public bool PedalButtonHold ()
	{
		return pedalButton.IsHeld ();
	}
	public bool SpinButtonHold ()
	{
		return spinButton.IsHeld ();
	}
	public bool HopButtonHold ()
	{
		return hopButton.IsHeld ();
	}
	public bool HopButtonHit ()
	{
		return hopButton.IsHit ();
	}
	public bool SmithButtonHold ()
	{
		return smithButtonLogic.IsHeld ();
	}
	public bool FeebleButtonHold ()
	{
		return feebleButtonLogic.IsHeld ();
	}
}
