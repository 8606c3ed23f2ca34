/*
 * Drives a bike rigid body and its legacy Animation clips from the state the Motion component
 * reports. FixedUpdate applies the physics for the current state: air spin and lean, balance
 * torque, and yaw snapping on landing. Update picks idle, balance and impact animations and runs
 * the hop sequence: PreformHopTrick starts enumPreload when the mobile joystick is held,
 * enumPreload marks the hop ready or fires a quick hop, and a later PreformHopTrick call launches
 * a snap or a trick coroutine by joystick ID. The flags runningTrick, pedaling and
 * isRunningBalaceTrick are shared between per-frame methods and long-running coroutines, which
 * clear them when they finish. Landing with the wrong heading, tilting too far on the ground, or
 * touching down mid-trick calls RagDollManager.Instance.Bail.
 */
using UnityEngine;
using System.Collections;

public class PhysicsAnimation : MonoBehaviour 
{
	
	//physics vars
	public float hopForce;
	/// <summary>
	/// Impulse used instead of hopForce when the joystick is let go before the preload clip ends
	/// and no trick was picked.
	/// </summary>
	public float quickHopForce;
	public float pedalForce;
	public float maxPedalSpeed;
	public float spinSpeed;
	public float fastSpinSpeed;
	public float spinHelpSpeed;
	/// <summary>
	/// Tolerance in degrees used in two places: on landing, yaw must lie within it of 180 (moving
	/// forwards) or 0 (moving backwards), and in SpinHelp a spin total within it of 180 or 360
	/// counts as complete.
	/// </summary>
	public float SpinSnapMargin;
	public float spinMaxVel;
	/// <summary>
	/// Air spin rate in degrees per second, applied each physics step by Spin; zeroed on entering
	/// any ground or balance state, and set to spinImpulseValue by Hop when spin is held at
	/// take-off.
	/// </summary>
	public float currentSpinVel;
	public float spinAcc;
	public float spinImpulseValue;
	public float minReturnControllerValue;
	public float flipSpeed;
	public float flipReturnSpeed;
	public float toothLeanSpeed;
	public float iceLeanSpeed;
	public float mannyLeanSpeed;
	public float noseyLeanSpeed;
	
	/// <summary>
	/// Angle between the ground normal and the bike's up axis from which manny and ice balance
	/// torque applies; below it a fixed set-down torque rolls the bike back.
	/// </summary>
	public float mannyStartAngle;
	public float mannyMinTorque;
	public float mannyMaxTorque;
	public float mannySetDownTorque;
	
	/// <summary>
	/// Same threshold for nosey and tooth, paired with noseySetDownTorque.
	/// </summary>
	public float noseyStartAngle;
	public float noseyMinTorque;
	public float noseyMaxTorque;
	public float noseySetDownTorque;
	
	public float iceMinTorque;
	public float iceMaxTorque;
	
	public float toothMinTorque;
	public float toothMaxTorque;
	
	/// <summary>
	/// True while enumPedalRE runs; InitialPedal checks it so only one pedal coroutine runs at a
	/// time.
	/// </summary>
	private bool pedaling;
	
	//anim vars
	public int pedalLayer = 1;
	public int impactLayer = 3;
	public int trickLayer = 2;
	public int preloadLayer = 2;
	public int mannyLayer = 2;
	public float idleFadeSpeed;
	
	/// <summary>
	/// Ground angles between noseyMinAngle and noseyMaxAngle map linearly onto the nosey clip's
	/// normalized time 0..1 in enumNosey; the manny fields below do the same for enumManny.
	/// </summary>
	public float noseyLerpSpeed = 5;
	public int noseyMaxAngle = 45;
	public int noseyMinAngle = 10;
	
	public float mannyLerpSpeed = 5;
	public int mannyMaxAngle = 45;
	public int mannyMinAngle = 10;
	public int mannyReturnSpeed = 6;
	public int mannyEnterSpeed = 8;
	public int SpinTwistSpeed = 8;
	public int noseImpactSpeed = 8;
	public int tailImpactSpeed = 8;
	
	public float snapRegSpeed;
	
	/// <summary>
	/// Trick IDs are compared with MobileJoyStick.GetCurrentID, where -1 means no trick; each ID
	/// has a playback speed and, for held tricks, a speed for the reverse clip.
	/// </summary>
	public int turnDownID = 1;
	public float turnDownSpeed = 4;
	public float turnDownSpeedRev = 4;
	public int tBogID = 6;
	public float tBogSpeed = 4;
	public float tBogSpeedRev = 4;
	public int tuckID = 7;
	public float tuckHopSpeed = 4;
	public float tuckHopSpeedRev = 4;
	public int tableID = 8;
	public float tableHopSpeed = 4;
	public float tableHopSpeedRev = 4;
	public int whipID = 2;
	public float whipSpeed = 4;
	public int barSpinID = 3;
	public float barSpinSpeed = 4;
	public int superID = 4;
	public float superSpeed = 4;
	public float superSpeedRev = 4;
	public int crankID = 5;
	public float crankSpeed = 4;
	/// <summary>
	/// Minimum seconds after enumSnap before PreformHopTrick will start another preload.
	/// </summary>
	public float snapIntervalTime = 0.2f;
	public float preloadIdleSpeed;
	public int spinTwistLayer = 5;
	
	public float minTilt = 0.2f;
	
	/// <summary>
	/// Pause after the kick clip, when pedalling stops during it, before the reverse pedal clip
	/// plays.
	/// </summary>
	public float pedalKickHoldTime = 0.5f;
	public float minBackPedalSpeed = 2;
	public int pedaRevSpeed = 7;
	public float pedalSpeedMin = 4;
	public float pedalSpeedMax = 12;
	public int maxPedalVel = 8;
	
	private float pedalSpeed = 5;
	
	// anims
	public AnimationState pedal1;
	public AnimationState pedal2;
	public AnimationState pedal3;
	public AnimationState pedal4;
	public AnimationState pedalKick;
	public AnimationState pedalRev;
	public AnimationState pedalSwitchedRev;
	public AnimationState idleGround;
	public AnimationState idleFakie;
	public AnimationState spinTwist;
	public AnimationState noseImpact;
	public AnimationState tailImpact;
	public AnimationState preLoadReg;
	public AnimationState snapReg;
	public AnimationState superHop;
	public AnimationState turnDownHop;
	public AnimationState tBogHop;
	public AnimationState whipHop;
	public AnimationState barSpinHop;
	public AnimationState crankHop;
	public AnimationState tuckHop;
	public AnimationState tableHop;
	
	public AnimationState superHopRev;
	public AnimationState turnDownHopRev;
	public AnimationState tBogHopRev;
	public AnimationState whipHopRev;
	public AnimationState barSpinHopRev;
	public AnimationState crankHopRev;
	public AnimationState tuckHopRev;
	public AnimationState tableHopRev;
	
	public AnimationState nosey;
	public AnimationState manny;
	
	public AnimationState noseyReturn;
	public AnimationState mannyReturn;
	public AnimationState mannyEnter;
	
	private Motion motion;
	private JoyStick controller;
	public MobileJoyStick mobileJoyStick;
	private Rigidbody myBody;
	private Transform myTransform;
	
	/// <summary>
	/// Set by Kill; gates the bodies of FixedUpdate and Update.
	/// </summary>
	private bool isDead = false;
	
	/// <summary>
	/// Set with eReadyToSnap by enumPreload and consumed by PreformHopTrick so one ready state
	/// fires one hop; HopResetTimer sets it true again.
	/// </summary>
	private bool isHopping = false;
	private bool tailImpacting = false;
	private bool noseImpacting = false;
	
	private bool spinDoubleTap = false;
	private int spinTaps = 0;
	
	/// <summary>
	/// Time.time of the last enumSnap, compared against snapIntervalTime.
	/// </summary>
	private float lastTimeSnapped = 0;
	
	/// <summary>
	/// Holds the Time.time at which RunTrickByID started the current trick, read by
	/// CheckTrickingBail.
	/// </summary>
	private float timeSinceStartedTrick = 0;
	private bool runningTrick = false;
	
	private bool hasAddedHopForce = false;
	/// <summary>
	/// Time.time of the last impulse Hop applied; Hop refuses another within 0.6 s.
	/// </summary>
	private float timeSinceLastHopForce;
	private bool isSpinning;
	/// <summary>
	/// Keeps enumNosey or enumManny looping; set by NoseyAnim and MannyAnim, cleared by UpdateState
	/// when the bike leaves a balance group for a state other than air.
	/// </summary>
	private bool isRunningBalaceTrick;
	
	/// <summary>
	/// Trick picked on the joystick during preload, or -1; RunTrickByID resets it to -1 before
	/// dispatching so the next preload starts with no trick.
	/// </summary>
	private int trickID = -1;
	public HudInputManager hudInput;
	
	/// <summary>
	/// eIdle waits for the joystick, ePreloading covers the running enumPreload, and eReadyToSnap
	/// lasts until PreformHopTrick fires the hop.
	/// </summary>
	public enum ePreTrickState
	{
		eIdle,
		ePreloading,
		eReadyToSnap,
	}
	ePreTrickState preTrickState;
	
	/// <summary>
	/// Holds the Motion query that matched last in FixedUpdate; compared with lastState to raise
	/// eEnter and read by enumSnap.
	/// </summary>
	public enum eState
	{
		eGrounded,
		eAir,
		eManny,
		eNosey,
		eIce,
		eTooth,
		eDoublePegs,
		eSmith,
		eFeeble,
	}
	eState currentState;
	eState lastState = eState.eGrounded;
	
	/// <summary>
	/// eEnter marks a fresh state: UpdateState sets it, every FixedUpdate before the next Update
	/// and that Update see it, and Update then sets eIdle.
	/// </summary>
	public enum eEvent
	{
		eEnter,
		eIdle,
		eExit,
	}
	eEvent currentEvent;
	eEvent lastEvent = eEvent.eEnter;
	
	/// <summary>
	/// Caches components and configures each animation state: clips that hold a pose use
	/// ClampForever, one-shot clips use Once, and the preload and impact clips are additive so they
	/// layer on top of the idle pose.
	/// </summary>
	void Start ()
	{
		preTrickState = ePreTrickState.eIdle;
		currentEvent = eEvent.eEnter;
		lastEvent = eEvent.eEnter;
		currentState = eState.eGrounded;
		lastState = eState.eGrounded;
		motion = GetComponent<Motion>();
		controller = GetComponent<JoyStick>();
		myBody = GetComponent<Rigidbody>();
		myTransform = transform;
		
		idleGround = animation["idleGround"];
		idleGround.wrapMode = WrapMode.Loop;
		idleGround.layer = 0;
		idleFakie = animation["idleFakie"];
		idleFakie.wrapMode = WrapMode.Loop;
		idleFakie.layer = 0;
		spinTwist = animation["spinTwist"];
		spinTwist.wrapMode = WrapMode.ClampForever;
		spinTwist.layer = spinTwistLayer;
		preLoadReg = animation["preLoadReg"];
		preLoadReg.layer = preloadLayer;
		preLoadReg.blendMode = AnimationBlendMode.Additive;
		preLoadReg.wrapMode = WrapMode.ClampForever;
		tailImpact = animation["tailImpact"];
		tailImpact.layer = impactLayer;
		tailImpact.blendMode = AnimationBlendMode.Additive;
		tailImpact.wrapMode = WrapMode.Once;
		noseImpact = animation["noseImpact"];
		noseImpact.layer = impactLayer;
		noseImpact.blendMode = AnimationBlendMode.Additive;
		noseImpact.wrapMode = WrapMode.Once;
		pedal1 = animation["pedal1"];
		pedal1.wrapMode = WrapMode.ClampForever;
		pedal1.layer = pedalLayer;
		pedal2 = animation["pedal2"];
		pedal2.wrapMode = WrapMode.ClampForever;
		pedal2.layer = pedalLayer;
		pedal3 = animation["pedal3"];
		pedal3.wrapMode = WrapMode.ClampForever;
		pedal3.layer = pedalLayer;
		pedal4 = animation["pedal4"];
		pedal4.wrapMode = WrapMode.ClampForever;
		pedal4.layer = pedalLayer;
		pedalKick = animation["pedalKick"];
		pedalKick.wrapMode = WrapMode.ClampForever;
		pedalKick.layer = pedalLayer;
		pedalRev = animation["pedalRev"];
		pedalRev.wrapMode = WrapMode.Once;
		pedalRev.layer = pedalLayer;
		pedalSwitchedRev = animation["pedalSwitchedRev"];
		pedalSwitchedRev.wrapMode = WrapMode.Once;
		pedalSwitchedRev.layer = pedalLayer;
		snapReg = animation["snapReg"];
		snapReg.wrapMode = WrapMode.Once;
		snapReg.speed = snapRegSpeed;
		snapReg.layer = 2;
		superHop = animation["superHop"];
		superHop.wrapMode = WrapMode.ClampForever;
		superHop.speed = snapRegSpeed;
		superHop.layer = trickLayer;
		superHopRev = animation["superHopRev"];
		superHopRev.wrapMode = WrapMode.Once;
		superHopRev.speed = snapRegSpeed;
		superHopRev.layer = trickLayer;
		turnDownHop = animation["turnDownHop"];
		turnDownHop.wrapMode = WrapMode.ClampForever;
		turnDownHop.blendMode = AnimationBlendMode.Blend;
		turnDownHop.speed = snapRegSpeed;
		turnDownHop.layer = trickLayer;
		turnDownHopRev = animation["turnDownHopRev"];
		turnDownHopRev.wrapMode = WrapMode.Once;
		turnDownHopRev.blendMode = AnimationBlendMode.Blend;
		turnDownHopRev.speed = snapRegSpeed;
		turnDownHopRev.layer = trickLayer;
		tBogHop = animation["tBogHop"];
		tBogHop.wrapMode = WrapMode.ClampForever;
		tBogHop.speed = snapRegSpeed;
		tBogHop.layer = trickLayer;
		tBogHopRev = animation["tBogHopRev"];
		tBogHopRev.wrapMode = WrapMode.Once;
		tBogHopRev.speed = snapRegSpeed;
		tBogHopRev.layer = trickLayer;
		tuckHop = animation["tuckHop"];
		tuckHop.wrapMode = WrapMode.ClampForever;
		tuckHop.speed = snapRegSpeed;
		tuckHop.layer = trickLayer;
		tuckHopRev = animation["tuckHopRev"];
		tuckHopRev.wrapMode = WrapMode.Once;
		tuckHopRev.speed = snapRegSpeed;
		tuckHopRev.layer = trickLayer;
		tableHop = animation["tableHop"];
		tableHop.wrapMode = WrapMode.ClampForever;
		tableHop.speed = snapRegSpeed;
		tableHop.layer = trickLayer;
		tableHopRev = animation["tableHopRev"];
		tableHopRev.wrapMode = WrapMode.Once;
		tableHopRev.speed = snapRegSpeed;
		tableHopRev.layer = trickLayer;
		barSpinHop = animation["barSpinHop"];
		barSpinHop.wrapMode = WrapMode.Once;
		barSpinHop.speed = snapRegSpeed;
		barSpinHop.layer = trickLayer;
		whipHop = animation["whipHop"];
		whipHop.wrapMode = WrapMode.Once;
		whipHop.speed = snapRegSpeed;
		whipHop.layer = trickLayer;
		crankHop = animation["crankHop"];
		crankHop.wrapMode = WrapMode.Once;
		crankHop.speed = snapRegSpeed;
		crankHop.layer = trickLayer;
		// nosey and manny get speed 0 so their pose comes from writing normalizedTime in enumNosey
		// and enumManny rather than from playback.
		nosey = animation["nosey"];
		nosey.wrapMode = WrapMode.ClampForever;
		nosey.speed = 0;
		nosey.layer = mannyLayer;
		manny = animation["manny"];
		manny.wrapMode = WrapMode.ClampForever;
		manny.speed = 0;
		manny.layer = mannyLayer;
		noseyReturn = animation["noseyReturn"];
		noseyReturn.wrapMode = WrapMode.Once;
		noseyReturn.speed = mannyReturnSpeed;
		noseyReturn.layer = mannyLayer;
		mannyReturn = animation["mannyReturn"];
		mannyReturn.wrapMode = WrapMode.Once;
		mannyReturn.speed = mannyReturnSpeed;
		mannyReturn.layer = mannyLayer;
		mannyEnter = animation["mannyEnter"];
		mannyEnter.wrapMode = WrapMode.Once;
		mannyEnter.speed = mannyReturnSpeed;
		mannyEnter.layer = mannyLayer;
	}
	
	/// <summary>
	/// Order matters: UpdateState first turns a state change recorded in the previous step into
	/// eEnter, then each true Motion query overwrites currentState, so when several hold the last
	/// one checked wins, e.g. grounded or air override feeble, smith, ice, tooth and double pegs.
	/// The enter handlers run for whichever branches match in that step.
	/// </summary>
	void FixedUpdate()
	{
		if(!isDead)
		{
			UpdateState();
			
			if(motion.IsFeeble())
			{
				currentState = eState.eFeeble;
				
				if(currentEvent == eEvent.eEnter)
				{
					currentSpinVel = 0;
					isSpinning = false;
					// On first contact the heading must be within SpinSnapMargin of 180 going
					// forwards or 0 going backwards; CheckAndSetYRot snaps it exactly, otherwise
					// the rider bails.
					if(!CheckAndSetYRot())
					{
						RagDollManager.Instance.Bail();
					}
				}
			}
			
			if(motion.IsSmith())
			{
				currentState = eState.eSmith;
				
				if(currentEvent == eEvent.eEnter)
				{
					currentSpinVel = 0;
					isSpinning = false;
					if(!CheckAndSetYRot())
					{
						RagDollManager.Instance.Bail();
					}
				}
			}
			
			if(motion.IsIce())
			{
				currentState = eState.eIce;
				
				if(currentEvent == eEvent.eEnter)
				{
					currentSpinVel = 0;
					isSpinning = false;
					
					if(!CheckAndSetYRot())
					{
						RagDollManager.Instance.Bail();
					}
				}
				
				// Ice reuses the manny threshold and set-down torque: at or beyond mannyStartAngle
				// the stick controls balance, otherwise mannySetDownTorque, scaled by the step
				// length, turns the bike about its local X axis.
				if(Vector3.Angle(motion.GetGroundNormal(), myTransform.up) >= mannyStartAngle)
				{
					IceBalance();
				}
				else
				{
					myBody.AddRelativeTorque(mannySetDownTorque * Time.fixedDeltaTime, 0, 0);
				}
			}
			
			else if(motion.IsTooth())
			{
				currentState = eState.eTooth;
				
				if(currentEvent == eEvent.eEnter)
				{
					currentSpinVel = 0;
					isSpinning = false;
					
					if(!CheckAndSetYRot())
					{
						RagDollManager.Instance.Bail();
					}
				}
				
				if(Vector3.Angle(motion.GetGroundNormal(), myTransform.up) >= noseyStartAngle)
				{
					ToothBalance();
				}
				else
				{
					// The set-down torque is negated here, the opposite direction to the manny and
					// ice case.
					myBody.AddRelativeTorque(-noseySetDownTorque * Time.fixedDeltaTime, 0, 0);
				}
			}
			
			else if(motion.IsDoublePegs())
			{
				currentState = eState.eDoublePegs;
				
				if(currentEvent == eEvent.eEnter)
				{
					currentSpinVel = 0;
					isSpinning = false;
					if(!CheckAndSetYRot())
					{
						RagDollManager.Instance.Bail();
					}
				}
			}
			
			if(motion.IsGrounded())
			{
				currentState = eState.eGrounded;
				
				if(currentEvent == eEvent.eEnter)
				{
					currentSpinVel = 0;
					isSpinning = false;
					// Centre of mass is reset to the body origin on entering the ground and the
					// air.
					myBody.centerOfMass = Vector3.zero;
					if(!CheckAndSetYRot())
					{
						RagDollManager.Instance.Bail();
					}
					
				}
			}
			
			else if(motion.IsAir())
			{
				currentState = eState.eAir;
				
				if(currentEvent == eEvent.eEnter)
				{
					myBody.centerOfMass = Vector3.zero;
				}
				
				// In the air, Spin handles yaw from the spin button and Lean pitches the bike from
				// the stick at flipSpeed.
				Spin();
				Lean(flipSpeed);
			}
			
			else if(motion.IsManny())
			{
				currentState = eState.eManny;
				
				if(currentEvent == eEvent.eEnter)
				{
					currentSpinVel = 0;
					isSpinning = false;
					// Manny entry clears all angular velocity; ice, tooth and nosey only clear the
					// X component in Update through ZeroXAngular.
					myBody.angularVelocity = new Vector3(0, 0, 0);
					if(!CheckAndSetYRot())
					{
						RagDollManager.Instance.Bail();
					}
				}
				
				if(Vector3.Angle(motion.GetGroundNormal(), myTransform.up) >= mannyStartAngle)
				{
					MannyBalance();
				}
				else
				{
					myBody.AddRelativeTorque(mannySetDownTorque * Time.fixedDeltaTime, 0, 0);
				}
			}
			
			else if(motion.IsNosey())
			{
				currentState = eState.eNosey;
				
				if(currentEvent == eEvent.eEnter)
				{
					currentSpinVel = 0;
					isSpinning = false;
					
					if(!CheckAndSetYRot())
					{
						print("bail from nosey land");
						RagDollManager.Instance.Bail();
					}
				}
				
				if(Vector3.Angle(motion.GetGroundNormal(), myTransform.up) >= noseyStartAngle)
				{
					NoseyBalance();
				}
				else
				{
					// Same negated set-down torque as tooth.
					myBody.AddRelativeTorque(-noseySetDownTorque * Time.fixedDeltaTime, 0, 0);
				}
				
			}
		}
	}

	/// <summary>
	/// Picks animations per Motion state and runs the hop sequence; enter handlers stop the balance
	/// clips that do not belong to the new state and check for a bail from an unfinished trick.
	/// </summary>
	void Update () 
	{
		// This check sits outside the isDead guard, so the spin twist can still start after Kill.
		if(hudInput.SpinButtonHold() && !animation.IsPlaying(spinTwist.name))
		{
			StartCoroutine(enumSpinTwister());
		}
		
		if(!isDead)
		{
			// Bails on the ground at more than 75 degrees between up axis and surface normal, but
			// only once more than 0.2 s have passed since Motion's last state change.
			if(!motion.IsAir() && Vector3.Angle(myTransform.up, motion.GetGroundNormal()) > 75 && motion.GetTimeStateChange() > 0.2f)
			{
				RagDollManager.Instance.Bail();
			}
			
			if(!runningTrick)
			{
				// Hands go back to IK whenever no trick runs; trick coroutines switch IK parts off
				// for their duration.
				MyIK.Instance.TurnIKHandsOn();
			}
			
			Impact();
			
			if(motion.IsFeeble())
			{
				if(currentEvent == eEvent.eEnter)
				{
					animation.Stop(nosey.name);
					nosey.time = 0;
					animation.Stop(manny.name);
					manny.time = 0;
					// Landing here while a trick that started over 0.2 s ago is still running
					// bails the rider.
					CheckTrickingBail();
				}
				
				SetIdle();
				PreformHopTrick(preLoadReg, preloadIdleSpeed, snapReg, snapRegSpeed);
			}
			
			else if(motion.IsSmith())
			{
				if(currentEvent == eEvent.eEnter)
				{
					animation.Stop(nosey.name);
					nosey.time = 0;
					animation.Stop(manny.name);
					manny.time = 0;
					CheckTrickingBail();
				}
				SetIdle();
				PreformHopTrick(preLoadReg, preloadIdleSpeed, snapReg, snapRegSpeed);
			}
			
			else if(motion.IsIce())
			{
				if(currentEvent == eEvent.eEnter)
				{
					animation.Stop(nosey.name);
					nosey.time = 0;
					ZeroXAngular();
					CheckTrickingBail();
				}
				// Ice and tooth cross-fade to the forward idle whatever the direction, unlike
				// SetIdle.
				animation.CrossFade(idleGround.name, idleFadeSpeed);
				// The balance animation starts only after 0.2 s in the state; MannyAnim and
				// NoseyAnim do nothing while one is already running.
				if(motion.GetTimeIce() > 0.2f)
				{
					MannyAnim();
				}
				PreformHopTrick(preLoadReg, preloadIdleSpeed, snapReg, snapRegSpeed);
			}
			
			else if(motion.IsTooth())
			{
				if(currentEvent == eEvent.eEnter)
				{
					animation.Stop(manny.name);
					manny.time = 0;
					CheckTrickingBail();
					ZeroXAngular();
				}
				animation.CrossFade(idleGround.name, idleFadeSpeed);
				if(motion.GetTimeTooth() > 0.2f)
				{
					NoseyAnim();
				}
				PreformHopTrick(preLoadReg, preloadIdleSpeed, snapReg, snapRegSpeed);
			}
			
			else if(motion.IsDoublePegs())
			{
				if(currentEvent == eEvent.eEnter)
				{
					animation.Stop(nosey.name);
					nosey.time = 0;
					animation.Stop(manny.name);
					manny.time = 0;
					CheckTrickingBail();
				}
				SetIdle();
				PreformHopTrick(preLoadReg, preloadIdleSpeed, snapReg, snapRegSpeed);
			}
			
			else if(motion.IsGrounded())
			{
				if(currentEvent == eEvent.eEnter)
				{
					animation.Stop(nosey.name);
					nosey.time = 0;
					animation.Stop(manny.name);
					manny.time = 0;
					CheckTrickingBail();
					myBody.centerOfMass = Vector3.zero;
				}
				SetIdle();
				//if held then start hold start
				if(!motion.HoldStart())
				{
					PreformHopTrick(preLoadReg, preloadIdleSpeed, snapReg, snapRegSpeed);
				}
					
				// Pedalling needs the pedal button without hop and a forward velocity above -1.
				if(hudInput.PedalButtonHold() && !hudInput.HopButtonHold() && motion.GetForwardVel() > -1)
				{
					InitialPedal();
				}
			}
			else if(motion.IsAir())
			{
				if(currentEvent == eEvent.eEnter)
				{
					animation.Stop(manny.name);
					manny.time = 0;
					animation.Stop(nosey.name);
					nosey.time = 0;
					
					// Leaving the ground resets the hop state; an enumPreload already running
					// keeps going and can still set it afterwards.
					preTrickState = ePreTrickState.eIdle;
				}
				
				animation.CrossFade(idleGround.name, idleFadeSpeed);
			}
			else if(motion.IsManny())
			{
				if(currentEvent == eEvent.eEnter)
				{
					animation.Stop(nosey.name);
					nosey.time = 0;
					ZeroXAngular();
					CheckTrickingBail();
				}
				
				SetIdle();
				if(motion.GetTimeManny() > 0.2f)
				{
					MannyAnim();
				}
				//if held then start hold start
				if(!motion.HoldStart())
				{
					PreformHopTrick(preLoadReg, preloadIdleSpeed, snapReg, snapRegSpeed);
				}
			}
			else if(motion.IsNosey())
			{
				
				if(currentEvent == eEvent.eEnter)
				{
					animation.Stop(manny.name);
					manny.time = 0;
					ZeroXAngular();
					CheckTrickingBail();
				}
				
				animation.CrossFade(idleGround.name, idleFadeSpeed);
				if(motion.GetTimeNosey() > 0.2f)
				{
					NoseyAnim();
				}
				//if held then start hold start
				if(!motion.HoldStart())
				{
					PreformHopTrick(preLoadReg, preloadIdleSpeed, snapReg, snapRegSpeed);
				}
			}
		}
		
		// Ends the enter phase so the eEnter handlers in this method run once per state change.
		currentEvent = eEvent.eIdle;
	}
	
	/// <summary>
	/// Turns a change of currentState since the last call into eEnter and decides whether a balance
	/// animation survives it. Tooth and nosey form one group, ice and manny another; moving to air
	/// or within the same group keeps isRunningBalaceTrick, any other state clears it so enumNosey
	/// or enumManny unwinds. Example: nosey to air to nosey keeps the pose, nosey to grounded ends
	/// it, nosey to manny ends it too.
	/// </summary>
	void UpdateState()
	{
		if(lastState != currentState)
		{
			if(lastState == eState.eTooth || lastState == eState.eNosey)
			{
				if(currentState != eState.eAir &&
					currentState != eState.eTooth &&
					currentState != eState.eNosey)
				{
					isRunningBalaceTrick = false;
				}
			}
			
			if(lastState == eState.eIce || lastState == eState.eManny)
			{
				if(currentState != eState.eAir &&
					currentState != eState.eIce &&
					currentState != eState.eManny)
				{
					isRunningBalaceTrick = false;
				}
			}
			
			lastState = currentState;
			currentEvent = eEvent.eEnter;
		}
	}
	
	/// <summary>
	/// Polled every frame: each frame a back or front hit is reported, the camera impact runs, the
	/// additive impact clip is blended in at its speed, and a timer coroutine is started.
	/// </summary>
	void Impact()
	{
		if(motion.IsBackPegHit() || motion.IsBackWheelHit())
		{
			shadowCamFollow.Instance.RunImpact();
			animation.Blend(tailImpact.name);
			tailImpact.speed = tailImpactSpeed;
			StartCoroutine(enumAnimWait(tailImpact, tailImpacting));
		}
		
		if(motion.IsFrontPegHit() || motion.IsFrontWheelHit())
		{
			shadowCamFollow.Instance.RunImpact();
			animation.Blend(noseImpact.name);
			noseImpact.speed = noseImpactSpeed;
			StartCoroutine(enumAnimWait(noseImpact, noseImpacting));
		}
	}
	
	/// <summary>
	/// Chooses the forward or fakie idle loop from Motion's direction, cross-faded over
	/// idleFadeSpeed.
	/// </summary>
	void SetIdle()
	{
		if(motion.IsMovingForwards())
		{
			animation.CrossFade(idleGround.name, idleFadeSpeed);
		}
		else
		{
			print("FAKIE");
			animation.CrossFade(idleFakie.name, idleFadeSpeed);
		}
	}
	
	/// <summary>
	/// Waits one play of the clip at its current speed, e.g. a 0.5 s clip at speed 8 waits 0.0625
	/// s.
	/// </summary>
	IEnumerator enumAnimWait(AnimationState anim, bool flipper)
	{
		flipper = true;
		yield return new WaitForSeconds(anim.length / anim.speed);
		flipper = false;
	}
	
	/// <summary>
	/// Returns true and snaps yaw exactly when the heading fits the direction of travel. With
	/// SpinSnapMargin 20, moving forwards at yaw 170 snaps to 180 and returns true, while 150
	/// returns false; moving backwards, 350 or 10 snap to 0. Pitch and roll are kept.
	/// </summary>
	bool CheckAndSetYRot()
	{
		float yRot = myTransform.eulerAngles.y;
		
		if((motion.IsMovingForwards()))
		{
			if(yRot < 180 + SpinSnapMargin && yRot > 180 - SpinSnapMargin)
			{
				myTransform.eulerAngles = new Vector3(myTransform.eulerAngles.x, 180, myTransform.eulerAngles.z);
				return true;
			}
		}
		else
		{
			if(yRot < SpinSnapMargin || yRot > 360 - SpinSnapMargin)
			{
				myTransform.eulerAngles = new Vector3(myTransform.eulerAngles.x, 0, myTransform.eulerAngles.z);
				return true;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Advances the hop sequence by one step when the bike has been out of the air for over 0.1 s,
	/// no trick runs and snapIntervalTime has passed since the last snap. eIdle plus a held
	/// joystick starts enumPreload; eReadyToSnap with isHopping fires either the chosen trick or a
	/// plain snap with hopForce, then HopResetTimer returns to eIdle after 1 s. In the first 0.1 s
	/// off the air the state is forced back to eIdle.
	/// </summary>
	void PreformHopTrick(AnimationState preloadAnim, float preLoadSpeed, AnimationState snapAnim, float snapSpeed)
	{
		if(motion.GetTimeNotInAir() > 0.1f)
		{
			if(!runningTrick)
			{
				if(Time.time - lastTimeSnapped > snapIntervalTime)
				{
					//hop not pushed
					if(preTrickState == ePreTrickState.eIdle)
					{
						//check to see if the hop has started
						if(mobileJoyStick.IsHeld())
						{
							preTrickState = ePreTrickState.ePreloading;
							//play preload anim down
							StartCoroutine(enumPreload(preloadAnim, preLoadSpeed, snapAnim, snapSpeed));
						}
						
					}
					
					else if(isHopping && preTrickState == ePreTrickState.eReadyToSnap)
					{
						isHopping = false;
						
						if(trickID != -1)
						{
							RunTrickByID(trickID, hopForce);
						}
						else
						{
							StartCoroutine(enumSnap(snapAnim, snapSpeed, hopForce));
						}
						StartCoroutine(HopResetTimer(1));
					}
				}
			}
		}
		
		else
		{
			preTrickState = ePreTrickState.eIdle;
		}
	}
	
	/// <summary>
	/// Plays the additive preload clip down while the joystick is held and decides how the hop
	/// ends. During a manny the clip is blended at weight 0.3, otherwise at 1, and it restarts from
	/// time 0 only when not already playing.
	/// </summary>
	IEnumerator enumPreload(AnimationState anim, float speedDown, AnimationState snapAnim, float snapSpeed)
	{
		if(!animation.IsPlaying(anim.name))
		{
			if(motion.IsManny())
			{
				anim.weight = 0.3f;	
			}
			else
			{
				anim.weight = 1;	
			}
			anim.time = 0;
			animation.Blend(anim.name);
			anim.speed = speedDown;
		}
		// Time left in the clip at its speed: a 1 s clip at time 0.25 and speed 2 leaves 0.375 s.
		float timeToWait = (anim.length - anim.time) / (anim.speed);
		float time = Time.time;
		
		bool released = false;
		
		while(Time.time - time < timeToWait)
		{
			// Picking a trick or letting go doubles the clip speed to finish the preload faster
			// and ends the wait early; with a trick picked, the next loop also exits at once.
			if(mobileJoyStick.GetCurrentID() != -1)
			{
				trickID = mobileJoyStick.GetCurrentID();
				anim.speed = speedDown * 2;
				timeToWait = (anim.length - anim.time) / (anim.speed);
				time = Time.time;
				break;
			}
			else if(!mobileJoyStick.IsHeld())
			{
				released = true;
				anim.speed = speedDown * 2;
				timeToWait = (anim.length - anim.time) / (anim.speed);
				time = Time.time;
				break;
			}
			
			yield return null;
		}
		
		bool cancelled = false;
		
		// After the clip ends, keep waiting while the joystick is held, taking a trick ID as soon
		// as one is reported.
		while(!released && mobileJoyStick.IsHeld())
		{
			if(mobileJoyStick.GetCurrentID() != -1)
			{
				trickID = mobileJoyStick.GetCurrentID();
			}
			
			if(trickID != -1)
			{
				break;
			}
			
			yield return null;
		}
		
		// Let go before the clip finished: with no trick this is an immediate quick hop with
		// quickHopForce; with a trick the hop is left for PreformHopTrick to fire with hopForce.
		if(released)
		{
			//released early
			if(trickID == -1)
			{
				StartCoroutine(enumSnap(snapAnim, snapSpeed, quickHopForce));
				preTrickState = ePreTrickState.eIdle;
			}
			//trick
			else
			{
				isHopping = true;
				preTrickState = ePreTrickState.eReadyToSnap;
			}
			yield break;
		}
		
		// Held through the clip or picked a trick: the hop fires on the next eligible
		// PreformHopTrick call.
		if(!cancelled)
		{
			isHopping = true;
			preTrickState = ePreTrickState.eReadyToSnap;
		}
		else
		{
			preTrickState = ePreTrickState.eIdle;
		}
	}
	
	/// <summary>
	/// Cross-fades the snap clip, records the time for snapIntervalTime, resets the trick string
	/// for a plain forward hop from the ground without double tires, and applies the impulse; the
	/// coroutine ends after one frame.
	/// </summary>
	IEnumerator enumSnap(AnimationState snapAnim, float snapSpeed, float hop_Force)
	{
		lastTimeSnapped = Time.time;
		animation.CrossFade(snapAnim.name);
		snapAnim.speed = snapSpeed;
		float timeToWait = (snapAnim.length - snapAnim.time) / snapAnim.speed;
		float time = Time.time;
		
		if(currentState == eState.eGrounded &&
			motion.IsMovingForwards() &&
			!motion.IsDoubleTires())
		{
			trickSting.Instance.Reset();
		}
		
		Hop(hop_Force);
		
		yield return null;
	}
	
	/// <summary>
	/// Returns the hop state to eIdle after the delay so a new preload can begin; PreformHopTrick
	/// passes 1 s.
	/// </summary>
	IEnumerator HopResetTimer(float timeToWait)
	{
		yield return new WaitForSeconds(timeToWait);
		preTrickState = ePreTrickState.eIdle;
		isHopping = true;
	}
	
	/// <summary>
	/// Clears trickID, then matches the ID against the public trick IDs in a fixed order, so if two
	/// are set equal the earlier branch wins and an ID matching none does nothing, not even a hop.
	/// Each match hops, starts the trick coroutine, sets runningTrick, adds the trick name to
	/// trickSting and stamps the start time; some also play a sound.
	/// </summary>
	void RunTrickByID(int id, float hopForce)
	{
		if(id != -1)
		{
			trickID = -1;
			if(id == turnDownID)
			{
				Hop(hopForce);
				StartCoroutine(enumTurnDownHop());
				runningTrick = true;
				trickSting.Instance.AddTrick("Turndown");
				timeSinceStartedTrick = Time.time;
				
				trickSoundFX.Instance.PlayTurnDownEnter();
			}
			else if(id == barSpinID)
			{
				Hop(hopForce);
				print("hopBars");
				StartCoroutine(enumBarSpinHop());
				runningTrick = true;
				trickSting.Instance.AddTrick("Barspin");
				timeSinceStartedTrick = Time.time;
				
				trickSoundFX.Instance.PlayBarSpin();
			}
			else if(id == whipID)
			{
				Hop(hopForce);
				print("hopWhip");
				StartCoroutine(enumWhipHop());
				runningTrick = true;
				trickSting.Instance.AddTrick("Whip");
				timeSinceStartedTrick = Time.time;
			}
			else if(id == crankID)
			{
				Hop(hopForce);
				print("hopCrankFlip");
				StartCoroutine(enumCrankHop());
				runningTrick = true;
				trickSting.Instance.AddTrick("Crank-Flip");
				timeSinceStartedTrick = Time.time;
				
				trickSoundFX.Instance.PlayCrankFlip();
			}
			else if(id == tBogID)
			{
				Hop(hopForce);
				print("hopTBog");
				StartCoroutine(enumTBogHop());
				runningTrick = true;
				trickSting.Instance.AddTrick("T-Bog");
				timeSinceStartedTrick = Time.time;
			}
			else if(id == superID)
			{
				Hop(hopForce);
				StartCoroutine(enumSuperHop());
				runningTrick = true;
				trickSting.Instance.AddTrick("Superman");
				timeSinceStartedTrick = Time.time;
			}
			else if (id == tuckID)
			{
				Hop(hopForce);
				print("hopTuck");
				StartCoroutine(enumTuckHop());
				runningTrick = true;
				trickSting.Instance.AddTrick("Tuck-No");
				timeSinceStartedTrick = Time.time;
			}
			else if(id == tableID)
			{
				Hop(hopForce);
				print("hopTable");
				StartCoroutine(enumTableHop());
				runningTrick = true;
				trickSting.Instance.AddTrick("Table");
				timeSinceStartedTrick = Time.time;
			}
		}
	}
	
	/// <summary>
	/// Called on entering a ground or balance state: a trick started more than 0.2 s ago and not
	/// yet finished counts as a failed landing.
	/// </summary>
	void CheckTrickingBail()
	{
		if(runningTrick)
		{
			if(Time.time - timeSinceStartedTrick > 0.2f)
			{
				RagDollManager.Instance.Bail();
			}
		}
	}
	
	/// <summary>
	/// Held trick: play forward until normalizedTime reaches 1, where ClampForever holds the last
	/// pose, hold while the joystick still reports this trick, then play the reverse clip for its
	/// length over speed before stopping the forward clip and clearing runningTrick.
	/// </summary>
	IEnumerator enumTurnDownHop()
	{
		
		animation.Play(turnDownHop.name);
		turnDownHop.speed = turnDownSpeed;
		while(turnDownHop.normalizedTime < 1.0f)
		{
			yield return null;
		}
		
		while(mobileJoyStick.GetCurrentID() == turnDownID)
		{
			yield return null;
		}
		animation.Play(turnDownHopRev.name);
		turnDownHopRev.speed = turnDownSpeedRev;
		yield return new WaitForSeconds(turnDownHopRev.length / turnDownHopRev.speed);
		animation.Stop(turnDownHop.name);
		turnDownHop.time = 0;
		runningTrick = false;
	}
	
	/// <summary>
	/// Same held pattern as the turndown, with all IK switched off for the trick and back on after.
	/// </summary>
	IEnumerator enumTBogHop()
	{
		MyIK.Instance.TurnIKOff();
		animation.Play(tBogHop.name);
		tBogHop.speed = tBogSpeed;
		while(tBogHop.normalizedTime < 1.0f)
		{
			yield return null;
		}
		
		while(mobileJoyStick.GetCurrentID() == tBogID)
		{
			yield return null;
		}
		animation.Play(tBogHopRev.name);
		tBogHopRev.speed = tBogSpeedRev;
		yield return new WaitForSeconds(tBogHopRev.length / tBogHopRev.speed);
		animation.Stop(tBogHop.name);
		tBogHop.time = 0;
		runningTrick = false;
		MyIK.Instance.TurnIKOn();
	}
	
	/// <summary>
	/// Same held pattern, with hand IK off for the trick.
	/// </summary>
	IEnumerator enumTuckHop()
	{
		MyIK.Instance.TurnIKHandsOff();
		animation.Play(tuckHop.name);
		tuckHop.speed = tuckHopSpeed;
		while(tuckHop.normalizedTime < 1.0f)
		{
			yield return null;
		}
		
		while(mobileJoyStick.GetCurrentID() == tuckID)
		{
			yield return null;
		}
		animation.Play(tuckHopRev.name);
		tuckHopRev.speed = tuckHopSpeedRev;
		yield return new WaitForSeconds(tuckHopRev.length / tuckHopRev.speed);
		animation.Stop(tuckHop.name);
		tuckHop.time = 0;
		runningTrick = false;
		MyIK.Instance.TurnIKHandsOn();
	}
	
	/// <summary>
	/// Same held pattern without any IK change.
	/// </summary>
	IEnumerator enumTableHop()
	{
		animation.Play(tableHop.name);
		tableHop.speed = tableHopSpeed;
		while(tableHop.normalizedTime < 1.0f)
		{
			yield return null;
		}
		
		while(mobileJoyStick.GetCurrentID() == tableID)
		{
			yield return null;
		}
		animation.Play(tableHopRev.name);
		tableHopRev.speed = tableHopSpeedRev;
		yield return new WaitForSeconds(tableHopRev.length / tableHopRev.speed);
		animation.Stop(tableHop.name);
		tableHop.time = 0;
		runningTrick = false;
	}
	
	/// <summary>
	/// Same held pattern, with foot IK off for the trick.
	/// </summary>
	IEnumerator enumSuperHop()
	{
		MyIK.Instance.TurnIKFeetOff();
		animation.Play(superHop.name);
		superHop.speed = superSpeed;
		while(superHop.normalizedTime < 1.0f)
		{
			yield return null;
		}
		
		while(mobileJoyStick.GetCurrentID() == superID)
		{
			yield return null;
		}
		animation.Play(superHopRev.name);
		superHopRev.speed = superSpeedRev;
		yield return new WaitForSeconds(superHopRev.length / superHopRev.speed);
		animation.Stop(superHop.name);
		superHop.time = 0;
		runningTrick = false;
		MyIK.Instance.TurnIKFeetOn();
	}
	
	/// <summary>
	/// One-shot trick: cross-fade, wait length over speed (a 1 s clip at speed 4 waits 0.25 s),
	/// then restore hand and back IK and clear runningTrick.
	/// </summary>
	IEnumerator enumBarSpinHop()
	{
		MyIK.Instance.TurnIKHandsOff();
		MyIK.Instance.TurnIKBackOff();
		animation.CrossFade(barSpinHop.name);
		barSpinHop.speed = barSpinSpeed;
		yield return new WaitForSeconds(barSpinHop.length / barSpinSpeed);
		MyIK.Instance.TurnIKBackOn(4);
		MyIK.Instance.TurnIKHandsOn();
		runningTrick = false;
	}
	
	/// <summary>
	/// One-shot trick with foot IK off for the clip's length over whipSpeed.
	/// </summary>
	IEnumerator enumWhipHop()
	{
		MyIK.Instance.TurnIKFeetOff();
		animation.CrossFade(whipHop.name);
		whipHop.speed = whipSpeed;
		yield return new WaitForSeconds(whipHop.length / whipSpeed);
		MyIK.Instance.TurnIKFeetOn();
		runningTrick = false;
	}
	
	/// <summary>
	/// One-shot trick with foot IK off for the clip's length over crankSpeed.
	/// </summary>
	IEnumerator enumCrankHop()
	{
		MyIK.Instance.TurnIKFeetOff();
		animation.CrossFade(crankHop.name);
		crankHop.speed = crankSpeed;
		yield return new WaitForSeconds(crankHop.length / crankSpeed);
		MyIK.Instance.TurnIKFeetOn();
		runningTrick = false;
	}
	
	/// <summary>
	/// Blends the spin twist in once while the spin button is held and no trick runs, then plays it
	/// backwards after release until its time is at or below 0.1 s and stops it.
	/// </summary>
	IEnumerator enumSpinTwister()
	{
		bool hasRunAnim = false;
		Debug.LogError("SPIN TWIST");
		yield return new WaitForEndOfFrame();
		
		while(hudInput.SpinButtonHold())
		{
			if(!hasRunAnim && !runningTrick)
			{
				hasRunAnim = true;
				spinTwist.blendMode = AnimationBlendMode.Blend;
				animation.Blend(spinTwist.name);
				spinTwist.speed = SpinTwistSpeed;
				
			}
			
			yield return new WaitForEndOfFrame();
		}
		
		// ClampForever lets time run past the clip length while held; clamping makes the reverse
		// start from the last frame.
		if(spinTwist.time > spinTwist.length)
		{
			spinTwist.time = spinTwist.length;
		}
		
		// Negative speed plays the twist back towards its start.
		spinTwist.speed = -SpinTwistSpeed;
		
		while(spinTwist.time > 0.1f)
		{
			yield return new WaitForEndOfFrame();
		}
		
		animation.Stop(spinTwist.name);
	}
	
	/// <summary>
	/// Applies an upward impulse along world up, not the bike's up. The 0.6 s cooldown and the
	/// not-in-air check mean overlapping calls add at most one impulse.
	/// </summary>
	void Hop(float force)
	{
		if(Time.time - timeSinceLastHopForce > 0.6f && !motion.IsAir())
		{
			timeSinceLastHopForce = Time.time;
			myBody.AddForce(new Vector3(0, force, 0), ForceMode.Impulse);
			
			if(hudInput.SpinButtonHold())
			{
				// Holding spin at take-off gives an initial spin rate straight away instead of
				// building it from 0 with spinAcc.
				currentSpinVel = spinImpulseValue;
			}
		}
	}
	
	/// <summary>
	/// Runs in FixedUpdate while airborne. Held: the rate grows by spinAcc per second and is
	/// clamped with spinMaxVel as lower bound and 0 as upper; the bike turns about its own up axis
	/// and the absolute degrees go into Motion's spin total. With spinAcc -600, spinMaxVel -400 and
	/// a 0.02 s step the rate drops 12 per step to -400, turning 8 degrees per step. Released: the
	/// rate resets and SpinHelp finishes or snaps the turn.
	/// </summary>
	void Spin()
	{
		if(hudInput.SpinButtonHold())
		{
			currentSpinVel += (spinAcc * Time.fixedDeltaTime);
			currentSpinVel = Mathf.Clamp(currentSpinVel, spinMaxVel, 0);
			float spinAmount = currentSpinVel * Time.fixedDeltaTime;
			myTransform.Rotate(Vector3.up, spinAmount, Space.Self);
			
			motion.AddSpin(Mathf.Abs(spinAmount));
			isSpinning = true;
		}
		else
		{
			currentSpinVel = 0;
			SpinHelp();
		}
	}
	
	/// <summary>
	/// Completes a spin after release using Motion's accumulated degrees. At or above 360 -
	/// SpinSnapMargin, or in the 180 band at or above 180 - SpinSnapMargin, heading snaps and the
	/// total is zeroed; short of that it keeps turning at spinHelpSpeed. Totals of 5 or less are
	/// left alone. With margin 20, a total of 300 turns on until it reaches 340 and then snaps.
	/// </summary>
	void SpinHelp()
	{
		float spinAmount = motion.GetSpin();
		Vector3 euler;
		
		if(!motion.HoppedFromFakie())
		{
			
			if(spinAmount >= 180)
			{
				if(spinAmount >= 360 - SpinSnapMargin)
				{
					//normal spin
					if(myTransform.up.y >= 0)
					{
						if(myBody.velocity.z <= 0)
						{
							euler = myTransform.eulerAngles;
							if(euler.y < 90 || euler.y > 270)
							{
								// Snaps yaw to whichever of 0 or 180 is nearer and roll to 0; both
								// velocity branches choose the same way.
								myTransform.eulerAngles = new Vector3(euler.x, 0, 0);
							}
							else
							{
								myTransform.eulerAngles = new Vector3(euler.x, 180, 0);
							}
							
							isSpinning = false;
						}
						else
						{
							euler = myTransform.eulerAngles;
							if(euler.y >= 90 && euler.y <= 270)
							{
								myTransform.eulerAngles = new Vector3(euler.x, 180, 0);
							}
							else
							{
								myTransform.eulerAngles = new Vector3(euler.x, 0, 0);
							}
							isSpinning = false;
						}
					}
					//backwards spin
					else
					{
						// Upside down (up.y below 0): yaw still snaps to the nearer of 0 or 180,
						// but roll is set to 180.
						euler = myTransform.eulerAngles;
						if(euler.y >= 90 && euler.y <= 270)
						{
							myTransform.eulerAngles = new Vector3(euler.x, 180, 180);
						}
						else
						{
							myTransform.eulerAngles = new Vector3(euler.x, 0, 180);
						}
						
						isSpinning = false;
					}
					motion.ZeroOutSpin();
				}
				
				else if(spinAmount != 0)
				{
					// Not yet within the margin: keep turning, counted into the spin total so this
					// branch ends once the total reaches the snap point.
					float amountToRot = spinHelpSpeed * Time.fixedDeltaTime;
					myTransform.Rotate(Vector3.up, amountToRot, Space.Self);
					motion.AddSpin(Mathf.Abs(amountToRot));
					isSpinning = true;
				}
			}
			else if(spinAmount > 5)
			{
				if(spinAmount >= 180 - SpinSnapMargin)
				{
					//normal spin
					if(myTransform.up.y >= 0)
					{
						//falling backwards
						if(myBody.velocity.z <= 0)
						{
							euler = myTransform.eulerAngles;
							if(euler.y >= 90 && euler.y <= 270)
							{
								myTransform.eulerAngles = new Vector3(euler.x, 180, 0);
							}
							else
							{
								myTransform.eulerAngles = new Vector3(euler.x, 0, 0);
							}
							
							isSpinning = false;
						}
						else
						{
							euler = myTransform.eulerAngles;
							if(euler.y < 90 || euler.y > 270)
							{
								myTransform.eulerAngles = new Vector3(euler.x, 0, 0);
							}
							else
							{
								myTransform.eulerAngles = new Vector3(euler.x, 180, 0);
							}
							
							isSpinning = false;
						}
					}
					//backwards spin
					else
					{
						euler = myTransform.eulerAngles;
						if(euler.y < 90 || euler.y > 270)
						{
							myTransform.eulerAngles = new Vector3(euler.x, 0, 180);
						}
						else
						{
							myTransform.eulerAngles = new Vector3(euler.x, 180, 180);
						}
						
						isSpinning = false;
					}
					// A half turn leaves the rider facing the other way, so Motion is told the
					// next hop starts from fakie.
					motion.SetFakieHopped(true);
					motion.ZeroOutSpin();
				}
				
				else if(spinAmount != 180)
				{
					float amountToRot = spinHelpSpeed * Time.fixedDeltaTime;
					myTransform.Rotate(Vector3.up, amountToRot, Space.Self);
					motion.AddSpin(Mathf.Abs(amountToRot));
					isSpinning = true;
				}
			}
		}
		else
		{
			// After a fakie hop the same rules apply, except the half-turn snap does not set the
			// fakie flag again.
			if(spinAmount >= 180)
			{
				
				if(spinAmount >= 360 - SpinSnapMargin)
				{
					//normal spin
					if(myTransform.up.y >= 0)
					{
						if(myBody.velocity.z <= 0)
						{
							euler = myTransform.eulerAngles;
							if(euler.y >= 90 && euler.y <= 270)
							{
								myTransform.eulerAngles = new Vector3(euler.x, 180, 0);
							}
							else
							{
								myTransform.eulerAngles = new Vector3(euler.x, 0, 0);
							}
							isSpinning = false;
						}
						else
						{
							euler = myTransform.eulerAngles;
							if(euler.y < 90 || euler.y > 270)
							{
								myTransform.eulerAngles = new Vector3(euler.x, 0, 0);
							}
							else
							{
								myTransform.eulerAngles = new Vector3(euler.x, 180, 0);
							}
							
							isSpinning = false;
						}
					}
					//backwards spin
					else
					{
						euler = myTransform.eulerAngles;
						if(euler.y < 90 || euler.y > 270)
						{
							myTransform.eulerAngles = new Vector3(euler.x, 0, 180);
						}
						else
						{
							myTransform.eulerAngles = new Vector3(euler.x, 180, 180);
						}
						
						isSpinning = false;
					}
					motion.ZeroOutSpin();
				}
				
				else if(spinAmount != 0)
				{
					float amountToRot = spinHelpSpeed * Time.fixedDeltaTime;
					myTransform.Rotate(Vector3.up, amountToRot, Space.Self);
					motion.AddSpin(Mathf.Abs(amountToRot));
					isSpinning = true;
				}
			}
			else if(spinAmount > 5)
			{
				if(spinAmount >= 180 - SpinSnapMargin)
				{
					//normal spin
					if(myTransform.up.y >= 0)
					{
						if(myBody.velocity.z <= 0)
						{
							euler = myTransform.eulerAngles;
							if(euler.y >= 90 && euler.y <= 270)
							{
								myTransform.eulerAngles = new Vector3(euler.x, 180, 0);
							}
							else
							{
								myTransform.eulerAngles = new Vector3(euler.x, 0, 0);
							}
							
							isSpinning = false;
						}
						else
						{
							euler = myTransform.eulerAngles;
							if(euler.y < 90 || euler.y > 270)
							{
								myTransform.eulerAngles = new Vector3(euler.x, 0, 0);
							}
							else
							{
								myTransform.eulerAngles = new Vector3(euler.x, 180, 0);
							}
							
							isSpinning = false;
						}
					}
					//backwards spin
					else
					{
						euler = myTransform.eulerAngles;
						if(euler.y < 90 || euler.y > 270)
						{
							myTransform.eulerAngles = new Vector3(euler.x, 0, 180);
						}
						else
						{
							myTransform.eulerAngles = new Vector3(euler.x, 180, 180);
						}
						
						isSpinning = false;
					}
					motion.ZeroOutSpin();
				}
				
				else if(spinAmount != 180)
				{
					float amountToRot = spinHelpSpeed * Time.fixedDeltaTime;
					myTransform.Rotate(Vector3.up, amountToRot, Space.Self);
					motion.AddSpin(Mathf.Abs(amountToRot));
					isSpinning = true;
				}
			}
		}
	}
	
	/// <summary>
	/// Rotates about world X by speed degrees per second scaled by the stick; called from
	/// FixedUpdate, where Time.deltaTime equals the fixed step.
	/// </summary>
	void Lean(float speed)
	{
		myTransform.Rotate(Vector3.right, -speed * controller.getLStickX() * Time.deltaTime, Space.World);
	}
	
	/// <summary>
	/// Stick beyond minTilt adds X torque scaled by mannyMaxTorque, one way floored at
	/// mannyMinTorque. Moving forwards with min 10 and max 100, stick -0.5 gives max(10, 50) = 50
	/// and stick 0.5 gives max(10, -50) = 10. Moving backwards the result is -max(min, max *
	/// stick).
	/// </summary>
	void MannyBalance()
	{
		float myTilt = controller.getLStickX();
		
		if(Mathf.Abs(myTilt) > minTilt)
		{
			if(motion.IsMovingForwards())
			{
				myBody.AddTorque(Mathf.Max(mannyMinTorque, mannyMaxTorque * -myTilt), 0, 0);
			}
			else
			{
				myBody.AddTorque(-Mathf.Max(mannyMinTorque, mannyMaxTorque * myTilt), 0, 0);
			}
		}
	}
	
	/// <summary>
	/// Same as MannyBalance with the ice torques.
	/// </summary>
	void IceBalance()
	{
		float myTilt = controller.getLStickX();
		
		if(Mathf.Abs(myTilt) > minTilt)
		{
			if(motion.IsMovingForwards())
			{
				myBody.AddTorque(Mathf.Max(iceMinTorque, iceMaxTorque * -myTilt), 0, 0);
			}
			else
			{
				myBody.AddTorque(-Mathf.Max(iceMinTorque, iceMaxTorque * myTilt), 0, 0);
			}
		}
	}
	
	/// <summary>
	/// Signs mirror MannyBalance: moving forwards with min 10 and max 100, stick 0.5 gives -max(10,
	/// 50) = -50 and stick -0.5 gives -10.
	/// </summary>
	void NoseyBalance()
	{
		float myTilt = controller.getLStickX();
		
		if(Mathf.Abs(myTilt) > minTilt)
		{
			if(motion.IsMovingForwards())
			{
				myBody.AddTorque(-Mathf.Max(noseyMinTorque, noseyMaxTorque * myTilt), 0, 0);
			}
			else
			{
				myBody.AddTorque(Mathf.Max(noseyMinTorque, noseyMaxTorque * -myTilt), 0, 0);
			}
		}
	}
	
	/// <summary>
	/// Same as NoseyBalance with the tooth torques.
	/// </summary>
	void ToothBalance()
	{
		float myTilt = controller.getLStickX();
		
		if(Mathf.Abs(myTilt) > minTilt)
		{
			if(motion.IsMovingForwards())
			{
				myBody.AddTorque(-Mathf.Max(toothMinTorque, toothMaxTorque * myTilt), 0, 0);
			}
			else
			{
				myBody.AddTorque(Mathf.Max(toothMinTorque, toothMaxTorque * -myTilt), 0, 0);
			}
		}
	}
	
	/// <summary>
	/// Starts enumNosey only when no balance animation is running; UpdateState clears the flag to
	/// end it.
	/// </summary>
	void NoseyAnim()
	{
		if(!isRunningBalaceTrick)
		{
			isRunningBalaceTrick = true;
			StartCoroutine(enumNosey());
		}
	}
	
	/// <summary>
	/// Drives the nosey pose from the bike's angle to the ground each frame while
	/// isRunningBalaceTrick holds, then plays it back and blends in noseyReturn.
	/// </summary>
	IEnumerator enumNosey()
	{
		nosey.speed = 0;
		float wantedTime = 0;
		float angle = 0;
		
		nosey.time = 1;
		
		while(isRunningBalaceTrick)
		{
			// With min 10 and max 45, an angle of 27.5 maps to 0.5; an angle of 60 clamps to
			// 44.97, just under 1.
			angle = Vector3.Angle(motion.GetGroundNormal(), myTransform.up);
			angle = Mathf.Clamp(angle, noseyMinAngle + 0.03f, noseyMaxAngle - 0.03f);
			wantedTime = (angle - noseyMinAngle) / (noseyMaxAngle - noseyMinAngle);
			
			// Lerp eases the pose towards the target rather than jumping to it.
			nosey.normalizedTime = Mathf.Lerp(nosey.normalizedTime, wantedTime, noseyLerpSpeed * Time.deltaTime);
			animation.Blend(nosey.name);
			yield return null;
		}
		
		// Plays the pose backwards at mannyReturnSpeed until normalized time reaches 0, then stops
		// it and blends the return clip.
		nosey.speed = -mannyReturnSpeed;
		while(nosey.normalizedTime > 0)
		{
			animation.Blend(nosey.name);
			yield return null;
		}
		
		nosey.time = 0;
		animation.Stop(nosey.name);
		
		animation.Blend(noseyReturn.name);
		noseyReturn.speed = mannyReturnSpeed;
	}
	
	void MannyAnim()
	{
		if(!isRunningBalaceTrick)
		{
			isRunningBalaceTrick = true;
			StartCoroutine(enumManny());
		}
	}
	
	/// <summary>
	/// Same angle mapping as enumNosey, but on exit the manny clip plays forward to its end before
	/// mannyReturn is blended.
	/// </summary>
	IEnumerator enumManny()
	{
		manny.speed = 0;
		manny.time = 0;
		float wantedTime = 0;
		float angle = 0;
		
		while(isRunningBalaceTrick)
		{
			// Writes the value computed in the previous pass, so the pose trails the angle by one
			// frame; the first pass writes 0.
			manny.normalizedTime = wantedTime;
			angle = Vector3.Angle(motion.GetGroundNormal(), myTransform.up);
			angle = Mathf.Clamp(angle, mannyMinAngle + 0.03f, mannyMaxAngle - 0.03f);
			wantedTime = (angle - mannyMinAngle) / (mannyMaxAngle - mannyMinAngle);
			
			wantedTime = Mathf.Lerp(manny.normalizedTime, wantedTime, mannyLerpSpeed * Time.deltaTime);
			animation.Blend(manny.name);
			yield return null;
		}
		
		// Plays forward at mannyReturnSpeed until normalized time reaches 1, then stops the clip.
		manny.speed = mannyReturnSpeed;
		while(manny.normalizedTime < 1)
		{
			animation.Blend(manny.name);
			yield return null;
		}
		
		manny.time = 0;
		animation.Stop(manny.name);
		
		animation.Blend(mannyReturn.name);
		mannyReturn.speed = mannyReturnSpeed;
	}
	
	/// <summary>
	/// Returns a constant 7, so every pedal clip that uses it plays at seven times normal speed.
	/// </summary>
	float GetPedalSpeed(float pedalAnimLength)
	{
		return 7;
	}
	
	void InitialPedal()
	{
		if(!pedaling)
		{
			StartCoroutine(enumPedalRE());
		}
	}
	
	/// <summary>
	/// Plays the kick clip, then cycles pedal1 to pedal4 while the pedal button stays held without
	/// hop, adding forward acceleration at each stroke. Letting go picks a closing clip by stroke,
	/// waits for it, then clears pedaling.
	/// </summary>
	IEnumerator enumPedalRE()
	{
		animation.Stop("pedal1");
		animation.Stop("pedal2");
		animation.Stop("pedal3");
		animation.Stop("pedal4");
		
		float time = 0;
		float timeToWait = 0;
		bool localPedaling = true;
		pedaling = true;
		
		//set forward speed
		if(motion.GetForwardVel() < maxPedalVel)
		{
			// Adds pedalForce as acceleration along the bike's forward axis only below
			// maxPedalVel; each stroke repeats this check.
			rigidbody.AddRelativeForce(0, 0, pedalForce, ForceMode.Acceleration);
		}
		//play speed up anim
		
		pedalKick.time = 0;
		animation.Play(pedalKick.name);
		pedalKick.speed = GetPedalSpeed(pedalKick.length);
		time = Time.time;
		timeToWait = pedalKick.length / pedalKick.speed;
		pedalSound.Instance.PlayPedal1();
		while(Time.time - time < timeToWait)
		{
			//if button is not held, then stop over laying anims and play backwards anim
			if(!hudInput.PedalButtonHold() || hudInput.HopButtonHold())
			{
				//wait here so that the animation can run normally
				yield return new WaitForSeconds(timeToWait - (Time.time - time));
				// After the kick finishes, the rider pauses for pedalKickHoldTime and then plays
				// pedalRev at half the pedal speed but at least minBackPedalSpeed: 7 / 2 = 3.5
				// with the default minimum of 2. Clearing localPedaling skips the stroke loop.
				localPedaling = false;
				yield return new WaitForSeconds(pedalKickHoldTime);
				animation.Play(pedalRev.name);
				pedalRev.speed = Mathf.Max((GetPedalSpeed(pedalRev.length) / 2), minBackPedalSpeed);
				time = Time.time;
				timeToWait = pedalRev.length / pedalRev.speed;
				pedalSound.Instance.Stop();
				//return to idle
				break;
			}
			
			yield return new WaitForEndOfFrame();
		}
		
		//check to see if the kick backwards was not run
		while(localPedaling)
		{
			// Each stroke below runs only if the previous one did not end the pedalling.
			if(localPedaling)
			{
				//play pedal1
				pedal1.time = 0;
				animation.Play(pedal1.name);
				pedal1.speed = GetPedalSpeed(pedal1.length);
				time = Time.time;
				timeToWait = pedal1.length / pedal1.speed;
				pedalSound.Instance.PlayPedal2();
				
				//set forward speed
				if(motion.GetForwardVel() < maxPedalVel)
				{
					rigidbody.AddRelativeForce(0, 0, pedalForce, ForceMode.Acceleration);
				}
				while(Time.time - time < timeToWait)
				{
					//if button is not held, then stop over laying anims and play backwards anim
					if(!hudInput.PedalButtonHold() || hudInput.HopButtonHold())
					{
						//wait here so that the animation can run normally
						yield return new WaitForSeconds(timeToWait - (Time.time - time));
						// Let go during pedal1: after finishing it, pedalSwitchedRev plays at
						// pedaRevSpeed.
						animation.Play(pedalSwitchedRev.name);
						pedalSwitchedRev.speed = pedaRevSpeed;
						time = Time.time;
						timeToWait = pedalSwitchedRev.length / pedalSwitchedRev.speed;
						localPedaling = false;
						pedalSound.Instance.Stop();
						//return to idle
						break;
					}
					
					yield return new WaitForEndOfFrame();
				}
			}
			
			if(localPedaling)
			{
				//play pedal2
				pedal2.time = 0;
				animation.Play(pedal2.name);
				pedal2.speed = GetPedalSpeed(pedal2.length);
				time = Time.time;
				timeToWait = pedal2.length / pedal2.speed;
				
				//set forward speed
				if(motion.GetForwardVel() < maxPedalVel)
				{
					rigidbody.AddRelativeForce(0, 0, pedalForce, ForceMode.Acceleration);
				}
				pedalSound.Instance.PlayPedal1();
				while(Time.time - time < timeToWait)
				{
					//if button is not held, then stop over laying anims and finish the stroke
					if(!hudInput.PedalButtonHold() || hudInput.HopButtonHold())
					{
						//wait here so that the animation can run normally
						yield return new WaitForSeconds(timeToWait - (Time.time - time));
						
						//play pedal3
						animation.Play(pedal3.name);
						// Let go during pedal2: the stroke finishes and pedal3 plays once as the
						// closing clip.
						pedal3.speed = GetPedalSpeed(pedal3.length);
						time = Time.time;
						timeToWait = pedal3.length / pedal3.speed;
						localPedaling = false;
						pedalSound.Instance.Stop();
						//return to idle
						break;
					}
					
					yield return new WaitForEndOfFrame();
				}
			}
			
			if(localPedaling)
			{
				//play pedal3
				pedal3.time = 0;
				animation.Play(pedal3.name);
				pedal3.speed = GetPedalSpeed(pedal3.length);
				time = Time.time;
				timeToWait = pedal3.length / pedal3.speed;
				pedalSound.Instance.PlayPedal2();
				
				//set forward speed
				if(motion.GetForwardVel() < maxPedalVel)
				{
					rigidbody.AddRelativeForce(0, 0, pedalForce, ForceMode.Acceleration);
				}
				while(Time.time - time < timeToWait)
				{
					//if button is not held, then stop pedaling
					if(!hudInput.PedalButtonHold() || hudInput.HopButtonHold())
					{
						// Let go during pedal3: sound stops and the loop ends at once without
						// waiting for the clip.
						pedalSound.Instance.Stop();
						localPedaling = false;
						break;
					}
					
					yield return new WaitForEndOfFrame();
				}
			}
			
			if(localPedaling)
			{
				//play pedal4
				pedal4.time = 0;
				animation.Play(pedal4.name);
				pedal4.speed = GetPedalSpeed(pedal4.length);
				time = Time.time;
				timeToWait = pedal4.length / pedal4.speed;
				
				//set forward speed
				if(motion.GetForwardVel() < maxPedalVel)
				{
					rigidbody.AddRelativeForce(0, 0, pedalForce, ForceMode.Acceleration);
				}
				pedalSound.Instance.PlayPedal2();
				// pedal4's wait ends 0.05 s before the clip does and checks only the pedal button,
				// not hop.
				while(Time.time - time < timeToWait - 0.05f)
				{
					//if button is not held, then stop over laying anims and play backwards anim
					if(!hudInput.PedalButtonHold())
					{
						// Let go during pedal4: the clip plays backwards at half the pedal speed
						// from where it stopped.
						pedal4.speed = GetPedalSpeed(pedal4.length) * -0.5f;
						time = Time.time;
						timeToWait = pedal4.time / pedal4.speed;
						localPedaling = false;
						pedalSound.Instance.Stop();
						//return to idle
						break;
					}
					
					yield return new WaitForEndOfFrame();
				}
			}
			
			yield return null;
		}
		
		// Waits out the closing clip set up above before clearing pedaling, so InitialPedal can
		// start again.
		while(Time.time - time <= timeToWait)
		{
			yield return null;
		}
		
		pedaling = false;
	}
	
	/// <summary>
	/// Clears only rotation about X, keeping Y and Z spin.
	/// </summary>
	void ZeroXAngular()
	{
		myBody.angularVelocity = new Vector3(0, myBody.angularVelocity.y, myBody.angularVelocity.z);
	}
	/// <summary>
	/// Stops every coroutine on this component, so flags they would clear (runningTrick, pedaling,
	/// isRunningBalaceTrick) and IK they would restore stay as they are.
	/// </summary>
	public void Kill()
	{
		isDead = true;
		StopAllCoroutines();
	}	
}
