/*
 * Exercises each race item end to end. Race starts a race from the menu and fills the player,
 * rival and items fields, so every test calls it first, and Fire relies on those fields to load a
 * slot and tap its button. Checks read the text Lines.Play returns, looking for "sound" lines and
 * quoted captions, then inspect positions, velocities and whether spawned clones are still alive.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ItemTests
{
    GameObject player, rival;
    controls items;

    // a race past its countdown, the rival at the given place from the player
    void Race(Vector3 rivalOffset, int frames = 200)
    {
        Host.Start();
        Lines.Play("tap 706 732", frames.ToString());
        player = GameObject.Find("Player");
        rival = GameObject.Find("Rival");
        items = player.GetComponent<controls>();
        // the rival is moved only after the countdown frames have run, so the offset holds when
        // the test resumes; (4, 0, 20) puts it 4 along x and 20 along z from the player
        rival.transform.position = player.transform.position + rivalOffset;
    }

    // puts the item in the first weapon slot, or the first power-up slot, and taps its button
    string Fire(int item, bool weapon = true)
    {
        if (weapon)
        {
            items.weapon1 = item;
            items.weapon1Label = items.itemArray[item];
        }
        else
        {
            items.powerUp1 = item;
            items.powerUp1Label = items.itemArray[item];
        }
        // one frame lets the GUI draw the new label, and finding the quoted caption in the output
        // proves the slot shows it before the tap
        string shown = Lines.Play("1");
        Assert.Contains("\"" + items.itemArray[item] + "\"", shown);
        // the weapon button is tapped on the left of the screen and the power-up button on the
        // right
        return Lines.Play(weapon ? "tap 128 856" : "tap 1792 856");
    }

    [Fact]
    public void PickupsFillSlotsHideAndComeBack()
    {
        Race(new Vector3(4, 0, 20), 150);
        GameObject weapon = GameObject.Find("weaponPickUp");
        // the starting rotation is kept so the later check can prove the pickup has spun
        Quaternion spin = weapon.transform.rotation;
        string shown = Lines.Play("120");
        Assert.Contains("sound GET", shown);
        Assert.Contains(items.weapon1Label, new[] { "Fireball", "Mine", "Slingshot" });
        Assert.Contains(items.powerUp1Label, new[] { "Energy Field", "Boost" });
        Assert.Equal("", items.weapon2Label);
        // a collected pickup hides by turning off both its collider and its renderer
        Assert.False(weapon.GetComponent<BoxCollider>().enabled || weapon.GetComponent<MeshRenderer>().enabled);
        Assert.NotEqual(spin, weapon.transform.rotation);
        // 150 frames later the pickup is back and both slots are drawn side by side, weapon first
        Assert.Contains("\"" + items.weapon1Label + "\" | \"" + items.powerUp1Label + "\"", Lines.Play("150"));
        Assert.True(weapon.GetComponent<BoxCollider>().enabled && weapon.GetComponent<MeshRenderer>().enabled);
        items.weapon1 = 2;
        Lines.Play("tap 128 856");
        Assert.Equal("", items.weapon1Label);
    }

    [Fact]
    public void FireballHomesOnTheRivalAndSlowsIt()
    {
        Race(new Vector3(8, 0, 25));
        Assert.Contains("sound Fball", Fire(0));
        GameObject ball = GameObject.Find("Fireball(Clone)");
        // precision 0 rounds to whole numbers, so the ball must start about 6 units past the
        // player along z
        Assert.Equal(player.transform.position.z + 6, ball.transform.position.z, 0);
        Lines.Play("100");
        Assert.False(ball);
        Assert.Equal(-10, rival.GetComponent<Rigidbody>().velocity.z, 3);
    }

    [Fact]
    public void FireballWithNoTargetSpeedsUpTowardFiftyAndIsGoneAfterFiveSeconds()
    {
        Race(new Vector3(0, 0, -100));
        Fire(0);
        Rigidbody ball = GameObject.Find("Fireball(Clone)").GetComponent<Rigidbody>();
        float speed = ball.velocity.magnitude;
        Lines.Play("100");
        // with the rival 100 behind there is no target, and over 100 frames the ball gains at
        // least 10 in speed without passing 50
        Assert.InRange(ball.velocity.magnitude, speed + 10, 50);
        Assert.Equal(1.5f, ball.position.y, 2);
        Lines.Play("150");
        Assert.False(ball);
    }

    [Fact]
    public void MineDroppedBehindSlowsTheCarThatTouchesIt()
    {
        Race(new Vector3(8, 0, 0));
        Vector3 behind = player.transform.position - player.transform.forward * 4;
        Assert.Contains("sound Mine", Fire(1));
        GameObject mine = GameObject.Find("Mine(Clone)");
        Assert.True((mine.transform.position - behind).magnitude < 1);
        Lines.Play("5");
        // the mine survives five frames beside the car that dropped it
        Assert.True(mine);
        rival.transform.position = mine.transform.position;
        Assert.Contains("sound WEPcol", Lines.Play("1"));
        Assert.False(mine);
        Assert.Equal(-10, rival.GetComponent<Rigidbody>().velocity.z, 3);
    }

    [Fact]
    public void SlingshotSwapsTheShooterAndTheCarItHits()
    {
        // after only 10 frames the countdown is still running, so both cars stand still when their
        // positions are taken
        Race(new Vector3(0, 0, 8), 10);
        Vector3 shooter = player.transform.position, target = rival.transform.position;
        Assert.Contains("sound Sling", Fire(2));
        Assert.Contains("sound SLINGcol", Lines.Play("40"));
        Assert.Equal(target.z, player.transform.position.z, 3);
        Assert.Equal(shooter.z, rival.transform.position.z, 3);
        Assert.Null(GameObject.Find("Slingshot(Clone)"));
    }

    [Fact]
    public void EnergyFieldFollowsTheShooterPushesCarsBackAndEnds()
    {
        Race(new Vector3(2, 0, 0), 10);
        Assert.Contains("sound AOE", Fire(3, false));
        GameObject field = GameObject.Find("Energy Field(Clone)");
        Assert.Equal(-10, rival.GetComponent<Rigidbody>().velocity.z, 3);
        player.transform.position += new Vector3(0, 0, 7);
        Lines.Play("1");
        Assert.Equal(player.transform.position, field.transform.position);
        Lines.Play("100");
        Assert.False(field);
    }

    [Fact]
    public void BoostMultipliesTheVelocity()
    {
        Race(new Vector3(8, 0, 0));
        Rigidbody body = player.GetComponent<Rigidbody>();
        float speed = body.velocity.magnitude;
        Assert.Contains("sound Nyoom", Fire(4, false));
        // speed over 5 makes sure the car was already moving, so more than 1.9 times it is a real
        // gain and not a start from rest
        Assert.True(body.velocity.magnitude > 1.9f * speed && speed > 5);
    }
}
