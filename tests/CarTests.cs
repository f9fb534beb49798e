/*
 * Drives the car scene with scripted Game.Do commands (axis, key, button, run frames, show) and
 * checks the boost, the air spin scoring, how the round ends, and the Universe that places and
 * recycles world cells around the car. Every test calls Game.Start first, so no scene state
 * carries over from one test to the next. Several tests reach private Universe members
 * (ChooseObject, grid) through reflection, so renaming those breaks the tests only at run time.
 * The helpers read live scene state: Car finds the FlipCar, Sounds counts the cloned vroum
 * sources, and Cells lists World's children by their own active flag.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CarTests
{
    static FlipCar Car() => Game.Get<FlipCar>("Car");
    /// <summary>
    /// Only clones are counted, so a source placed in the scene itself is left out; the first test
    /// uses this count to check that a boost after the finish adds no third clone.
    /// </summary>
    static AudioSource[] Sounds() => Object.FindObjectsOfType<AudioSource>().Where(a => a.name == "vroum(Clone)").ToArray();
    static Transform[] Cells(bool active) =>
        Engine.Find("World").transform.Cast<Transform>().Where(t => t.gameObject.activeSelf == active).ToArray();

    [Fact]
    public void The_car_boosts_over_the_ramp_to_the_finish()
    {
        Game.Start("car");
        // After 100 frames of full throttle, the b key and the boost button each give one boost,
        // and each boost adds one vroum clone; the asserts below want two clones, each played
        // once, one of them at half volume.
        Game.Do("axis Vertical 1\nrun 100\nkey b\nrun 1\nbutton boost\nrun 1");
        AudioSource[] s = Sounds();
        Assert.Equal(2, s.Length);
        Assert.All(s, a => Assert.Equal(1, a.plays));
        Assert.Equal(0.5f, s.Min(a => a.volume));
        // 800 more frames carry the car to the finish; the regex needs the end text, then the Time
        // line, then a number, in that order in the log.
        Game.Do("run 800\nshow Time\nshow fin_score");
        string log = Game.Log.ToString();
        Assert.Contains("We Lost Lionne", log);
        Assert.Contains("finish end", log);
        Assert.Matches(@"fin_score: Good Game\nTime \d+:\d+\n\d+", log);
        Assert.True(easy.me.score > 0);
        Assert.False(Engine.Find("Go").activeSelf);
        Assert.NotEmpty(Cells(false));
        Assert.True(Game.Get<Camera>("MapCam").renders > 50);
        Assert.NotEqual(default, Game.Get<materialemision>("Glow").mat.GetColor("_EmissionColor"));
        // At the end the main camera is still behind the car along x.
        Assert.True(Engine.Find("MainCamera").transform.position.x < Car().transform.position.x);
        // A further boost after the finish must not add a sound clone, so the count stays at 2.
        Game.Do("key b\nrun 5");
        Assert.Equal(2, Sounds().Length);
    }

    [Fact]
    public void A_boost_restarts_the_speed_curve_and_the_needle_shows_222_less_the_speed()
    {
        Game.Start("car");
        Game.Do("run 60\nkey b\nrun 1");
        FlipCar car = Car();
        Transform needle = Engine.Find("Needle").transform;
        // The needle's z angle is 222 minus vitesse; one frame after the boost vitesse is already
        // above 50, and the x velocity is at least vitesse times the fixed step.
        Assert.Equal(222f - car.vitesse, needle.eulerAngles.z, 3);
        Assert.True(car.vitesse > 50);
        Assert.True(car.GetComponent<Rigidbody>().velocity.x >= car.vitesse * Time.fixedDeltaTime);
        // One frame later vitesse is back to 0, so the needle rests at exactly 222.
        Game.Do("run 1");
        Assert.Equal(0f, car.vitesse);
        Assert.Equal(222f, needle.eulerAngles.z, 3);
    }

    [Fact]
    public void In_the_air_the_car_spins_about_z_and_scores_each_step_until_it_lands()
    {
        Game.Start("car");
        Game.Do("run 20");
        FlipCar car = Car();
        Rigidbody rig = car.GetComponent<Rigidbody>();
        // Lifting the car 3 units and giving it an x velocity of 10 sends it off the ground; the
        // loop below then counts frames until ground turns true again.
        car.transform.position += Vector3.up * 3;
        rig.velocity = new Vector3(10, 0, 0);
        Game.Do("run 1");
        int steps = 0;
        for (Game.Do("run 1"); !car.ground; Game.Do("run 1"))
        {
            steps++;
            // While airborne, the score goes up by exactly one per frame, and the car spins only
            // about z, in the negative direction.
            Assert.Equal(steps, easy.me.score);
            Assert.True(rig.angularVelocity.z < 0);
            Assert.Equal(0f, rig.angularVelocity.x);
            Assert.Equal(0f, rig.angularVelocity.y);
        }
        Assert.True(steps > 30);
        // On landing the angular velocity is zeroed, and five more frames on the ground add no
        // score.
        Assert.Equal(Vector3.zero, rig.angularVelocity);
        Game.Do("run 5");
        Assert.Equal(steps, easy.me.score);
    }

    [Fact]
    public void The_universe_chooses_by_level_then_by_distance_else_by_summed_chances()
    {
        Game.Start("car");
        Universe u = Game.Get<Universe>("Universe");
        // ChooseObject is private, so it is called by reflection; a null result means the cell
        // gets nothing, and the tally counts that as none.
        MethodInfo choose = typeof(Universe).GetMethod("ChooseObject", BindingFlags.NonPublic | BindingFlags.Instance);
        string Pick() => ((Universe.ObjectType)choose.Invoke(u, null))?.name;

        // With chances of 0.3 and 0.3 over 3000 picks, Tree and Rock each expect about 900 and
        // none about 1200 (the remaining 0.4), which gives the ranges below.
        u.objectTypes[0].chance = 0.3f;
        u.objectTypes[1].chance = 0.3f;
        var n = Enumerable.Range(0, 3000).Select(_ => Pick()).GroupBy(x => x ?? "none").ToDictionary(g => g.Key, g => g.Count());
        Assert.InRange(n["Tree"], 800, 1000);
        Assert.InRange(n["Rock"], 800, 1000);
        Assert.InRange(n["none"], 1100, 1300);

        // With bydistance set, the parent's x position picks the type: Tree at x 250, Rock at x
        // -150.
        u.bydistance = true;
        u.transform.parent.position = new Vector3(250, 0, 0);
        Assert.Equal("Tree", Pick());
        u.transform.parent.position = new Vector3(-150, 0, 0);
        Assert.Equal("Rock", Pick());
        // Once bylevel is set it wins over distance: with the parent still at -150, level 2 gives
        // Tree and level 3 gives Rock.
        u.bylevel = true;
        GameManager.me.inlevel = 2;
        Assert.Equal("Tree", Pick());
        GameManager.me.inlevel = 3;
        Assert.Equal("Rock", Pick());
    }

    [Fact]
    public void Each_bound_limits_the_cells_only_when_its_flag_is_set()
    {
        Game.Start("car");
        Universe u = Game.Get<Universe>("Universe");
        // With no flag set, every point is in bounds, however far away it is.
        Assert.True(u.InBounds(new Vector3(-1e6f, 1e6f, -1e6f)));
        u.useMinX = u.useMaxY = u.useMinZ = true;
        u.minX = 0; u.maxY = 5; u.minZ = -2;
        // The bounds are inclusive: a point lying exactly on minX, maxY and minZ passes, and going
        // 0.1 past any one of them fails.
        Assert.True(u.InBounds(new Vector3(0, 5, -2)));
        Assert.False(u.InBounds(new Vector3(-0.1f, 0, 0)));
        Assert.False(u.InBounds(new Vector3(0, 5.1f, 0)));
        Assert.False(u.InBounds(new Vector3(0, 0, -2.1f)));
        // Sides without a flag stay open, so huge values in those directions still pass.
        Assert.True(u.InBounds(new Vector3(1e6f, -1e6f, 1e6f)));
    }

    [Fact]
    public void Moving_a_cell_along_releases_the_cell_left_behind_and_builds_one_ahead()
    {
        Game.Start("car");
        Universe u = Game.Get<Universe>("Universe");
        // A chance of 1 on the first type fills every cell, which makes every cell show up in
        // Cells.
        u.objectTypes[0].chance = 1;
        Game.Do("run 20");
        float[] X() => Cells(true).Select(t => t.position.x).OrderBy(x => x).ToArray();
        // After 20 frames, six cells 10 units apart, from -5 to 45, surround the car.
        Assert.Equal(new float[] { -5, 5, 15, 25, 35, 45 }, X());
        Transform last = Cells(true).First(t => t.position.x == -5);
        Transform car = Car().transform;
        // Moving the car 10 along x shifts the window by one cell: the cell that was at -5 is
        // moved to 55 instead of a new cell being made.
        car.position += new Vector3(10, 0, 0);
        Game.Do("run 1");
        Assert.Equal(new float[] { 5, 15, 25, 35, 45, 55 }, X());
        Assert.Equal(55, last.position.x);
        Assert.Equal(6, Cells(true).Length);
        // Going back 20 over two frames gives -15 to 35; active plus released cells still total
        // six, so cells are only reused, never added.
        car.position -= new Vector3(20, 0, 0);
        Game.Do("run 2");
        Assert.Equal(new float[] { -15, -5, 5, 15, 25, 35 }, X());
        Assert.Equal(6, Cells(true).Length + Cells(false).Length);
    }

    [Fact]
    public void The_universe_waits_for_its_grid_truncates_its_size_and_leaves_empty_cells_empty()
    {
        Game.Start("car");
        Universe u = Game.Get<Universe>("Universe");
        // A grid size of 6.5 is truncated to 6, so the grid is 6 x 1 x 1, as grid.Length checks.
        u.gridSize = new Vector3(6.5f, 1, 1);
        Transform car = Car().transform;
        car.position += new Vector3(300, 0, 0);
        Game.Do("run 20");
        var grid = (Transform[,,])typeof(Universe).GetField("grid", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(u);
        Assert.Equal(6, grid.Length);
        // Forty steps of 10 units make the grid recycle many times; afterwards each non-null cell
        // must sit in only one slot, stay active, and no engine error may have been reported.
        for (int i = 0; i < 40; i++)
        {
            car.position += new Vector3(10, 0, 0);
            Game.Do("run 1");
        }
        Transform[] cells = grid.Cast<Transform>().Where(t => t != null).ToArray();
        Assert.Equal(cells.Length, cells.Distinct().Count());
        Assert.All(cells, t => Assert.True(t.gameObject.activeSelf));
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void The_round_ends_when_the_countdown_reaches_zero_or_after_2_s_against_a_wall()
    {
        Game.Start("car");
        // A 0.5 s countdown runs out within 30 frames; the log then holds the time-up finish and a
        // Time reading of 0:0.
        Game.Get<CountdownTimer>("Timer").start_time = 0.5f;
        Game.Do("run 30\nshow Time");
        Assert.Contains("finish time up", Game.Log.ToString());
        Assert.Contains("Time: 0:0", Game.Log.ToString());

        Game.Start("car");
        // Reversing into the wall: 200 frames are not enough to end the round, but 400 are, and
        // the finish is logged as Collider Timer.
        Game.Do("axis Vertical -1\nrun 200");
        Assert.False(easy.me.isfinish);
        Game.Do("run 200");
        Assert.Contains("finish Collider Timer", Game.Log.ToString());
    }
}
