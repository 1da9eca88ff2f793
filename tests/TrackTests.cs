/*
 * Follows track creation from the first tap through laying tiles and pickups to the raceGen scene,
 * where the tiles are replaced by one Generated_Track mesh, and checks the arrow-key path with its
 * cap of thirty sections. Count tallies live Transforms by GameObject name, so clones are counted
 * as "tile(Clone)" and so on.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TrackTests
{
    static int Count(string name)
    {
        return Object.FindObjectsOfType(typeof(Transform)).Count(t => t.name == name);
    }

    [Fact]
    public void TiltedTrackBecomesOneMeshCarriedToRaceGen()
    {
        Host.Start();
        Assert.Contains("drawn: \"   3...\"", Lines.Play("tap 1216 732"));
        Transform cursor = GameObject.Find("Cursor").transform;
        Transform view = GameObject.Find("Main Camera").transform;
        Assert.Contains("drawn: \"   2...\"", Lines.Play("100"));
        Assert.True(Count("tile(Clone)") > 5);
        Assert.True(cursor.position.z > 60 && cursor.position.x == 0);
        Assert.True(view.position.z < cursor.position.z && view.position.y > cursor.position.y);
        Assert.Contains("drawn: \"Tap to End Track\"", Lines.Play("150"));
        // a gyro reading of 20 around y turns the cursor toward +x
        Lines.Play("gyro 0 20 0");
        Assert.True(cursor.forward.x > 0.3f);
        Lines.Play("460");
        Assert.Equal(2, Count("powerup(Clone)"));
        Assert.Equal(2, Count("weaponPickUp(Clone)"));
        int tiles = Count("tile(Clone)");
        // each tile has a matching collider, and those colliders stay tagged after the tiles are
        // gone
        Assert.Equal(tiles, Count("trackCollider(Clone)"));
        Lines.Play("space", "4");
        Assert.Equal("raceGen", Lines.Scene);
        GameObject track = GameObject.Find("Generated_Track");
        // two vertices per tile, so 40 tiles would give 80
        Assert.Equal(2 * tiles, track.GetComponent<MeshFilter>().mesh.vertices.Length);
        Assert.Same(track.GetComponent<MeshCollider>().sharedMesh, track.GetComponent<MeshFilter>().mesh);
        Assert.NotNull(track.GetComponent<Renderer>().material);
        Assert.Equal(9, track.layer);
        Assert.Equal(0, track.transform.position.magnitude);
        Assert.Equal(0, Count("tile(Clone)"));
        Assert.Equal(tiles, GameObject.FindGameObjectsWithTag("TrackCollider").Length);
        Assert.Equal(2, Count("powerup(Clone)"));
    }

    [Fact]
    public void ArrowKeysLaySectionsUpToThirty()
    {
        Host.Start();
        Lines.Play("tap 1216 732");
        Transform spawner = GameObject.Find("TrackSpawner").transform;
        Lines.Play("up");
        // one up press moves the spawner 70.20042 along z; left then moves it as far along -x, and
        // right brings x back to 0
        Assert.Equal(70.20042f, spawner.position.z);
        Lines.Play("left");
        Assert.Equal(-70.20042f, spawner.position.x);
        Lines.Play("right");
        Assert.Equal(0, spawner.position.x);
        Assert.Equal(new Vector3(-70.20042f, 0, 70.20042f), GameObject.Find("right(Clone)").transform.position);
        // with 3 sections laid, 28 more ups make 31 presses, but only 30 sections exist and 28 are
        // straight, so the last press adds nothing
        for (int i = 0; i < 28; i++)
            Lines.Play("up");
        Assert.Equal(28, Count("straight(Clone)"));
        Assert.Equal(30, Count("straight(Clone)") + Count("left(Clone)") + Count("right(Clone)"));
    }
}
