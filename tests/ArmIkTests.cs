/*
 * Tests for VrIkArmController, whose settings are static: Start sets every one of them, adds the
 * controller to a new host object and returns the bone the tests watch. InitializeIkController
 * disables the player's VRCVrIkController and suspends IK, and frames then turn the bone.
 * ReleaseIkReferences re-enables the controller, clears the suspension and puts the bone back.
 */
using App.Ui;
using StandIn;
using UnityEngine;
using Xunit;
using static StandInGame;

public class ArmIkTests
{
    static Transform Start(StandInGame game, bool auto, bool right, bool hand)
    {
        VrIkArmController.AutoCalibrate = auto;
        VrIkArmController.RightArmEnabled = right;
        VrIkArmController.HandTrackingPaused = hand;
        VrIkArmController.IkSuspended = false;
        VrIkArmController.MaxAngle = 180f;
        new GameObject("Host").AddComponent<VrIkArmController>();
        return game.LocalPlayer.transform.Find(S(665288));
    }

    [Fact]
    public void SuspendTurnAndReleaseTheArm()
    {
        StandInGame game = TestWorld.Fresh();
        Transform bone = Start(game, false, true, false);
        var ik = game.LocalPlayer.transform.Find(S(665218)).GetComponent<VRCVrIkController>();
        Quaternion start = bone.localRotation;
        VrIkArmController.InitializeIkController();
        Assert.True(!ik.enabled && VrIkArmController.IkSuspended);

        Engine.Frame(0.1f);
        Assert.Equal(Quaternion.Euler(0f, 48f, 0f), bone.localRotation);

        VrIkArmController.ReleaseIkReferences();
        Assert.True(ik.enabled && !VrIkArmController.IkSuspended);
        Assert.Equal(start, bone.localRotation);
        VrIkArmController.IkSuspended = true;
        // Setting IkSuspended again by hand is not enough: after the release, a frame leaves the
        // bone at its start rotation.
        Engine.Frame(0.1f);
        Assert.Equal(start, bone.localRotation);
    }

    [Fact]
    public void EachFlagTurnsOnceAndNothingTurnsWithSuspensionOffOrTheBoneGone()
    {
        StandInGame game = TestWorld.Fresh();
        Transform bone = Start(game, true, true, true);
        VrIkArmController.MaxAngle = 90f;
        Quaternion r = bone.localRotation * Quaternion.AngleAxis(45f, Vector3.right) * Quaternion.AngleAxis(45f, Vector3.up) * Quaternion.AngleAxis(45f, Vector3.forward);
        VrIkArmController.InitializeIkController();
        Engine.Frame(0.5f);
        // The expected rotation is the start rotation followed by 45-degree turns about x, then y,
        // then z, with MaxAngle 90 and a 0.5 second frame.
        Assert.Equal(r, bone.localRotation);

        VrIkArmController.IkSuspended = false;
        Engine.Frame(0.5f);
        Assert.Equal(r, bone.localRotation);

        VrIkArmController.IkSuspended = true;
        Object.DestroyImmediate(bone.gameObject);
        Engine.Frame(0.5f);
        Assert.Equal(r, bone.localRotation);
        // Cleared so that the static flag does not carry over into other tests.
        VrIkArmController.IkSuspended = false;
    }
}
