/*
 * Plays the evo scene through touches and sent messages, checking hatching, merging, the egg
 * timer, fire income, shop prices, the boss fight and saving on quit. Tap touches a world point,
 * holds it for one frame, releases, and waits two frames. Units counts unit components by kind
 * (iam) and level, and Eggs counts Player-tagged objects that carry an oeuf. All state lives in
 * the evo.me singleton, so each test restarts the scene first.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EvoTests
{
    static int Units(int kind, int lvl) => Object.FindObjectsOfType<unit>().Count(u => u.iam == kind && u.lvl == lvl);
    static int Eggs() => GameObject.FindGameObjectsWithTag("Player").Count(g => g.GetComponent<oeuf>() != null);
    static string Tap(float x, float y) => $"touch {x} {y}\nrun 1\nrelease\nrun 2\n";

    [Fact]
    public void Eggs_hatch_dinos_merge_and_their_fire_buys_in_the_shop()
    {
        Game.Start("evo");
        // After these taps four eggs remain, and the hatched kind-5 dinos have merged into a
        // single level-3 one, with no level-1 left.
        Game.Do("run 2\n" + Tap(-10, 0) + "send evo coeur\n" + Tap(0, 0) + Tap(0, 0) + Tap(0, 0));
        Assert.Equal(4, Eggs());
        Assert.Equal(4, evo.me.count_oeuf);
        Assert.Equal(1, Units(5, 3));
        Assert.Equal(0, Units(5, 1));
        // 700 frames build up fire; one purchase of buy_dino sets cost_buy[2] to 1 and raises the
        // shown price to 130.
        Game.Do("run 700\nsend evo open_buy_menu\nrun 1\npress buy_dino\nrun 1\nshow buy_dino\nshow txt_fire");
        Assert.Equal(1, evo.me.cost_buy[2]);
        Assert.Contains("buy_dino: 130", Game.Log.ToString());
        Assert.Contains("txt_fire: " + (int)evo.me.fire, Game.Log.ToString());
        Assert.Equal(3, Object.FindObjectsOfType<unit>().Length);
    }

    [Fact]
    public void Only_a_dino_of_the_same_kind_and_level_merges()
    {
        Game.Start("evo");
        Game.Do("run 2\nsend evo coeur");
        evo.me.create_dino(3, 2, new Vector3(3, 2, 0));
        evo.me.create_dino(5, 2, new Vector3(-3, -2, 0));
        // A kind-3 dino is dragged onto a kind-5 dino of the same level; the kinds differ, so both
        // stay at level 2.
        Game.Do(Tap(-3, -2) + "touch 3 2\nrun 1\ndrag -3 -2\nrun 2\nrelease\nrun 2");
        Assert.Equal(1, Units(3, 2));
        Assert.Equal(1, Units(5, 2));
        Assert.Equal(4, Units(5, 1));
        // One more tap merges two of the four level-1 units into a second level-2 unit, and
        // nothing reaches level 3.
        Game.Do(Tap(0, 0));
        Assert.Equal(2, Units(5, 1));
        Assert.Equal(2, Units(5, 2));
        Assert.Equal(0, Units(5, 3));
    }

    [Fact]
    public void An_egg_comes_every_five_seconds_up_to_twenty()
    {
        Game.Start("evo");
        Game.Do("run 2");
        // Five eggs exist after two frames and 250 more frames add a sixth; create_oeuf stops at
        // twenty however often it is sent.
        Assert.Equal(5, Eggs());
        Game.Do("run 250");
        Assert.Equal(6, Eggs());
        for (int i = 0; i < 30; i++) Game.Do("send evo create_oeuf");
        Game.Do("run 1");
        Assert.Equal(20, Eggs());
        Assert.Equal(20, evo.me.count_oeuf);
    }

    [Fact]
    public void Fire_pays_by_kind_and_stage_and_prices_rise_with_purchases()
    {
        Game.Start("evo");
        Game.Do("run 2");
        evo.me.Global_lvl = 4;
        Game.Do("run 50\nshow txt_fire");
        // At Global_lvl 4, fifty frames give 4 * 6 + 4 = 28 fire, which is too little for either
        // buy button, so pressing buy_egg leaves the fire at 28.
        Assert.Equal(4 * 6 + 4, evo.me.fire);
        Assert.Contains("txt_fire: 28", Game.Log.ToString());
        Game.Do("send evo open_buy_menu\nrun 1");
        Assert.False(Game.Get<Button>("buy_dino").interactable);
        Assert.False(Game.Get<Button>("buy_egg").interactable);
        Game.Do("press buy_egg\nrun 1");
        Assert.Equal(28, evo.me.fire);
        evo.me.fire = 300;
        Game.Do("run 1\npress buy_dino\nrun 1\npress buy_dino\nrun 1");
        // With 300 fire, two dino purchases cost 100 and then 130, leaving 70; the next price of
        // 160 is above 70, so the button turns off.
        Assert.Equal(300 - 100 - 130, evo.me.fire);
        Assert.Equal(160, Game.Get<Txtevo>("buy_dino").cost);
        Assert.False(Game.Get<Button>("buy_dino").interactable);
        Txtevo food = Game.Get<Txtevo>("buy_food");
        // Type 1 makes buy_food a gem purchase priced from cost_buy[3]: at 3 it costs 3, leaves 2
        // of the 5 gems, and the price rises to 4.
        food.type = 1;
        evo.me.gem = 5;
        evo.me.cost_buy[3] = 3;
        food.refresh();
        Assert.Equal(3, food.cost);
        Game.Do("run 1\npress buy_food\nrun 1");
        Assert.Equal(2, evo.me.gem);
        Assert.Equal(4, food.cost);
        // A second open_buy_menu closes the menu again.
        Game.Do("send evo open_buy_menu\nrun 1");
        Assert.False(evo.me.menu_buy.activeSelf);
    }

    [Fact]
    public void A_big_dino_fights_the_boss_and_food_raises_its_kinds_defence()
    {
        Game.Start("evo");
        Game.Do("run 2\nsend evo épée");
        evo.me.cost_buy[5] = 5;
        unit big = evo.me.create_dino(5, 4, new Vector3(12, -2.5f, 0)).GetComponent<unit>();
        Game.Do("run 1\ntouch 12 -2.5\nrun 1\ndrag 12 -1\nrun 2\nrelease\nrun 40");
        gBoss boss = evo.me.bigboss;
        Assert.Equal(10, boss.vie);
        Game.Do("touch 12 -2.5\nrun 1\ndrag 12 1.5\nrun 2\nrelease\nrun 40\nsend evo create_text 3\nrun 1\nshow txt_dmg(Clone)");
        // The boss falls from 10 to 7, matching the damage text of 3, and the big dino drops from
        // 22 to 20.
        Assert.Equal(10 - 1 - (5 - 3), boss.vie);
        Assert.Equal(22 - 1 - 1, big.vie);
        Assert.Contains("txt_dmg(Clone): 3", Game.Log.ToString());
        boss.vie = 3;
        Game.Do("touch 12 -2.5\nrun 1\ndrag 12 1.5\nrun 2\nrelease\nrun 40");
        // With the boss at 3 life, the next fight beats it and Global_lvl goes to 2; 80 frames
        // later the damage text is gone, 20 gems have been paid, a new boss has 20 life, and the
        // first background is shown.
        Assert.Equal(2, evo.me.Global_lvl);
        Game.Do("run 80");
        Assert.Null(Engine.Find("txt_dmg(Clone)"));
        Assert.Equal(20, evo.me.gem);
        Assert.Equal(20, evo.me.bigboss.vie);
        Assert.Same(evo.me.backround[0], evo.me.obj_backround.sprite);
        evo.me.food_got = 1;
        evo.me.create_food();
        // Dragging the food onto the kind-5 dino raises bigdef[5] to 1.
        Game.Do("touch 8 2\nrun 1\ndrag 12 -2.5\nrun 2\nrelease\nrun 1");
        Assert.Equal(1, evo.me.bigdef[5]);
    }

    [Fact]
    public void Quitting_saves_fire_gems_stage_and_dinos_for_the_next_start()
    {
        Game.Start("evo");
        Game.Do("run 2");
        evo.me.create_dino(2, 3, Vector3.zero);
        Game.Do(Tap(-10, 0) + "run 1");
        evo.me.fire = 123.5f;
        evo.me.gem = 7;
        evo.me.Global_lvl = 3;
        // Engine.Quit saves the game; a restart with keepSave restores fire, gems, stage and the
        // level-3 kind-2 dino, making ten units in all along with five fresh eggs.
        Engine.Quit();
        Game.Start("evo", keepSave: true);
        Game.Do("run 2");
        Assert.Equal(123.5f, evo.me.fire);
        Assert.Equal(7, evo.me.gem);
        Assert.Equal(3, evo.me.Global_lvl);
        Assert.Equal(1, Units(2, 3));
        Assert.Equal(4 + 4 + 1 + 1, Object.FindObjectsOfType<unit>().Length);
        Assert.Equal(5, Eggs());
    }
}
