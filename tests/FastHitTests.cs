/*
 * Runs the fasthit round and checks how hits change each character's material index a and scale
 * index z, how check_all scores matching looks, and when the round is won. Looks writes the (a, z)
 * pairs in name order, so the order that All returns decides which character gets which pair.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FastHitTests
{
    static fast_hit[] All() => Object.FindObjectsOfType<fast_hit>().OrderBy(f => f.name).ToArray();

    static void Looks(params (int a, int z)[] looks)
    {
        fast_hit[] all = All();
        for (int i = 0; i < all.Length; i++) { all[i].a = looks[i].a; all[i].z = looks[i].z; }
    }

    [Fact]
    public void Hitting_the_characters_into_one_look_wins_the_round()
    {
        Game.Start("fasthit");
        Game.Do("run 80");
        fast_hit first = Game.Get<fast_hit>("C1");
        foreach (fast_hit f in All().Where(f => f != first))
        {
            // hitme 2 steps a and hitme 4 steps z; each loop stops once the value matches C1's, or
            // after 50 tries.
            for (int i = 0; i < 50 && f.a != first.a; i++) Game.Do("send " + f.name + " hitme 2");
            for (int i = 0; i < 50 && f.z != first.z; i++) Game.Do("send " + f.name + " hitme 4");
        }
        Assert.True(easy.me.youwin);
        Game.Do("run 150\nshow fin_score");
        Assert.Contains("fin_score: You Win", Game.Log.ToString());
    }

    [Fact]
    public void Each_other_character_sharing_the_material_or_the_scale_scores_ten()
    {
        Game.Start("fasthit");
        Game.Do("run 80");
        // C1 is (0, 1): C2 shares the material, C3 the scale and C4 both, so the score is 10 + 10
        // + 20 = 40.
        Looks((0, 1), (0, 2), (1, 1), (0, 1));
        Game.Get<fast_hit>("C1").check_all();
        Assert.Equal(40, easy.me.score);
        Assert.False(easy.me.isfinish);
    }

    [Fact]
    public void The_round_is_won_only_when_all_share_both_material_and_scale()
    {
        Game.Start("fasthit");
        Game.Do("run 80");
        // One mismatched scale is enough to block the win.
        Looks((2, 3), (2, 3), (2, 3), (2, 4));
        Game.Get<fast_hit>("C1").check_all();
        Assert.False(easy.me.youwin);
        Looks((2, 3), (2, 3), (2, 3), (2, 3));
        int before = easy.me.score;
        Game.Get<fast_hit>("C1").check_all();
        Assert.True(easy.me.youwin);
        // Once all four match, the three others share both looks for 60, and the win doubles the
        // whole total.
        Assert.Equal((before + 60) * 2, easy.me.score);
    }

    [Fact]
    public void Hits_before_ready_and_hits_1_and_3_count_nothing()
    {
        Game.Start("fasthit");
        // Ten frames is before the round is ready, so these hits score nothing and play no sound;
        // later, hitme 1 and hitme 3 change neither index.
        Game.Do("run 10\nsend C1 hitme 2\nsend C1 hitme 4");
        Assert.Equal(0, easy.me.score);
        Assert.Equal(0, Game.Get<AudioSource>("son_best").plays);
        Game.Do("run 80");
        fast_hit c1 = Game.Get<fast_hit>("C1");
        int a = c1.a, z = c1.z;
        Game.Do("send C1 hitme 1\nsend C1 hitme 3");
        Assert.Equal((a, z), (c1.a, c1.z));
        Assert.Equal(0, easy.me.score);
    }
}
