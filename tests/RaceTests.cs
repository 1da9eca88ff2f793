/*
 * Drives the race scene with frame counts, held keys, tilt, swipes and taps, then checks the
 * player's speed, height, heading and orientation, the camera rig, the speedometer and cleanup on
 * leaving. Race starts the host, taps play and hands back the Player object before any frames run.
 * Numbers are compared with xunit's precision argument, which rounds both sides to that many
 * decimals.
 */
using System;
using UnityEngine;
using Xunit;

public class RaceTests
{
    static GameObject Race()
    {
        Host.Start();
        Lines.Play("tap 706 732");
        return GameObject.Find("Player");
    }

    [Fact]
    public void CarCountsDownDrivesBrakesTurnsAndFlips()
    {
        Host.Start();
        Assert.Contains("sound GO", Lines.Play("tap 706 732"));
        Move car = GameObject.Find("Player").GetComponent<Move>();
        Rigidbody body = car.GetComponent<Rigidbody>();
        Assert.Contains("\"   3...\"", Lines.Play("1"));
        Assert.Contains("\"   2...\"", Lines.Play("50"));
        Assert.Contains("\"   1...\"", Lines.Play("50"));
        // 101 frames in, the countdown still holds the car at rest
        Assert.Equal(0, body.velocity.magnitude);
        Assert.Contains("\"GO!\"", Lines.Play("50"));
        Lines.Play("700");
        // after 700 more frames the speed has settled at 25 with the car hovering at height 1.5
        Assert.Equal(25, body.velocity.magnitude, 2);
        Assert.Equal(1.5f, car.transform.position.y, 2);
        Assert.True(Vector3.Dot(body.velocity.normalized, car.transform.forward) > 0.999f);
        Lines.Play("10 d");
        // ten frames holding d turn the heading 10 degrees toward +x, and twenty frames of tilt
        // -0.5 bring it back to 0
        Assert.Equal(10, Math.Atan2(car.transform.forward.x, car.transform.forward.z) * 180 / Math.PI, 1);
        Lines.Play("20 tilt -0.5");
        Assert.Equal(0, Math.Atan2(car.transform.forward.x, car.transform.forward.z) * 180 / Math.PI, 1);
        Lines.Play("450 s");
        Assert.Equal(0, body.velocity.magnitude);
        // space flips the car under the track, where it settles near height -1.7 until a vertical
        // swipe rights it
        Assert.Contains("Space pressed", Lines.Play("space"));
        Assert.False(car.topside);
        Lines.Play("300");
        Assert.Equal(-1.7f, car.transform.position.y, 1);
        Lines.Play("swipe 960 300 960 700", "1");
        Assert.True(car.topside);
    }

    [Fact]
    public void HoverPullsDownFromHighAndPushesUpFromLow()
    {
        GameObject car = Race();
        Rigidbody body = car.GetComponent<Rigidbody>();
        car.transform.position = new Vector3(0, 3, 40);
        Lines.Play("1");
        Assert.True(body.velocity.y < -1);
        body.velocity = new Vector3(0, 0, 0);
        // 0.08 above the rest height and at rest, one frame is expected to land it on 1.5
        car.transform.position = new Vector3(0, 1.58f, 40);
        Lines.Play("1");
        Assert.Equal(1.5f, car.transform.position.y, 3);
        car.transform.position = new Vector3(0, 0.5f, 40);
        Lines.Play("1");
        Assert.True(body.velocity.y > 0);
    }

    [Fact]
    public void CamerasFollowFromBehindShowRearOnKAndFlipUnderTheTrack()
    {
        GameObject car = Race();
        CameraControl holder = GameObject.Find("CameraHolder").GetComponent<CameraControl>();
        Assert.Same(car, holder.mainCamScript.player);
        Assert.Same(car, holder.rearCamScript.player);
        Vector3 main = holder.mainCam.transform.position - car.transform.position;
        Assert.True(main.z < -4 && main.y > 3);
        Lines.Play("200");
        main = holder.mainCam.transform.position - car.transform.position;
        Assert.True(main.z < -4 && main.y > 3);
        Assert.True(holder.mainCam.enabled && !holder.rearCam.enabled);
        Lines.Play("k");
        Assert.True(!holder.mainCam.enabled && holder.rearCam.enabled);
        Lines.Play("space");
        // space flips the main camera by negating projection entry [1,1], and a second press
        // restores it
        Assert.Equal(-1, holder.mainCam.projectionMatrix[1, 1]);
        Lines.Play("space");
        Assert.Equal(1, holder.mainCam.projectionMatrix[1, 1]);
    }

    [Fact]
    public void SpeedometerPointerFollowsSpeed()
    {
        GameObject car = Race();
        velocityPointer dial = GameObject.Find("Pointer").GetComponent<velocityPointer>();
        Assert.Same(car.GetComponent<Rigidbody>(), dial.player);
        Lines.Play("300");
        // pointer height is 9 + 186 * speed / 40, so a speed of 20 gives 102
        Assert.Equal(9 + 186 * car.GetComponent<Rigidbody>().velocity.magnitude / 40, dial.pointer.position.y, 3);
        car.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 80);
        Lines.Play("1");
        // 80 is past the 40 that fills the dial, so the pointer stops at 9 + 186 = 195
        Assert.Equal(195, dial.pointer.position.y);
    }

    [Fact]
    public void ReturnToMenuRemovesTheGeneratedTrackAndPickups()
    {
        Host.Start();
        // track creation, 700 frames, space and 4 frames reach the generated race with its pickups
        // placed
        Lines.Play("tap 1216 732", "700", "space", "4");
        Assert.NotEmpty(GameObject.FindGameObjectsWithTag("weaponPickUp"));
        Lines.Play("tap 192 128");
        Assert.Equal("menu", Lines.Scene);
        Assert.Null(GameObject.Find("Generated_Track"));
        foreach (string tag in new[] { "TrackCollider", "powerup", "weaponPickUp" })
            Assert.Empty(GameObject.FindGameObjectsWithTag(tag));
    }
}
