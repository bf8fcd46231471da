/*
 * Checks the chase camera rig around a car at the origin: its resting spot behind and above, a
 * drag that orbits it 15 degrees and is kept through a switch of view and back, recentring a few
 * seconds after the car moves, and a closer spot at speed.
 */
using UnityEngine;
using Xunit;

public class CameraTests
{
    static Vector3 Rig() => Scenes.Find("CameraRig").transform.position;

    // Degrees around the car, 0 behind it.
    static float Yaw() => (float)System.Math.Atan2(-Rig().x, -Rig().z) * Mathf.Rad2Deg;

    // On the ray from 0.2 above the car toward (0, height, -distance), less the near clip plane.
    static void AssertBehind(float distance, float height)
    {
        var direction = new Vector3(0f, height, -distance);
        // For distance 6 and height 2 the ray is about 6.325 long, so the rig is expected 6.025
        // along it, about (0, 2.105, -5.715); the .3 is the stub camera's nearClipPlane.
        Vector3 expected = new Vector3(0f, .2f, 0f) + direction.normalized * (direction.magnitude - .3f);
        Assert.InRange((Rig() - expected).magnitude, 0f, .01f);
    }

    [Fact]
    public void ChaseCameraFollowsOrbitsSwitchesAndRecentres()
    {
        Play.FirstLaunch(2);
        Play.Do("wait 1.5");
        AssertBehind(6f, 2f);

        Play.Do("drag 100 0", "wait 3");
        Assert.Equal(15f, Yaw(), 1);
        Play.Do("click NextCamera", "wait 3");
        Assert.True(Rig().z > 5f);
        Play.Do("click NextCamera", "wait 3");
        Assert.Equal(15f, Yaw(), 1);

        Play.Do("speed 5", "wait 1.5");
        Assert.Equal(15f, Yaw(), 1);
        Play.Do("wait 3");
        Assert.InRange(Yaw(), -.5f, .5f);
    }

    [Fact]
    public void AtSpeedTheCameraComesInToThreeQuarters()
    {
        Play.FirstLaunch(2);
        // 27.7778 metres per second is 100 km/h.
        Play.Do("speed 27.7778", "wait 1");
        AssertBehind(4.5f, 1.5f);
    }
}
