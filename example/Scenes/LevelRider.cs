// A level's rider and bike, the HUD controls, the camera and the bike's sounds. Layers: 0 ground, 9 rails,
// 10 the bike's shields, 2 triggers and resting limbs (raycasts pass them), 11 crashed limbs; GrindManager
// switches the wheels between 12 and the pegs' 8.
using UnityEngine;
using RootMotion.FinalIK;

public static partial class Scenes
{
    // Every state PhysicsAnimation plays on the rider; placeholder clips, idles a second, the rest half a second.
    static readonly string[] RiderStates = { "idleGround", "idleFakie", "spinTwist", "preLoadReg", "tailImpact", "noseImpact",
        "pedal1", "pedal2", "pedal3", "pedal4", "pedalKick", "pedalRev", "pedalSwitchedRev", "snapReg", "superHop", "superHopRev",
        "turnDownHop", "turnDownHopRev", "tBogHop", "tBogHopRev", "tuckHop", "tuckHopRev", "tableHop", "tableHopRev",
        "barSpinHop", "whipHop", "crankHop", "nosey", "manny", "noseyReturn", "mannyReturn", "mannyEnter" };

    // The trick stick's sectors by MobileJoyStick's ID - 1: ID 1 straight up, ID 8 up-right, on round to ID 2 up-left.
    static readonly string[] TrickIcons = { "Turndown", "Whip", "Barspin", "Superman", "CrankFlip", "TBog", "TuckNo", "Table" };

    static void LevelRider(int number, GameObject hud)
    {
        // Solid ground on layer 0: 1000 long around z -450, so it runs from z 50 to z -950 ahead
        // of the -z-facing rider, with its top at y 0.
        Box("Ground", null, 0, new Vector3(0f, -0.5f, -450f), new Vector3(20f, 1f, 1000f), false);
        // A solid rail on layer 9, its top at y 0.05 and running from z -25 to z -35.
        Box("Rail", null, 9, new Vector3(0f, -0.25f, -30f), new Vector3(0.2f, 0.6f, 10f), false);

        // The rider faces -z (yaw 180, as PhysicsAnimation's landing check wants); its wheels stand on the ground.
        var rider = Obj("Rider");
        // Height 0.35 is the tire radius, so wheels at the rider's own height rest on the ground
        // top at y 0; flightPath_New's FlightStartYpos uses the same 0.35.
        rider.transform.position = new Vector3(0f, 0.35f, 0f);
        rider.transform.eulerAngles = new Vector3(0f, 180f, 0f);
        var body = rider.AddComponent<Rigidbody>();
        body.angularDrag = 10f;
        var anim = rider.AddComponent<Animation>();
        foreach (var state in RiderStates) anim.AddClip(new AnimationClip { name = state, length = state.StartsWith("idle") ? 1f : 0.5f }, state);
        var ik = rider.AddComponent<FullBodyBipedIK>();
        // All five effectors at full position and rotation weight.
        foreach (var e in new[] { ik.solver.bodyEffector, ik.solver.leftHandEffector, ik.solver.rightHandEffector, ik.solver.leftFootEffector, ik.solver.rightFootEffector })
            e.positionWeight = e.rotationWeight = 1f;

        var bike = Obj("Bike", rider);
        var materials = BikeMaterials();
        // The renderer and ColorLoader get the same Material instances, so a colour ColorLoader
        // sets on one is the colour the renderer shows.
        bike.AddComponent<Renderer>().sharedMaterials = materials;
        bike.AddComponent<ColorLoader>().materials = materials;
        // The frame, back shield and front shield below are triggers on layer 10, and
        // RagDollManager takes them as frameGrinder and the two shields.
        var frame = Box("Frame", bike, 10, new Vector3(0f, 0.6f, 0f), new Vector3(0.2f, 0.3f, 1f));
        var backShield = Box("BackShield", bike, 10, new Vector3(0f, 0.5f, -0.5f), new Vector3(0.3f, 0.3f, 0.3f));
        var frontEnd = Obj("FrontEnd", bike);
        // The front end sits 0.5 ahead of the bike's origin and the back wheel set 0.5 behind it,
        // a wheelbase of 1; with yaw 180 the front points to world -z.
        frontEnd.transform.localPosition = new Vector3(0f, 0f, 0.5f);
        var frontShield = Box("FrontShield", frontEnd, 10, new Vector3(0f, 0.5f, 0f), new Vector3(0.3f, 0.3f, 0.3f));
        var frontRag = Box("FrontEndRag", frontEnd, 10, new Vector3(0f, 0.8f, 0f), new Vector3(0.6f, 0.1f, 0.1f)).gameObject;
        var backRag = Box("BackEndRag", bike, 10, new Vector3(0f, 0.8f, -0.4f), new Vector3(0.3f, 0.1f, 0.3f)).gameObject;
        // The ragdoll end colliders start inactive; RagDollManager gets both objects.
        frontRag.SetActive(false);
        backRag.SetActive(false);
        // Tires go on layer 12 and start grounded; pegs go on layer 8 and start off the ground,
        // with the same z as their tire.
        var frontWheel = Wheelset("FrontWheel", frontEnd, 0f, "frontWheel", 12, true);
        var frontPeg = Wheelset("FrontPegs", frontEnd, 0f, "frontPegs", 8, false);
        var backWheel = Wheelset("BackWheel", bike, -0.5f, "backWheel", 12, true);
        var backPeg = Wheelset("BackPegs", bike, -0.5f, "backPegs", 8, false);

        // The ragdoll: the body and its limbs rest as kinematic triggers until a crash.
        var bodyRoot = Limb("Body", rider, new Vector3(0f, 1.1f, 0f), new Vector3(0.4f, 0.6f, 0.3f));
        // The spine sits at the body root's origin and parents the head.
        var spine = Limb("Spine", bodyRoot, Vector3.zero, new Vector3(0.3f, 0.4f, 0.2f));
        Limb("Head", spine, new Vector3(0f, 0.45f, 0f), new Vector3(0.2f, 0.25f, 0.2f));
        Limb("Legs", bodyRoot, new Vector3(0f, -0.55f, 0.1f), new Vector3(0.3f, 0.5f, 0.2f));
        // The bail script's clip needs an audio source on the same object, added just below.
        var bail = bodyRoot.AddComponent<TriggerBodyBail>();
        bail.clip = Clip("bodyImpact", 0.5f);
        bail.impactVelMin = 2f;
        bodyRoot.AddComponent<AudioSource>();
        var broad = Box("BroadPhase", rider, 2, new Vector3(0f, 1f, 0f), new Vector3(3f, 3f, 3f));
        // The collider list is taken here, after all four limbs exist, so it holds the body,
        // spine, head and legs boxes.
        broad.gameObject.AddComponent<BroadPhaseHandler>().ragColliders = bodyRoot.GetComponentsInChildren<Collider>();

        // Sounds: grinding pegs and the rolling surface follow speed; pedals, tricks, pegs and squeaks play one-shots.
        var sounds = Obj("BikeSounds", rider).AddComponent<BikeSoundFX>();
        sounds.backPeg = Hub("BackPegGrind", sounds.gameObject);
        sounds.frontPeg = Hub("FrontPegGrind", sounds.gameObject);
        var rolling = Obj("RollingSurface", sounds.gameObject);
        // The rolling sound's audio source is on the same object as infiniteRizerByVel, added just
        // before it; its pitch range is 0.8 to 1.6 across speeds 0.5 to 8.
        rolling.AddComponent<AudioSource>();
        sounds.rollingSurface = rolling.AddComponent<infiniteRizerByVel>();
        sounds.rollingSurface.Clip = Clip("rollingSurface", 2f);
        sounds.rollingSurface.MinP = 0.8f; sounds.rollingSurface.MaxP = 1.6f;
        sounds.rollingSurface.MinSpeed = 0.5f; sounds.rollingSurface.MaxSpeed = 8f;
        sounds.rollingSurface.maxVol = 0.6f; sounds.rollingSurface.fadeSpeed = 2f;
        var pedals = Obj("PedalSound", rider);
        var pedal = pedals.AddComponent<pedalSound>();
        // Only pedal1 and barSpin are created through Sound, which adds the audio source on their
        // object; the other clips only hold data.
        pedal.pedal1 = Sound(pedals, "pedal1", 0.3f).clip;
        pedal.pedal2 = Clip("pedal2", 0.3f);
        var tricks = Obj("TrickSound", rider);
        var trickSound = tricks.AddComponent<trickSoundFX>();
        trickSound.barSpin = Sound(tricks, "barSpin", 0.5f).clip;
        trickSound.turnDownEnter = Clip("turnDownEnter", 0.5f);
        trickSound.turnDownExit = Clip("turnDownExit", 0.5f);
        trickSound.crankFlip = Clip("crankFlip", 0.5f);

        // The HUD: pedal, hop, spin and grind buttons, the trick stick in its shield, and the options corner.
        var input = hud.AddComponent<HudInputManager>();
        input.pedalButton = Button("PedalButton", hud, 0.9f, 0.12f, 0.14f, 0.2f);
        input.pedalButton.gameObject.AddComponent<PedalHopFix>();
        input.hopButton = Button("HopButton", hud, 0.75f, 0.12f, 0.12f, 0.18f);
        input.spinButton = Button("SpinButton", hud, 0.6f, 0.12f, 0.12f, 0.18f);
        input.smithButton = Button("SmithButton", hud, 0.68f, 0.38f).gameObject;
        input.feebleButton = Button("FeebleButton", hud, 0.82f, 0.38f).gameObject;
        // An invisible button, 0.3 by 0.16 around (0.85, 0.92), covers x 0.7 to 1.0 and y 0.84 to
        // 1.0, which holds the pause, help and restart buttons placed after it.
        input.OptionsBroadPhase = Button("OptionsBroadPhase", hud, 0.85f, 0.92f, 0.3f, 0.16f);
        input.OptionsBroadPhase.GetComponent<GUITexture>().color = Color.clear;
        input.pauseButton = Button("PauseButton", hud, 0.75f, 0.92f, 0.08f, 0.12f);
        input.helpButton = Button("HelpButton", hud, 0.85f, 0.92f, 0.08f, 0.12f);
        input.restartButton = Button("RestartButton", hud, 0.95f, 0.92f, 0.08f, 0.12f);
        var shield = Button("TrickShield", hud, 0.22f, 0.3f, 0.4f, 0.55f);
        // The stick and its larger shield share one centre; the shield is 0.4 by 0.55 of the
        // screen, the stick 0.1 by 0.15.
        var stickButton = Button("TrickStick", hud, 0.22f, 0.3f, 0.1f, 0.15f);
        var stick = stickButton.gameObject.AddComponent<MobileJoyStick>();
        stick.buttonLog = stickButton;
        stick.shieldLog = shield;
        stick.StickMover = Tex("StickMover", hud, 0.22f, 0.3f, 0.06f, 0.09f);
        stick.thumbStickTrans = stick.StickMover.transform;
        stick.MaxDistance = 80f;
        stick.numberOfTricks = TrickIcons.Length;
        stick.OnImages = new GameObject[TrickIcons.Length];
        stick.OffImages = new GameObject[TrickIcons.Length];
        for (int i = 0; i < TrickIcons.Length; i++)
        {
            // The angle steps back 45 degrees per index from straight up; i 2 gives 270 degrees,
            // so its icons sit at (0.09, 0.3), left of the stick's centre. The ring is 0.13 across
            // and 0.2 up.
            float a = 45f * ((8 - i) % 8) * Mathf.Deg2Rad, x = 0.22f + 0.13f * Mathf.Sin(a), y = 0.3f + 0.2f * Mathf.Cos(a);
            stick.OnImages[i] = Tex(TrickIcons[i] + "On", hud, x, y, 0.05f, 0.075f).gameObject;
            // Each trick's on and off icons sit at the same spot.
            stick.OffImages[i] = Tex(TrickIcons[i] + "Off", hud, x, y, 0.05f, 0.075f).gameObject;
        }
        Add<UnityEngine.UI.Text>("ScoreText", hud).gameObject.AddComponent<ScoreText>();
        Txt("FPS", hud, 0.05f, 0.95f).gameObject.AddComponent<FPSTracker>();

        // The rider's scripts.
        var motion = rider.AddComponent<Motion>();
        motion.frontWheel = frontWheel; motion.backWheel = backWheel; motion.frontPeg = frontPeg; motion.backPeg = backPeg;
        motion.bikesoundFX = sounds;
        // The squeak scripts come from Wheelset, on the two tires only, so this must follow the
        // Wheelset calls to find them.
        foreach (var squeak in rider.GetComponentsInChildren<wheelSqueek>()) squeak.motion = motion;
        rider.AddComponent<JoyStick>().tiltSensitivity = 2f;
        var grind = rider.AddComponent<GrindManager>();
        grind.frontWheel = frontWheel.gameObject;
        grind.backWheel = backWheel.gameObject;
        rider.AddComponent<ImpactCollider>();
        rider.AddComponent<collisionManager>();
        rider.AddComponent<Stabillity>();
        var flight = rider.AddComponent<flightPath_New>();
        flight.pathSteps = 30; flight.timeScaleCheck = 0.1f; flight.FlightStartYpos = 0.35f;
        // Layers 0 and 9 (mask 513): the ground and the rail, as the wheels' environment mask.
        flight.ridable = 1 | 1 << 9;
        var myIK = rider.AddComponent<MyIK>();
        myIK.spine = spine.transform; myIK.bike = bike.transform; myIK.IK = ik;
        myIK.spineLerpSpeed = 5f; myIK.returnSpineLerpSpeed = 5f; myIK.mannyLerpSpeed = 5f;
        myIK.spineBackPos = new Vector3(0f, 0f, -0.15f); myIK.spineForwardPos = new Vector3(0f, 0f, 0.15f);
        myIK.maxForwardLeanAngle = myIK.maxBackWardLeanAngle = 30f;
        myIK.noseyMinPos = new Vector3(0f, 0f, 0.05f); myIK.noseyMaxPos = new Vector3(0f, -0.1f, 0.2f);
        myIK.mannyMinPos = new Vector3(0f, 0f, -0.05f); myIK.mannyMaxPos = new Vector3(0f, -0.1f, -0.2f);
        myIK.noseyMinAngle = myIK.mannyMinAngle = 5f;
        myIK.noseyMaxAngle = myIK.mannyMaxAngle = 45f;
        myIK.testDist = 0.1f; myIK.testSpeed = 1f; myIK.impactTimeSpacing = 0.3f; myIK.liftSpeed = 2f;
        var physics = rider.AddComponent<PhysicsAnimation>();
        physics.mobileJoyStick = stick;
        physics.hudInput = input;
        physics.hopForce = 5f; physics.quickHopForce = 3.5f; physics.pedalForce = 50f; physics.maxPedalSpeed = 8f;
        // Spin acceleration, top speed, impulse and help speed are all negative.
        physics.spinAcc = -2400f; physics.spinMaxVel = -720f; physics.spinImpulseValue = -360f;
        physics.spinHelpSpeed = -400f; physics.SpinSnapMargin = 20f; physics.flipSpeed = 90f;
        physics.mannyStartAngle = physics.noseyStartAngle = 5f;
        physics.mannyMinTorque = physics.noseyMinTorque = physics.iceMinTorque = physics.toothMinTorque = -5f;
        physics.mannyMaxTorque = physics.noseyMaxTorque = physics.iceMaxTorque = physics.toothMaxTorque = 5f;
        physics.mannySetDownTorque = physics.noseySetDownTorque = 5f;
        physics.idleFadeSpeed = 0.2f; physics.snapRegSpeed = 1f; physics.preloadIdleSpeed = 1f;
        var rag = rider.AddComponent<RagDollManager>();
        rag.root = bodyRoot; rag.bikeTransform = bike.transform; rag.playerBody = body; rag.playerAnimations = anim; rag.inverseK = ik;
        rag.frameGrinder = frame; rag.backSheild = backShield; rag.frontShield = frontShield;
        rag.frontEndRagColliders = frontRag; rag.backEndColliders = backRag; rag.frontEnd = frontEnd.transform;
        // Limbs move from layer 11 while crashed back to layer 2 at rest, the layer Limb gives
        // them; AutoResetTimer is 3.
        rag.bodyBodyLayer = 11; rag.noBodyColLayer = 2; rag.AutoResetTimer = 3f;

        var trick = Txt("TrickText", null, 0.5f, 0.75f).gameObject.AddComponent<trickSting>();
        trick.motion = motion;
        trick.DisplayText = trick.GetComponent<GUIText>();
        // The landed text sits below the trick text, at 0.65 of the screen height against 0.75.
        trick.landedText = Txt("LandedText", null, 0.5f, 0.65f);
        trick.smallFontSize = 18; trick.largeFontSize = 26;

        // The camera rig follows the rider from the side; its gyro dips on impacts and the camera, a little above
        // the gyro, shakes on G.
        var rig = Obj("CameraRig");
        var gyro = Obj("Gyro", rig);
        var cam = Obj("Main Camera", gyro);
        cam.transform.localPosition = new Vector3(0f, 0.3f, 0f);
        // The MainCamera tag is what Camera.main looks up.
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        var shake = cam.AddComponent<CamOssilate>();
        shake.impactAmplitude = 0.2f; shake.impactSpeed = 12f;
        var follow = rig.AddComponent<shadowCamFollow>();
        follow.target = rider.transform; follow.gyro = gyro.transform; follow.motion = motion; follow.flight = flight;
        follow.followSpeed = 5f;
        // Every offset has negative x, so the rig watches from the rider's -x side at a distance
        // of 4 to 6.
        follow.idleOffset = new Vector3(-6f, 1.5f, 0f); follow.idleFollowSpeed = 2f;
        follow.grindOffset = new Vector3(-5f, 2.5f, 0f); follow.grindFollowSpeed = 2f;
        follow.mannyOffset = new Vector3(-4f, 1f, 0f); follow.mannyFollowSpeed = 2f;
        follow.noseyOffset = new Vector3(-4f, 2f, 0f); follow.noseyFollowSpeed = 2f;
        // Keys at 0, 0.1 and 0.3: the dip falls to -0.2 and comes back to 0.01.
        follow.impactCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.1f, -0.2f), new Keyframe(0.3f, 0.01f));
        // The curve falls from 0 at 0 to -0.02 at 10.
        follow.distanceCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(10f, -0.02f));
        var shadow = Obj("Shadow").AddComponent<ShadowFallow>();
        shadow.target = rider.transform;
        // The shadow follows the rider; with the rider at y 0.35 a height of -0.33 gives y 0.02,
        // if the height is added to the target's.
        shadow.height = -0.33f;
        var sideCam = Obj("SideScrollCam").AddComponent<SideScrollCamVeiwer>();
        sideCam.panSideSpeed = sideCam.panUpSpeed = 0.1f;
    }

    // A box collider at a local position; a trigger unless it is solid ground.
    static BoxCollider Box(string name, GameObject parent, int layer, Vector3 at, Vector3 size, bool trigger = true)
    {
        var box = Add<BoxCollider>(name, parent);
        // The layer belongs to the object and covers every component on it.
        box.gameObject.layer = layer;
        // Set after Add has parented the object, so the position is relative to the parent, or the
        // world when the parent is null.
        box.transform.localPosition = at;
        box.size = size;
        box.isTrigger = trigger;
        return box;
    }

    // A ragdoll limb: kinematic body, trigger box, tagged "body" so TriggerBodyBail ignores it.
    static GameObject Limb(string name, GameObject parent, Vector3 at, Vector3 size)
    {
        // Layer 2 and a trigger, as Box makes it.
        var limb = Box(name, parent, 2, at, size).gameObject;
        limb.tag = "body";
        // Kinematic, so the limb rides with the rider instead of falling until RagDollManager
        // takes over.
        limb.AddComponent<Rigidbody>().isKinematic = true;
        return limb;
    }

    // A wheel set (tire or pegs): its wheel collider, the Wheel script and its hit sound; a tire has a rim that turns.
    static Wheel Wheelset(string name, GameObject parent, float z, string tag, int layer, bool tire)
    {
        var go = Obj(name, parent);
        go.tag = tag;
        go.layer = layer;
        go.transform.localPosition = new Vector3(0f, 0f, z);
        var collider = go.AddComponent<WheelCollider>();
        // A tire's radius is 0.35 and a peg's is 0.1.
        collider.radius = tire ? 0.35f : 0.1f;
        // Only tires start grounded; the script's ground and lift steps flip this flag on every
        // wheel under an object.
        collider.grounded = tire;
        go.AddComponent<AudioSource>();
        var wheel = go.AddComponent<Wheel>();
        // The mask is 513, layers 0 and 9.
        wheel.environment = 1 | 1 << 9;   // the ground and the rails
        wheel.GrindableLayerNum = 9;
        wheel.wheelHubFriction = 5f;
        // Looks upward from the parent; neither the bike nor the front end has a body, so it
        // reaches the rider's.
        wheel.playerBody = parent.GetComponentInParent<Rigidbody>();
        // Only tires have a rim object to turn, made just below.
        wheel.HasRotatingTransform = tire;
        if (tire)
        {
            wheel.wheel = Obj(name + "Rim", go);
            go.AddComponent<wheelSqueek>().wheelHit = Clip(name + "Squeak", 0.3f);
        }
        else go.AddComponent<pegSound>().pegHit = Clip(name + "Hit", 0.3f);
        return wheel;
    }

    static HubSound Hub(string name, GameObject parent)
    {
        var go = Obj(name, parent);
        go.AddComponent<AudioSource>();
        var hub = go.AddComponent<HubSound>();
        hub.lowClip = Clip(name + "Low", 0.5f);
        hub.medClip = Clip(name + "Med", 0.5f);
        hub.highClip = Clip(name + "High", 0.5f);
        // The three speed bands overlap: 2 to 3 is both low and medium, 5 to 6 both medium and
        // high.
        hub.lowMinSpeed = 0f; hub.lowMaxSpeed = 3f;
        hub.medMinSpeed = 2f; hub.medMaxSpeed = 6f;
        hub.highMinSpeed = 5f; hub.highMaxSpeed = 10f;
        return hub;
    }
}
