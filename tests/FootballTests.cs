/*
 * Plays the football scene by sending Shoot to the ball and checks goals, outs, ball possession,
 * the end screen, and what the GameManager saves. Every play ends in the state held by
 * FootBall_Team.me.ff, which goes back to Runne once the ball is ready again, about 50 frames
 * later. Starting again with keepSave reloads the saved progress, which the first test reads back.
 */
using UnityEngine;
using Xunit;

public class FootballTests
{
    static Ballon Ball => Game.Get<Ballon>("Ball");
    static GameManager Gm => GameManager.me;

    /// <summary>
    /// Shoots, then, after again frames, shoots again from where the ball is (re-aimed at lookat);
    /// runs until play stops (a goal or an out) or the frames run out; gives the state.
    /// </summary>
    static foot Shoot(int again = 0, int frames = 300)
    {
        Game.Do("send Ball Shoot");
        if (again > 0) Game.Do("run " + again + "\nsend Ball Shoot");
        for (int i = 0; i < frames && FootBall_Team.me.ff == foot.Runne; i++) Game.Do("run 1");
        return FootBall_Team.me.ff;
    }

    static bool Star(int i) => Engine.Find("star" + i).activeSelf;

    [Fact]
    public void Ten_goals_win_the_match_and_the_progress_is_saved_and_read_back()
    {
        Game.Start("football");
        Game.Do("run 5");
        // P2 is moved out of the way so the first shot reaches the goal; after the goal, the ball
        // and P2 return to their kickoff spots.
        Engine.Find("P2").transform.position = new Vector3(9, 1, 9);
        Game.Do("send Ball Shoot\nrun 120\nshow T1");
        Assert.Contains("T1: 1", Game.Log.ToString());
        Assert.Equal(new Vector3(0, 0.5f, 0), Ball.transform.position);
        Assert.Equal(new Vector3(4, 1, -6), Engine.Find("P2").transform.position);
        Assert.False(Ball.ready);
        Assert.Equal(foot.But, FootBall_Team.me.ff);
        Game.Do("run 50");
        Assert.True(Ball.ready);
        Assert.Equal(foot.Runne, FootBall_Team.me.ff);
        // Nine more shots of 160 frames each bring scor1 to 10, which wins the match.
        for (int i = 0; i < 9; i++) Game.Do("send Ball Shoot\nrun 160");
        Assert.Equal(10, Ball.scor1);
        Assert.True(easy.me.youwin);
        int score = easy.me.score;
        Game.Do("run 150\nshow fin_score");
        // The end screen shows Best: 0, the record before this match, though the reload below
        // finds the new score saved in lvl[0].
        Assert.Contains("fin_score: You Win\n" + score + "\nBest: 0", Game.Log.ToString());
        Assert.True(Star(1));
        Assert.False(Star(2));
        Assert.False(Engine.Find("HUD").activeSelf);
        Assert.Empty(Engine.errors);

        Game.Start("football", keepSave: true);
        // The save moves inlevel to 1 and adds the score to the starting 250 money and 20 gems.
        Assert.Equal((1, 250 + score, 20 + score), (Gm.inlevel, Gm.money, Gm.gemme));
        Assert.Equal((score, 1), (Gm.lvl[0], Gm.lvl_star[0]));
    }

    [Fact]
    public void Each_goal_counts_for_the_side_that_scored_and_ten_against_lose_the_match()
    {
        Game.Start("football");
        // A second shot after 95 frames ends in a goal counted for T2, with T1 still at 0.
        Assert.Equal(foot.But, Shoot(95));
        Game.Do("show T2\nshow T1\nrun 50");
        Assert.Contains("T2: 1\nT1: 0", Game.Log.ToString());
        Ball.scor2 = 9;
        // With scor2 at 9, that same play makes ten against, so the match is lost and inlevel and
        // the stars stay at 0.
        Shoot(95);
        Assert.True(easy.me.isfinish);
        Assert.False(easy.me.youwin);
        Game.Do("run 150");
        Assert.StartsWith("Good Game", Game.Get<UnityEngine.UI.Text>("fin_score").text);
        Assert.Equal((0, 0), (Gm.inlevel, Gm.lvl_star[0]));
    }

    [Fact]
    public void A_player_keeps_the_ball_he_meets_and_outs_stop_play_by_the_last_touch()
    {
        Game.Start("football");
        // This shot goes out for a throw-in (Touche), and the ball is put back at the centre.
        Assert.Equal(foot.Touche, Shoot(50));
        Assert.Equal(new Vector3(0, 0.5f, 0), Ball.transform.position);
        Game.Do("run 50");
        Assert.Equal(foot.Runne, FootBall_Team.me.ff);

        // Re-shot after 65 frames, the ball meets P3, who keeps it within 1.5 and becomes the
        // controler; his next shot goes out for a Corner.
        Shoot(65, 100);
        GameObject p3 = Engine.Find("P3");
        Assert.Equal(p3, Ball.follow);
        Assert.Equal(p3.GetComponent<Basic_anim>(), sport.me.controler);
        Assert.True(Vector3.Distance(Ball.transform.position, p3.transform.position) < 1.5f);
        Assert.Equal(foot.Corner, Shoot());
        Game.Do("run 50");
        Assert.Equal(foot.Runne, FootBall_Team.me.ff);

        Shoot(80, 160);
        // P1 touched the ball last, so this out is a Six; no goal has been counted through all of
        // these plays.
        Assert.Equal(Engine.Find("P1"), FootBall_Team.me.Last_Hit);
        Assert.Equal(foot.Six, Shoot());
        Game.Do("run 50");
        Assert.Equal(foot.Runne, FootBall_Team.me.ff);
        Assert.Equal(new Vector3(0, 0.5f, 0), Ball.transform.position);
        Assert.Equal(0, Ball.scor1 + Ball.scor2);
    }

    [Fact]
    public void A_best_score_stands_until_beaten_and_the_stars_show_the_wins_of_the_level()
    {
        Game.Start("football");
        Game.Do("run 5");
        Gm.lvl[0] = 99999;
        Gm.lvl_star[0] = 2;
        easy.me.score = 5000;
        easy.me.youwin = true;
        easy.me.finish("test");
        Game.Do("run 150");
        Assert.Equal("You Win\n5000\nBest: 99999", Game.Get<UnityEngine.UI.Text>("fin_score").text);
        // The best of 99999 beats 5000, so it stays; the stars go from 2 to 3, and money gains the
        // 5000 score on top of 250.
        Assert.Equal((99999, 3, 5250), (Gm.lvl[0], Gm.lvl_star[0], Gm.money));
        Assert.True(Star(3));
        Assert.False(Star(4));

        // Past the end of the table, the stars are those of the level it wraps to.
        Game.Start("football");
        Game.Do("run 5");
        Gm.inlevel = 8;
        easy.me.youwin = true;
        easy.me.finish("test");
        Game.Do("run 150");
        // No errors are raised, and lvl_star[0] receives the single star.
        Assert.Equal(1, Gm.lvl_star[0]);
        Assert.True(Star(1));
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void The_end_screen_buttons_wait_until_it_is_active()
    {
        Game.Start("football");
        Ball.scor1 = 9;
        Shoot();
        // Fifty frames after the winning goal the end screen is not yet active, so Retry and Home
        // do nothing; after 60 more frames both act, and the last load leaves the scene at fighter
        // with the Ending clone gone.
        Game.Do("run 50\npress Retry\npress Home\nrun 5");
        Assert.Equal(10, Ball.scor1);
        Assert.DoesNotContain("Change", Game.Log.ToString());
        Game.Do("run 60\npress Home\npress Retry\nrun 1");
        Assert.Contains("Change Scene", Game.Log.ToString());
        Assert.Contains("Change Reload", Game.Log.ToString());
        Assert.Equal("fighter", Engine.scene);
        Assert.Null(Engine.Find("Ending(Clone)"));
    }
}
