using System.Reflection;
using App.Ui;
using StandIn;
using UnityEngine;
using Xunit;
using static StandInGame;

public class ThirdPersonCameraTests
{
    static Transform Build(StandInGame game)
    {
        // The mode is static and outlives a test, so it is set back to 0, the mode with both
        // cameras off, before building.
        typeof(SceneBuilder).GetField("cameraMode", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
        game.LocalPlayer.transform.position = new Vector3(1f, 0f, 5f);
        game.LocalPlayer.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
        new GameObject("Host").AddComponent<SceneBuilder>();
        SceneBuilder.BuildScene();
        return game.LocalPlayer.transform.Find("Camera");
    }

    [Fact]
    public void BuildSceneMakesTwoHiddenCamerasAndTheMiddleButtonCyclesThem()
    {
        Transform anchor = Build(TestWorld.Fresh());
        Camera[] cams = { anchor.Find(S(664924)).GetComponent<Camera>(), anchor.Find(S(664948)).GetComponent<Camera>() };
        Assert.All(cams, c => Assert.False(c.enabled));
        TestWorld.Frames(1);

        // After one frame each camera sits 2 units from the anchor along its forward axis. The
        // first is behind it facing the same way; the second is in front, turned 180 degrees about
        // Y.
        Vector3 back = anchor.forward * 2f;
        Assert.Equal(anchor.position - back, cams[0].transform.position);
        Assert.Equal(anchor.position + back, cams[1].transform.position);
        Assert.Equal(anchor.rotation, cams[0].transform.rotation);
        Assert.Equal(anchor.rotation * Quaternion.Euler(0f, 180f, 0f), cams[1].transform.rotation);
        foreach (Camera c in cams)
        {
            GameObject go = c.gameObject;
            // Each camera must carry no collider or visible mesh, and its rigidbody must be
            // kinematic without gravity.
            Assert.True(go.GetComponent<Collider>() == null && go.GetComponent<Renderer>() == null && go.GetComponent<MeshFilter>() == null);
            Assert.True(go.GetComponent<Rigidbody>().isKinematic && !go.GetComponent<Rigidbody>().useGravity);
            Assert.True(go.hideFlags.HasFlag(HideFlags.DontUnloadUnusedAsset));
            Assert.Equal(60f, c.fieldOfView);
        }

        // Three presses step the mode 0→1→2→0: first camera only, then second only, then neither.
        foreach ((bool, bool) expected in new[] { (true, false), (false, true), (false, false) })
        {
            Engine.PressMouseButton(2);
            TestWorld.Frames(1);
            Assert.Equal(expected, (cams[0].enabled, cams[1].enabled));
        }
    }

    [Fact]
    public void ScrollMovesBothCamerasBySignOnlyInACameraModeAndNothingRunsWithACameraMissing()
    {
        Transform anchor = Build(TestWorld.Fresh());
        Transform a = anchor.Find(S(664924)), b = anchor.Find(S(664948));
        TestWorld.Frames(1);
        // step is a single 0.1-unit move along the first camera's forward axis, whatever the
        // scroll value's size.
        Vector3 pa = a.position, pb = b.position, step = a.forward * 0.1f;
        // In mode 0 a scroll of 5 moves neither camera.
        Engine.SetAxis(S(664974), 5f);
        TestWorld.Frames(1);
        Assert.True(a.position == pa && b.position == pb);

        // CycleState enters mode 1. A positive scroll then moves each camera 0.1 along its own
        // forward axis. That is why the second camera, facing the other way, ends at pb − step.
        SceneBuilder.CycleState();
        TestWorld.Frames(1);
        Assert.Equal(pa + step, a.position);
        Assert.Equal(pb - step, b.position);
        // A scroll of −0.01 undoes a full step, showing that only the sign of the axis counts.
        Engine.SetAxis(S(664974), -0.01f);
        TestWorld.Frames(1);
        Assert.True(a.position == pa && b.position == pb);

        // With the second camera destroyed, neither the mode change nor the scroll has any effect.
        // The first camera stays enabled from mode 1 and stays at pa.
        Object.DestroyImmediate(b.gameObject);
        SceneBuilder.CycleState();
        TestWorld.Frames(1);
        Assert.True(a.GetComponent<Camera>().enabled && a.position == pa);
    }
}
