/*
 * Runs the fighter scene and checks the player's movement and camera, bot targeting and attacks,
 * damage, levelling through GameManager.me.perso[0], and how the round ends. Ready starts a fresh
 * scene, waits two frames for the fighters to be set up, and returns the named info. Level reads
 * the first perso's level, which each kill raises.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FighterTests
{
    static info Ready(string name)
    {
        Game.Start("fighter");
        Game.Do("run 2");
        return Game.Get<info>(name);
    }

    static int Level => GameManager.me.perso[0].level;

    [Fact]
    public void The_player_walks_jumps_on_the_bots_and_wins_on_the_boss()
    {
        info p = Ready("Player"), bot = Game.Get<info>("Bot1");
        Game.Do("run 8");
        // The player is tagged Player on layer 8 and the bots GameController on layer 9; each
        // one's weapon is a clone placed under RightHand.
        Assert.Equal(("Player", 8, "GameController", 9), (p.tag, p.gameObject.layer, bot.tag, bot.gameObject.layer));
        Assert.Equal("Sword(Clone)", p.transform.Find("RightHand").GetChild(0).name);
        Assert.Equal("Axe(Clone)", bot.transform.Find("RightHand").GetChild(0).name);
        Vector3 cam = Camera.main.transform.position;
        // Fifteen frames of forward input take the player past z -4 with hit_pos still ahead of
        // it, while the camera moves forward and stays more than 4 above the player.
        Game.Do("axis Vertical 1\nrun 15\naxis Vertical 0");
        Assert.True(p.transform.position.z > -4);
        Assert.True(p.GetComponent<deplace>().hit_pos.position.z > p.transform.position.z);
        Assert.True(Camera.main.transform.position.z > cam.z);
        Assert.True(Camera.main.transform.position.y > p.transform.position.y + 4);

        Game.Do("run 160");
        // After 160 frames at least one bot is in its atk animation with mecaenable at 1, and the
        // atk sound has played.
        Assert.Contains(new[] { "Bot1", "Bot2" }, n => Game.Get<Animator>(n).current == "atk" && Game.Get<mecaenable>(n).value == 1);
        Assert.NotEqual(0, Sonman.me.sonnore[(int)Sonnore.atk].plays);

        // The jump is repeated up to six times until a bot dies; that kill shows 1 damage and
        // raises Level to 1, and the dead bot's hat falls free with a Rigidbody of its own.
        for (int i = 0; i < 6 && Level == 0; i++) Game.Do("button jump\nrun 30\nshow txt_dmg(Clone)\nrun 40");
        Assert.Contains("txt_dmg(Clone): 1", Game.Log.ToString());
        Assert.Equal(1, Level);
        string dead = Engine.Find("Bot1") == null ? "Bot1" : "Bot2";
        Transform hat = Engine.Find(dead + "Hat").transform;
        Assert.Null(hat.parent);
        Assert.NotNull(hat.GetComponent<Rigidbody>());
        Assert.False(easy.me.isfinish);

        Game.Do("send Boss takethis 9\nrun 120\nshow fin_score");
        Assert.Contains("fin_score: You Win", Game.Log.ToString());
    }

    [Fact]
    public void Stats_grow_with_the_level_played_and_the_player_with_its_perso()
    {
        Game.Start("fighter");
        GameManager.me.inlevel = 2;
        GameManager.me.perso[0].level = 3;
        Game.Do("run 2");
        info bot = Game.Get<info>("Bot1"), boss = Game.Get<info>("Boss"), p = Game.Get<info>("Player");
        // At level 2 a bot has 4 life and 2 attack and the boss 5 and 4; a perso at level 3 gives
        // the player 16 life and 2.5 attack.
        Assert.Equal((4f, 2f), (bot.life, bot.pow_atk));
        Assert.Equal((5f, 4f), (boss.life, boss.pow_atk));
        Assert.Equal((16f, 16, 2.5f), (p.life, p.max_life, p.pow_atk));
    }

    [Fact]
    public void Damage_is_truncated_and_a_critical_hit_multiplies_it()
    {
        info p = Ready("Player");
        p.critique = 0;
        p.Hit(1.5f);
        // With no critical chance, 1.5 damage truncates to 1, taking life from 10 to 9, and the
        // score gains that 1.
        Assert.Equal((9f, 1), (p.life, easy.me.score));
        Game.Do("run 5");
        p.critique = 100;
        p.critique_factor = 2;
        p.Hit(1.5f);
        Game.Do("run 1");
        // A sure critical with factor 2 turns 1.5 into 3 before truncating, so life drops from 9
        // to 6, the score goes from 1 to 4, and the text reads 3!.
        Assert.Equal((6f, 4), (p.life, easy.me.score));
        Assert.Equal(new[] { "1", "3!" }, Object.FindObjectsOfType<TextMesh>().Select(t => t.text).OrderBy(t => t));
    }

    [Fact]
    public void A_second_hit_within_a_tenth_of_a_second_is_ignored()
    {
        info p = Ready("Player");
        p.critique = 0;
        p.Hit(1);
        p.Hit(1);
        // The second hit in the same frame is ignored, and so is one four frames later; one more
        // frame and a hit lands, but invu then blocks the next one.
        Game.Do("run 4");
        p.Hit(1);
        Assert.Equal(9, p.life);
        Game.Do("run 1");
        p.Hit(1);
        Assert.Equal(8, p.life);
        Game.Do("run 5");
        p.fast.invu = true;
        p.Hit(1);
        Assert.Equal(8, p.life);
    }

    [Fact]
    public void A_dead_bot_levels_the_perso_up_and_the_last_one_wins()
    {
        Ready("Bot1");
        // With the boss removed, killing Bot1 raises Level to 1 without finishing the round;
        // killing Bot2, the last enemy, gives Level 2 and the win.
        Object.Destroy(Engine.Find("Boss"));
        Game.Do("run 8\nsend Bot1 takethis 9\nrun 1");
        Assert.Equal((1, false), (Level, easy.me.isfinish));
        Game.Do("send Bot2 takethis 9\nrun 1");
        Assert.Equal((2, true, true), (Level, easy.me.youwin, easy.me.isfinish));
    }

    [Fact]
    public void The_boss_down_wins_the_round_with_its_bonus()
    {
        Ready("Boss");
        Game.Do("run 8\nsend Boss takethis 9\nrun 1");
        Assert.True(easy.me.youwin && easy.me.isfinish);
        // The boss kill wins with a score between 2500 and 4999 and sets level, ilvl and fakeloot
        // to 1 each.
        Assert.InRange(easy.me.score, 2500, 4999);
        Assert.Equal((1, 1, 1), (Level, GameManager.me.ilvl, GameManager.me.fakeloot));
    }

    [Fact]
    public void While_boosting_the_stick_turns_as_far_left_as_right()
    {
        float Yaw(int h)
        {
            Game.Start("fighter");
            // With the camera script off, the yaw is read after 400 frames; DeltaAngle makes it
            // signed, so a left turn comes out negative.
            Game.Get<MyFuckingCam>("MainCamera").enabled = false;
            Game.Get<deplace>("Player").boost = new Vector3(1, 1, 0);
            Game.Do("run 2\naxis Horizontal " + h + "\naxis Vertical 1\nrun 400");
            return Mathf.DeltaAngle(0, Engine.Find("Player").transform.eulerAngles.y);
        }
        // The 0.3 dead zone is taken off either side: (0.7, 1) turns to 35 degrees.
        Assert.Equal(35, Yaw(1), 0);
        Assert.Equal(-35, Yaw(-1), 0);
    }

    [Fact]
    public void Bots_go_for_the_nearest_live_enemy()
    {
        Game.Start("fighter");
        info decoy = new GameObject("Decoy").AddComponent<info>();
        decoy.transform.position = new Vector3(10, 1, 12);
        decoy.destroy_after = -1;
        Game.Do("run 2");
        GameObject p = Engine.Find("Player");
        Assert.Same(p, Game.Get<cible>("Bot1").Target);
        // Bot2 goes for the nearer decoy and Bot1 for the player; once the decoy is killed, Bot2
        // switches to the player within 30 frames.
        Assert.Same(decoy.gameObject, Game.Get<cible>("Bot2").Target);
        decoy.Hit(99);
        Game.Do("run 30");
        Assert.Same(p, Game.Get<cible>("Bot2").Target);
    }

    [Fact]
    public void The_players_death_ends_the_round_and_Retry_plays_the_fighter_again()
    {
        Game.Start("fighter");
        // Twenty damage kills the player, and the end text then starts with Good Game; Retry
        // reloads fighter, and easy.me points at the new player.
        Game.Do("run 10\nsend Player takethis 20\nrun 200\nshow fin_score");
        Assert.Contains("fin_score: Good Game\n", Game.Log.ToString());
        Assert.Null(Engine.Find("Player"));
        Game.Do("run 100\npress Retry\nrun 5");
        Assert.Equal("fighter", Engine.scene);
        Assert.Same(Engine.Find("Player"), easy.me.scriptplayer.gameObject);
        Assert.False(easy.me.isfinish);
    }
}
