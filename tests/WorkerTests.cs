/*
 * Drives the "worker" scene and checks how the paysan worker picks gold, wood or the town as its
 * target and what each delivery pays. It also checks how selecting a unit through easy.me.iam
 * rebuilds the option buttons that set its work choice.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WorkerTests
{
    static paysan Worker() => Game.Get<paysan>("Worker");

    [Fact]
    public void The_worker_brings_gold_then_wood_once_ordered()
    {
        Game.Start("worker");
        Game.Do("run 300");
        Assert.Equal(270, GameManager.me.money);
        Assert.Equal(0, GameManager.me.wood);
        // Selecting the worker with hitme and pressing Option1 switches it to wood: money stays at
        // 270 and wood reaches 20.
        Game.Do("send Worker hitme\nrun 1\npress Option1\nrun 300");
        Assert.Same(Worker().gameObject, easy.me.iam);
        Assert.Same(Worker().GetComponent<work>().op[1].img, Game.Get<Image>("Option1").sprite);
        Assert.Equal(1, Worker().GetComponent<work>().choice);
        Assert.Equal(270, GameManager.me.money);
        Assert.Equal(20, GameManager.me.wood);
    }

    [Theory]
    [InlineData(5, 5, "Gold")]
    [InlineData(4, 5, "Wood")]
    public void The_first_target_goes_by_money_and_wood(int money, int wood, string target)
    {
        Game.Start("worker");
        GameManager.me.money = money;
        GameManager.me.wood = wood;
        Game.Do("run 1");
        Assert.Equal(target, Worker().cib.Target.name);
    }

    [Fact]
    public void Town_pays_only_for_a_full_layer()
    {
        Game.Start("worker");
        Game.Do("run 1");
        paysan p = Worker();
        // Sent straight to the town, it pays a total of 250 within 100 runs and retargets gold.
        p.cib.Target = p.town;
        Game.Do("run 100");
        Assert.Same(p.gold, p.cib.Target);
        Assert.Equal(250, GameManager.me.money + GameManager.me.wood);
        Collider town = p.town.GetComponent<Collider>();
        // A layer at half weight pays nothing; layer 1 at full weight pays 10 wood and resets that
        // layer's weight to 0.
        p.meca.SetLayerWeight(2, 0.5f);
        p.OnTriggerEnter(town);
        Assert.Equal(250, GameManager.me.money);
        p.meca.SetLayerWeight(1, 1);
        p.OnTriggerEnter(town);
        Assert.Equal(10, GameManager.me.wood);
        Assert.Equal(0, p.meca.GetLayerWeight(1));
    }

    [Fact]
    public void The_options_are_rebuilt_only_when_the_selection_changes()
    {
        Game.Start("worker");
        int Builds() => Regex.Matches(Game.Log.ToString(), "change_interface").Count;
        // Selecting the same worker twice rebuilds the options once; clearing iam and then
        // reselecting rebuilds them again.
        Game.Do("send Worker hitme\nrun 5\nsend Worker hitme\nrun 5");
        Assert.Equal(1, Builds());
        easy.me.iam = null;
        Game.Do("run 1\nsend Worker hitme\nrun 1");
        Assert.Equal(2, Builds());
        Game.Do("press Option1\nrun 1");
        Assert.Same(Worker().wood, Worker().cib.Target);

        // A selection with one option: the second button no longer acts.
        work town = Engine.Find("Town").AddComponent<work>();
        town.op.Add(new work.Option { img = new Sprite(), invo = work.Do.go_gold });
        easy.me.iam = town.gameObject;
        // Option1 has no entry here, so choice stays 0 and no engine error is logged.
        Game.Do("run 1\npress Option1\nrun 1");
        Assert.Equal(0, town.choice);
        Assert.Empty(Engine.errors);
    }
}
