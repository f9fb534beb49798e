/*
 * Drives the "moba" scene through scripted Game commands (running frames, pressing buttons,
 * sending messages) and checks the resulting state on moba.me, its two teams' Mobu units and
 * easy.me. The tests cover the full battle, spawning by level, melee and grenade reach, boost, end
 * rules, boss buttons and retargeting. Every test calls Game.Start before acting, and the spawn
 * test restarts once per level, so no state carries between cases.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MobaTests
{
    /// <summary>
    /// Re-read on every access instead of cached, so it follows whatever moba.me holds after each
    /// Game.Start.
    /// </summary>
    static moba M => moba.me;
    static Mobu U(int team, int i) => M.team[team].all[i].GetComponent<Mobu>();
    static Mobu[] Side(int team) => M.team[team].all.Select(g => g.GetComponent<Mobu>()).ToArray();

    [Fact]
    public void The_battle_runs_from_spawn_to_the_end_screen()
    {
        Game.Start("moba");
        Game.Do("run 60");
        Assert.Equal(5, M.team[0].all.Count);
        Assert.Equal(5, M.team[1].all.Count);
        int before = M.team[0].score;
        // Def is pressed twice, 20 runs apart, yet the log must contain exactly one "redodef".
        Game.Do("press Def\nrun 20\npress Def\nrun 10\nshow score_blue");
        Assert.Single(Regex.Matches(Game.Log.ToString(), "redodef"));
        Assert.Contains(Side(1), u => u.isdead);
        Assert.True(M.team[0].score > before);
        Assert.Contains("score_blue: " + M.team[0].score, Game.Log.ToString());

        // The second, far drag must still leave the camera at x 20 with a field of view of 60.
        Game.Do("touch 0 0\ndrag 50 30\nrun 2\ndrag 1000 1000\nrun 2\nrelease\nrun 2");
        Camera cam = Camera.main;
        Assert.Equal(20, cam.transform.position.x, 3);
        Assert.Equal(60, cam.fieldOfView, 3);

        // Summoning team 0's boss adds a sixth unit to that team and dims the Boss0 button to
        // alpha 0.5.
        Game.Do("send moba invoque_boss 0\nrun 2");
        Assert.Equal(6, M.team[0].all.Count);
        Assert.Equal(0.5f, Game.Get<Image>("Boss0").color.a);
        Game.Do("run 3000\nshow fin_score");
        Assert.True(easy.me.youwin);
        Assert.Contains("fin_score: You Win", Game.Log.ToString());
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void Each_side_spawns_by_level_within_its_budget()
    {
        // Pairs of level and expected unit count per side; team 1's money grows by 5 a level, so
        // level 4 gives 1030 while team 0 stays at 1020.
        foreach (var (level, count) in new[] { (4, 5), (5, 7), (17, 11), (30, 17) })
        {
            Game.Start("moba");
            GameManager.me.inlevel = level;
            Game.Do("run 30");
            Assert.Equal(count, M.team[0].all.Count);
            Assert.Equal(count, M.team[1].all.Count);
            Assert.Equal(1020, M.team[0].money);
            Assert.Equal(1010 + level * 5, M.team[1].money);
        }
        // 10 a unit from 1000 + atk; a bot costs 11 from 1000 + def + level 3 * 5.
        Game.Start("moba");
        // A Count_Unit of 120 is not reached: the sides end with 102 and 93 units.
        M.Count_Unit = 120;
        Game.Do("run 30");
        Assert.Equal(102, M.team[0].all.Count);
        Assert.Equal(93, M.team[1].all.Count);
    }

    [Fact]
    public void Melee_reaches_3_and_a_grenade_its_radius()
    {
        Game.Start("moba");
        Game.Do("run 60");
        int k = 0;
        // Units are spread 20 apart from x 100, so only the pairs placed below are near each
        // other.
        foreach (Mobu u in Side(0).Concat(Side(1))) u.transform.position = new Vector3(100 + 20 * k++, 0, 0);
        Mobu a = U(0, 0), b = U(1, 0), c = U(1, 1);
        a.Target_close = b.transform;
        a.transform.position = b.transform.position + new Vector3(2.9f, 0, 0);
        // With argument 0 the attack leaves b alive; with 1 it kills b at 2.9 apart and scores for
        // team 0.
        easy.me.StartCoroutine("doatk", 0);
        Assert.False(b.isdead);
        easy.me.StartCoroutine("doatk", 1);
        Assert.True(b.isdead);
        Assert.Equal(1, M.team[0].score);
        a.transform.position += new Vector3(10, 0, 0);
        a.Target_close = c.transform;
        // At 3.1 apart, just past the melee reach of 3, the same attack leaves c alive.
        a.transform.position = c.transform.position + new Vector3(3.1f, 0, 0);
        easy.me.StartCoroutine("doatk", 1);
        Assert.False(c.isdead);
        Game.Do("run 160");
        // After 160 runs the killed unit b is alive again.
        Assert.False(b.isdead);

        Mobu near = U(0, 1), far = U(0, 2);
        // The grenade lands 1 from near, and far stands 8 beyond that point, so only near dies and
        // team 1 scores.
        far.transform.position = near.transform.position + new Vector3(9, 0, 0);
        Vector3 at = near.transform.position + new Vector3(1, 0, 0);
        Object.Instantiate(M.grenadier, at + Vector3.up * 0.2f, Quaternion.identity).GetComponent<ggrenade>().target = at;
        Game.Do("run 2");
        Assert.True(near.isdead);
        Assert.False(far.isdead);
        Assert.Equal(1, M.team[1].score);
    }

    [Fact]
    public void Boost_doubles_team_0_speed_once_for_0_75_s()
    {
        Game.Start("moba");
        Game.Do("run 60\npress Boost");
        // Team 0's living units go from 3.5 to 7 while team 1 stays at 3.5; after 40 runs team 0
        // is back at 3.5.
        easy.me.StartCoroutine("doboost", 0);
        Assert.All(Side(0).Where(u => !u.isdead), u => Assert.Equal(7, u.nav.speed));
        Assert.All(Side(1), u => Assert.Equal(3.5f, u.nav.speed));
        Game.Do("run 40");
        Assert.All(Side(0), u => Assert.Equal(3.5f, u.nav.speed));
    }

    [Fact]
    public void A_tie_at_the_super_end_is_lost_and_the_side_left_without_units_loses()
    {
        Game.Start("moba");
        Game.Do("run 60");
        // Called right after spawn, with both sides still equal, SuperEnd finishes the game as a
        // loss.
        M.SuperEnd();
        Assert.True(easy.me.isfinish);
        Assert.False(easy.me.youwin);
        foreach (int side in new[] { 0, 1 })
        {
            Game.Start("moba");
            Game.Do("run 60");
            M.team[side].unit_count = 0;
            // Zeroing side 1's unit count is a win, and zeroing side 0's is a loss.
            M.checkend();
            Assert.True(easy.me.isfinish);
            Assert.Equal(side == 1, easy.me.youwin);
        }
    }

    [Fact]
    public void A_boss_button_stays_dimmed_until_its_boss_is_gone()
    {
        Game.Start("moba");
        Game.Do("run 60\nsend moba invoque_boss 0\nsend moba BossDead");
        Assert.Equal((0.5f, 1f), (Game.Get<Image>("Boss0").color.a, Game.Get<Image>("Boss1").color.a));
        // Destroy takes effect only after the frame, hence run 1 before BossDead restores Boss0 to
        // alpha 1.
        Object.Destroy(M.boss_life[0]);
        Game.Do("run 1\nsend moba BossDead");
        Assert.Equal(1f, Game.Get<Image>("Boss0").color.a);
    }

    [Fact]
    public void A_revived_unit_keeps_one_retarget_cycle()
    {
        Game.Start("moba");
        Game.Do("run 60");
        Mobu u = U(0, 0);
        for (int i = 0; i < 5; i++) { u.Set_Dead(); Game.Do("run 160"); }
        int changes = 0, revivals = 0;
        // Over 500 frames, counts destination changes and revivals separately, so the retargets
        // that revivals cause can be subtracted.
        for (int i = 0; i < 500; i++)
        {
            Vector3 to = u.nav.destination;
            bool dead = u.isdead;
            Game.Do("run 1");
            if (u.nav.destination != to) changes++;
            if (dead && !u.isdead) revivals++;
        }
        // Every 3 to 5 s over 10 s, besides the new target each revival takes.
        Assert.InRange(changes - revivals, 2, 4);
    }
}
