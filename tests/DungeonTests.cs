/*
 * Builds the dungeon scene at a chosen GameManager level and checks the rooms, the car made at the
 * Respawn spot, and the camera that follows it. Rooms starts a fresh scene, waits three frames for
 * the build to log Finish Build, and joins the positions of the Builder's children into one
 * string, so two builds can be compared as text.
 */
using System.Linq;
using DungeonArchitect;
using UnityEngine;
using Xunit;

public class DungeonTests
{
    static Transform Cam() => Camera.main.transform;

    static string Rooms(int level)
    {
        Game.Start("dungeon");
        GameManager.me.inlevel = level;
        Game.Do("run 3");
        Assert.Contains("Finish Build", Game.Log.ToString());
        return string.Join(" ", Game.Get<Transform>("Builder").Cast<Transform>().Select(t => t.position));
    }

    [Fact]
    public void The_dungeon_is_built_and_the_camera_follows_the_car_made_at_its_start()
    {
        Game.Start("dungeon");
        GameManager.me.inlevel = 2;
        Game.Do("run 3");
        // Level 2 logs the x-413 entry, keeps the Dungeon at the origin, and takes the camera off
        // any parent.
        Assert.Contains("x-413", Game.Log.ToString());
        Assert.Equal(Vector3.zero, Engine.Find("Dungeon").transform.position);
        Assert.Null(Cam().parent);
        GameObject car = easy.me.car;
        Assert.Equal(GameObject.FindGameObjectWithTag("Respawn").transform.position, car.transform.position);
        Assert.Same(car, easy.me.player);
        Assert.Same(car, easy.me.iam);
        Assert.Same(car.GetComponent<info>(), easy.me.scriptplayer);
        Game.Do("run 100");
        // After 100 frames the camera sits about (0, 5, -10) from the car, within 0.2.
        Assert.True(Vector3.Distance(car.transform.position + new Vector3(0, 5, -10), Cam().position) < 0.2f);
    }

    [Fact]
    public void The_level_seeds_the_rooms_and_the_car_is_made_once()
    {
        // Levels 1 and 2 give different layouts, yet a second level-1 build repeats the first, so
        // the level alone decides the rooms.
        string two = Rooms(2), one = Rooms(1);
        Assert.NotEqual(two, one);
        Assert.Equal(new Vector3(100, 0, 0), Engine.Find("Dungeon").transform.position);
        Game.Do("run 100");
        // create_car is back to NONE and only one info exists, so the car is made only once.
        Assert.Equal(Tagg.NONE, easy.me.create_car);
        Assert.Single(Object.FindObjectsOfType<info>());
        Assert.Equal(one, Rooms(1));
    }

    [Fact]
    public void A_dungeon_with_no_config_still_frees_the_camera_and_makes_the_car()
    {
        Game.Start("dungeon");
        // Turning the Dungeon off and removing its DungeonConfig before a Respawn room exists
        // shows that, with no build at all, the car is still placed on that room.
        Game.Get<MyDungean>("Dungeon").enabled = false;
        Object.Destroy(Game.Get<DungeonConfig>("Builder"));
        Game.Do("run 1");
        GameObject room = new GameObject("Room") { tag = "Respawn" };
        room.transform.position = new Vector3(7, 0, 3);
        Game.Get<MyDungean>("Dungeon").enabled = true;
        Game.Do("run 3");
        Assert.DoesNotContain("Finish Build", Game.Log.ToString());
        Assert.Null(Cam().parent);
        Assert.Equal(room.transform.position, easy.me.car.transform.position);
    }
}
