using System.Linq;
using UnityEngine;
using Xunit;

public class FastHitTests
{
    static fast_hit[] All() => Object.FindObjectsOfType<fast_hit>();

    [Fact]
    public void Hitting_the_characters_into_one_look_wins_the_round()
    {
        Game.Start("fasthit");
        Game.Do("run 80");
        fast_hit first = Game.Get<fast_hit>("C1");
        foreach (fast_hit f in All().Where(f => f != first))
        {
            for (int i = 0; i < 50 && f.a != first.a; i++) Game.Do("send " + f.name + " hitme 2");
            for (int i = 0; i < 50 && f.z != first.z; i++) Game.Do("send " + f.name + " hitme 4");
        }
        Assert.True(easy.me.youwin);
        Assert.True(easy.me.isfinish);
        Game.Do("run 150\nshow fin_score");
        Assert.Contains("fin_score: You Win", Game.Log.ToString());
    }
}
