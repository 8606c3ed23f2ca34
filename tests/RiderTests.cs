// The rider in a level: riding, tricks, crash, camera and bike sounds.
using System;
using RootMotion.FinalIK;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test drives level 1 with a text script through Run and passes a probe that receives the
/// name of each "# name" marker as the script reaches it. The probes compare that name to decide
/// which assertions apply at that point.
/// </summary>
public class RiderTests
{
    // From the intro through the main menu (enter, centre button, play) into level 1, then the script.
    static string Run(string script, Action<string> probe = null)
    {
        // Play.ToLevel1 is put in front of every script, so each test starts from the intro and
        // reaches level 1 before its own commands run.
        string output = Play.Run("intro", Play.ToLevel1 + script, null, probe);
        // These checks run after every script, so every test also fails if the level changed or
        // the engine logged any error.
        Assert.Equal("level1", Application.loadedLevelName);
        Assert.Empty(EngineHost.Errors);
        return output;
    }

    /// <summary>
    /// Pedal holds the pedal button for 60 and then waits. Hop holds the trick stick for 40 and
    /// releases it, which the tests use as a hop.
    /// </summary>
    const string Pedal = "hold PedalButton 60\nrelease\nwait 10\n", Hop = "press TrickStick\nwait 40\nrelease\nwait 2\n";
    /// <summary>
    /// Lift takes both wheels off the ground and Land puts both back, front wheel first each time.
    /// </summary>
    const string Lift = "lift FrontWheel\nlift BackWheel\n", Land = "ground FrontWheel\nground BackWheel\n";

    /// <summary>
    /// Each call looks the object up again by name rather than caching it. Values therefore come
    /// from the scene as it is now, even after a level restart.
    /// </summary>
    static T Get<T>(string name) where T : Component { return Host.Find(name).GetComponent<T>(); }
    static Motion Motion { get { return Get<Motion>("Rider"); } }
    static Rigidbody Rider { get { return Get<Rigidbody>("Rider"); } }
    static string Text(string name) { return Get<GUIText>(name).text; }
    static AudioSource Audio(string name) { return Get<AudioSource>(name); }
    static IKSolverFullBodyBiped IK { get { return Get<FullBodyBipedIK>("Rider").solver; } }

    [Fact]
    public void PedalRidesForwardTheStickHopsTiltLeansInTheAirAndItLands()
    {
        // The script hops before any pedalling to check that the rider stays still. It then
        // pedals, hops and lifts both wheels, tilts with accel x 0.5 for 30, levels out for 20,
        // lands, and finally touches the back pegs to the ground.
        Run(Hop + "# held\n" + Pedal + "# pedalled\n" + Hop + "# hopped\n" + Lift + "accel 0.5 0 0\nwait 30\n# air\naccel 0 0 0\nwait 20\n" +
            Land + "wait 20\n# landed\ncollide BackPegs Ground Stay\n# contact\n", at =>
        {
            var rider = Rider;
            if (at == "held") Assert.Equal(Vector3.zero, rider.velocity);   // held still until the first pedal
            if (at == "pedalled")
            {
                // Riding forward moves the rider toward negative z, so after one pedal the
                // position is past -5 and the forward speed is above 7.
                Assert.True(rider.transform.position.z < -5f && Motion.GetForwardVel() > 7f && Motion.IsGrounded());
                Assert.True(Audio("PedalSound").oneShotCount > 3);
            }
            if (at == "hopped") Assert.True(rider.velocity.y > 3f);
            // Facing forward matches Euler(0, 180, 0), so an angle above 10 degrees from it shows
            // that the tilt leaned the rider in the air.
            if (at == "air") Assert.True(Motion.IsAir() && Quaternion.Angle(rider.transform.rotation, Quaternion.Euler(0f, 180f, 0f)) > 10f);
            if (at == "landed") Assert.True(Motion.IsGrounded() && !RagDollManager.Instance.IsDead());
            if (at == "contact") Assert.True(ImpactCollider.Instance.GetBackPegGrounded() && ImpactCollider.Instance.IsGrinding());
        });
    }

    [Fact]
    public void AWheelieWithTiltScoresMannyOrNoseyAfterItsTimeAndRunsThePose()
    {
        // In each case one wheel is lifted with a tilt. The third case lifts the front wheel with
        // no tilt: it still plays "manny" at camera offset 1, but it must score no trick text.
        foreach (var (wheel, tilt, trick, state, cameraOffset) in new[] { ("FrontWheel", "0.3", "Manny", "manny", 1f), ("BackWheel", "0.3", "Nosey", "nosey", 2f), ("FrontWheel", "0", "", "manny", 1f) })
            Run(Pedal + "lift " + wheel + "\naccel " + tilt + " 0 0\nwait 10\n# early\nwait 35\n# held\n", at =>
            {
                // At 10 after the lift no trick has been scored yet. By "held", at 45, the trick's
                // time has passed.
                if (at == "early") Assert.Equal("", Text("TrickText"));
                if (at == "held")
                {
                    Assert.Equal(trick, Text("TrickText"));
                    Assert.True(Get<Animation>("Rider").IsPlaying(state));
                    float cameraHeight = Host.Find("CameraRig").transform.position.y - Rider.transform.position.y;
                    // The camera rig's height above the rider must be within 0.3 of the expected
                    // offset, for example 1 for manny and 2 for nosey.
                    Assert.True(Mathf.Abs(cameraHeight - cameraOffset) < 0.3f);   // the camera takes the state's offset
                }
            });
    }

    [Fact]
    public void InAMannyOrNoseyTiltingBackLiftsTheNoseAndTiltingForwardLowersIt()
    {
        // A hop tilt of -0.5 lands on the back wheel and 0.5 lands on the front wheel. Each
        // landing is then crossed with both tilts, giving four runs.
        foreach (var (hopTilt, wheel) in new[] { ("-0.5", "BackWheel"), ("0.5", "FrontWheel") })
            foreach (var tilt in new[] { "-0.5", "0.5" })
            {
                // This value is captured by the probe at "landed" and compared at "tilted" within
                // the same run, so it is reset for each of the four runs.
                float landed = 0f;
                Run(Pedal + Hop + Lift + "accel " + hopTilt + " 0 0\nwait 15\nground " + wheel + "\nwait 2\n# landed\naccel " + tilt + " 0 0\nwait 20\n# tilted\n", at =>
                {
                    // The nose height is forward.y. Tilting back (-0.5) must raise it more than
                    // 0.05 above its landed value, and tilting forward must lower it by more than
                    // 0.05.
                    float nose = Rider.transform.forward.y;
                    if (at == "landed") landed = nose;
                    else Assert.True(tilt == "-0.5" ? nose > landed + 0.05f : nose < landed - 0.05f);
                });
            }
    }

    [Fact]
    public void HoldingThePedalAloneLetsGoOfAStuckStickOnceUntilASecondFingerTouches()
    {
        // The stick's press slides onto its shield, so only a lift of every finger would clear the stick button.
        // The pedal pressed again fires no more until a second finger has touched.
        string o = Run("touch 211,192\ntouch 300,192\ntouch 300,192 864,77\ntouch - 864,77\nwait 5\n# pedal\nrelease\nwait 2\n" +
            "touch 864,77\nwait 5\ntouch 864,77 500,500\ntouch 864,77\nwait 5\n", at =>
            Assert.False(Get<TouchButtonLogic>("TrickStick").IsHeld() || MobileJoyStick.Instance.IsHeld()));
        // Splitting on the marker gives one piece more than the number of matches; for example,
        // two "SET FIX HOP" lines give three pieces, so the count is 2.
        Assert.Equal(2, o.Split("SET FIX HOP").Length - 1);
    }

    [Fact]
    public void AStickDraggedOffItsShieldCentresOnTheNextTouchOfTheShield()
    {
        // The first finger slides off the shield (the stick stays held); a second finger on the shield is the new centre.
        Run("press TrickStick\ndrag 290 0 5\nwait 2\ntouch 501,192 250,250\nwait 3\n# again\n", at =>
        {
            // A stick that is centred on the new touch reads zero position. Its finger ID of -1
            // shows that no finger is tracked.
            Assert.Equal(Vector2.zero, MobileJoyStick.Instance.StickPos());
            Assert.Equal(-1, MobileJoyStick.Instance.GetCurrentID());
        });
    }

    [Fact]
    public void PegsAndTiresOnARailGiveTheGrindsWithTheirSoundAndGrindManagerSwapsLayers()
    {
        // Each case gives contact commands, a tilt, the expected trick text and the grind sound
        // source. With a 0.3 tilt, back pegs give Ice and front pegs give Tooth instead of Pegs.
        var cases = new[] { ("lift FrontWheel\nground FrontPegs", "0", "Feeble", "FrontPegGrind"), ("ground BackPegs", "0", "Smith", "BackPegGrind"),
            (Lift + "ground FrontPegs\nground BackPegs", "0", "Pegs", "FrontPegGrind"), (Lift + "ground BackPegs", "0.3", "Ice", "BackPegGrind"),
            (Lift + "ground FrontPegs", "0.3", "Tooth", "FrontPegGrind") };
        foreach (var (contact, tilt, trick, sound) in cases)
            Run(Pedal + contact + "\naccel " + tilt + " 0 0\nwait 45\n# grind\n", at =>
            {
                Assert.Equal(trick, Text("TrickText"));
                // The grind sound must be playing at a pitch above 1.5 while the grind lasts.
                Assert.True(Audio(sound).isPlaying && Audio(sound).pitch > 1.5f);
                Assert.True(Motion.IsGrinding());
            });
        Run(Pedal + Hop + Lift + "press SmithButton\nwait 5\n# smith\nrelease\nwait 5\n# off\n", at =>
            Assert.Equal(at == "smith" ? 8 : 12, Host.Find("BackWheel").layer));
        // No contact commands are given here; the script waits 150 after pedalling and expects the
        // trick text from the rail.
        Run(Pedal + "wait 150\n# rail\n", at => Assert.Equal("Double Tire Ride", Text("TrickText")));   // both tires ride the rail
    }

    [Fact]
    public void TheTrickStickRunsTheTrickOfItsSectorWithItsSoundIKAndText()
    {
        // Dragging the stick 100 to the left selects the Barspin sector. The "screen" step writes
        // the HUD texts into the output that is checked below.
        string o = Run(Pedal + "press TrickStick\ndrag -100 0 5\nwait 3\n" + Lift + "wait 5\n# trick\nwait 40\n" + Land + "release\nwait 30\n# landed\nscreen\n", at =>
        {
            if (at == "trick")
            {
                Assert.Equal("Barspin", Text("TrickText"));
                Assert.True(Host.Find("BarspinOn").activeSelf && !Host.Find("BarspinOff").activeSelf);
                Assert.Equal("barSpin", Audio("TrickSound").lastOneShot.name);
                // During the trick, both the left hand and body IK position weights are zero.
                // After landing, the left hand weight is back at 1.
                Assert.Equal(0f, IK.leftHandEffector.positionWeight);
                Assert.Equal(0f, IK.bodyEffector.positionWeight);
            }
            if (at == "landed") Assert.Equal(1f, IK.leftHandEffector.positionWeight);
        });
        Assert.Contains("CHECK TRICK: Barspin", o);
        Assert.Contains("LandedText: text \"Trick Landed!\"", o);
        Assert.Contains("ScoreText: text \"score0\"", o);
        Assert.Contains("FPS: text \"60.00\"", o);

        // Dragging the stick 100 along y selects Turndown instead, with its own enter sound and
        // hop animation.
        Run(Pedal + "press TrickStick\ndrag 0 100 5\nwait 3\n" + Lift + "wait 5\n# turndown\n", at =>
        {
            Assert.Equal("Turndown", Text("TrickText"));
            Assert.Equal("turnDownEnter", Audio("TrickSound").lastOneShot.name);
            Assert.True(Get<Animation>("Rider").IsPlaying("turnDownHop"));
        });
        // Holding SpinButton for 6 scores "180" and holding it for 30 scores "360".
        foreach (var (frames, spin) in new[] { ("6", "180"), ("30", "360") })
            Run(Pedal + Hop + Lift + "press SpinButton\nwait " + frames + "\nrelease\nwait 50\n" + Land + "wait 20\n# landed\n",
                at => Assert.Equal(spin, Text("TrickText")));
    }

    [Fact]
    public void AHitOnTheBodyRagdollsTheRiderLoosensTheBikeAndRestartsTheLevel()
    {
        // The first Body trigger comes before any broad phase, so it must not kill the rider. The
        // broad phase is then entered and exited, and only a Body trigger inside a new broad phase
        // crashes the rider. After the crash, 240 waits lead to the reset.
        Run("hold PedalButton 30\nrelease\ntrigger Body Ground\nwait 10\n# alive\ntrigger BroadPhase Ground\n# near\n" +
            "trigger BroadPhase Ground exit\ntrigger Body Ground\nwait 10\n# clear\ntrigger BroadPhase Ground\ntrigger Body Ground\nwait 5\n# crashed\ncollide Body Ground\n# thud\nwait 240\n# reset\n", at =>
        {
            if (at == "alive" || at == "clear") Assert.False(RagDollManager.Instance.IsDead());   // the body's colliders are off outside the broad phase
            // The head collider is on only between the broad phase trigger and its exit: it is
            // true at "near" and false at "clear".
            if (at == "near" || at == "clear") Assert.Equal(at == "near", Get<BoxCollider>("Head").enabled);
            if (at == "crashed")
            {
                var bike = Host.Find("Bike");
                Assert.True(RagDollManager.Instance.IsDead() && Rider.isKinematic);
                Assert.Null(bike.transform.parent);
                // After the crash the bike has no parent, and the front end joint is connected to
                // the bike's rigidbody.
                Assert.Same(bike.GetComponent<Rigidbody>(), Get<ConfigurableJoint>("FrontEnd").connectedBody);
                Assert.Equal(0f, Get<FullBodyBipedIK>("Rider").solver.IKPositionWeight);
                Assert.False(Get<Animation>("Rider").enabled);
                var spine = Get<BoxCollider>("Spine");
                Assert.True(spine.enabled && !spine.isTrigger && !Get<Rigidbody>("Spine").isKinematic);
            }
            if (at == "thud") Assert.Equal("bodyImpact", Audio("Body").lastOneShot.name);
            if (at == "reset")
            {
                Assert.Equal("level1", Application.loadedLevelName);
                // A time since level load under 2 after 240 waits shows that the level was loaded
                // again, not merely left running.
                Assert.True(Time.timeSinceLevelLoad < 2f && !RagDollManager.Instance.IsDead());
                // The rider is again the bike's parent, which undoes the unparenting checked at
                // "crashed".
                Assert.Equal(Host.Find("Rider").transform, Host.Find("Bike").transform.parent);
            }
        });
    }

    [Fact]
    public void TheCameraFollowsWithTheStatesOffsetAndShakesOnImpacts()
    {
        // The script idles, grinds on the front pegs, hops and lands, and presses G and LeftArrow.
        // G is released before "settled", so the shake and the key effects can be checked apart.
        Run("wait 60\n# idle\n" + Pedal + "lift FrontWheel\nground FrontPegs\nwait 90\n# grind\nlift FrontPegs\nground FrontWheel\nwait 10\n" + Hop + Lift + "wait 50\n" + Land + "wait 6\n# impact\nkey G\nkey LeftArrow\nwait 5\n# keys\nunkey G\nwait 30\n# settled\n", at =>
        {
            Vector3 offset = Host.Find("CameraRig").transform.position - Host.Find("Rider").transform.position;
            // At idle the camera rig sits about 6 behind along x, within 0.5, and 1.5 above the
            // rider, within 0.3.
            if (at == "idle") Assert.True(Mathf.Abs(offset.x + 6f) < 0.5f && Mathf.Abs(offset.y - 1.5f) < 0.3f);
            if (at == "grind") Assert.True(offset.y > 2.2f);
            if (at == "impact") Assert.True(Host.Find("Gyro").transform.localPosition.y < -0.05f);
            if (at == "keys")
            {
                Assert.True(Host.Find("Main Camera").transform.localPosition.y < 0.25f);
                // The third argument compares to 3 decimal places.
                Assert.Equal(0.5f, Host.Find("SideScrollCam").transform.position.z, 3);
            }
            if (at == "settled") Assert.True(Mathf.Abs(Host.Find("Main Camera").transform.localPosition.y - 0.3f) < 0.05f);   // the shake ends near where it began
            // This check runs at every marker: the shadow always stays 0.33 below the rider.
            Assert.Equal(Host.Find("Rider").transform.position.y - 0.33f, Host.Find("Shadow").transform.position.y, 3);
        });
    }

    [Fact]
    public void TheCameraHoldsItsHeightOverAShortHopAndFollowsALongOne()
    {
        // A press of 5 gives an impact time of 0.7 and a press of 40 gives 1.0. Only the first is
        // below 0.87, so the camera holds its height for the short hop and follows the long one.
        foreach (var (frames, impactTime) in new[] { ("5", 0.7f), ("40", 1f) })
        {
            float height = 0f;
            Run(Pedal + "press TrickStick\nwait " + frames + "\nrelease\nwait 2\n" + Lift + "wait 4\n# up\nwait 20\n# top\n", at =>
            {
                float y = Host.Find("CameraRig").transform.position.y;
                // The camera height is recorded at "up", 4 after the lift, and compared at "top",
                // 20 later, with a tolerance of 0.01.
                if (at == "up") height = y;
                else Assert.Equal(impactTime < 0.87f, Mathf.Abs(y - height) < 0.01f);   // shadowCamFollow's MaxNofollowHeightTime
                // The impact time is compared to one decimal place.
                Assert.Equal(impactTime, Get<flightPath_New>("Rider").GetImpactTime(), 1);
            });
        }
    }

    [Fact]
    public void BikeSoundsFollowSpeedAndHits()
    {
        // "still" comes before any pedalling, when the rolling sound must be silent.
        Run("# still\n" + Pedal + "# rolling\nlift FrontWheel\nground FrontPegs\nwait 30\n# grind\nlift FrontPegs\nground FrontWheel\nwait 5\n# rolled\n" +
            Hop + Lift + "press SpinButton\nwait 6\nrelease\nwait 50\nground BackPegs\n" + Land + "wait 5\n# fakie\n", at =>
        {
            var rolling = Audio("RollingSurface");
            if (at == "still") Assert.Equal(0f, rolling.volume);
            if (at == "rolling") Assert.True(rolling.isPlaying && rolling.volume > 0.5f && rolling.pitch > 1.2f);
            // The grind is checked by clip name, which must be the high grind clip.
            if (at == "grind") Assert.True(Audio("FrontPegGrind").isPlaying && Audio("FrontPegGrind").clip.name == "FrontPegGrindHigh");
            if (at == "rolled") Assert.False(Audio("FrontPegGrind").isPlaying);
            if (at == "fakie")
            {
                // A 180 spin followed by landing on the back pegs plays a back wheel squeak and a
                // back pegs hit.
                Assert.Equal("BackWheelSqueak", Audio("BackWheel").lastOneShot.name);
                Assert.Equal("BackPegsHit", Audio("BackPegs").lastOneShot.name);
            }
        });
    }

    [Fact]
    public void TheHudsPauseHelpAndRestartButtonsReachPauseControl()
    {
        // Pausing sets the time scale to 0 and hides the HUD. Help also stops time but shows the
        // help menu.
        Run("tap PauseButton\nwait 20\n# paused\n", at => Assert.True(Time.timeScale == 0f && !Host.Find("HUD").activeSelf));
        Run("tap HelpButton\nwait 5\n# help\n", at => Assert.True(Time.timeScale == 0f && Host.Find("HelpMenu").activeSelf));
        // After a restart, 60 waits are not enough for the rider to leave z = 0, so the position
        // shows the level was restarted.
        Run(Pedal + "tap RestartButton\nwait 60\n# restarted\n", at => Assert.Equal(0f, Host.Find("Rider").transform.position.z));
    }
}
