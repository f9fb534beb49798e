/*
 * Drives the Menu scene by pressing its buttons and checks the GameManager.me fields they change:
 * the perso choice, boosts and weapon purchases paid in money or gems, level loading from
 * LevelTable, sharing, and in-app purchases. Menu starts a fresh menu and sets both currencies
 * after five frames, so each test decides what can be afforded.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    static GameManager Gm => GameManager.me;

    static void Menu(int money = 250, int gemme = 20)
    {
        Game.Start("Menu");
        Game.Do("run 5");
        Gm.money = money;
        Gm.gemme = gemme;
    }

    [Fact]
    public void The_menu_sets_up_the_fighter_shares_and_starts_the_level()
    {
        Game.Start("Menu");
        // Droite selects perso 1 and Boost raises its speed; Boost and Buy together spend 150 of
        // the 250 money, Buy picks weapon 2, and six of these presses play the click sound.
        Game.Do("run 5\npress Droite\npress Boost\npress Buy\npress Facebook\npress Tweeter\npress ThisGame\n"
            + "press buycolor\npress buymask\nrun 1");
        Assert.Equal(1, Gm.inperso);
        Assert.Equal(1, Gm.perso[1].speed);
        Assert.Equal(100, Gm.money);
        Assert.Equal(2, Gm.inweapon);
        Assert.Equal(6, Game.Get<AudioSource>("one_click").plays);
        string log = Game.Log.ToString();
        // The share buttons log a notification, a share for each target, and an OpenURL, all with
        // the same store page as the link.
        Assert.Contains("notification 'Thank's for Playing Good Game'", log);
        Assert.Contains("share 'Play with me' 'https://play.google.com/store/apps/details?id=com.games.fighter' image 'share' to 'twi'", log);
        Assert.Contains("image 'https://play.google.com/store/apps/details?id=com.games.fighter' to 'facebook.katana'", log);
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.games.fighter", log);
        Assert.Equal(1, Game.Get<Slider>("slider").value);
        Assert.Equal("red", Game.Get<Renderer>("Root").sharedMaterial.name);
        Assert.Null(Engine.Find("mask"));
        Assert.False(Engine.Find("Sactive").activeSelf);
        Assert.False(Engine.Find("Reactive").activeSelf);
        // Bonus works after 80 frames: it turns Reactive on and plays the bonus sound once.
        Game.Do("run 80\npress Bonus\nrun 1");
        Assert.True(Engine.Find("Reactive").activeSelf);
        Assert.Equal(1, Sonman.me.sonnore[(int)Sonnore.bonus].plays);
        // Golevel loads football, the level at inlevel 0.
        Game.Do("press Golevel\nrun 1");
        Assert.Equal("football", Engine.scene);
        Assert.NotNull(Engine.Find("Ball"));
    }

    [Fact]
    public void Boost_and_Buy_are_paid_only_when_the_currency_covers_them()
    {
        // Boost costs 100: at 99 money two presses do nothing, and at 100 one press leaves 0.
        Menu(money: 99);
        Game.Do("press Boost\npress Boost");
        Assert.Equal(0, Gm.perso[0].speed);
        Assert.Equal(99, Gm.money);
        Gm.money = 100;
        Game.Do("press Boost");
        Assert.Equal(1, Gm.perso[0].speed);
        Assert.Equal(0, Gm.money);

        // Buy costs 50 money; switched to gems, a cost of 21 fails against 20 gems and a cost of
        // 20 passes, leaving money untouched.
        Gm.money = 49;
        Game.Do("press Buy");
        Assert.Equal(0, Gm.inweapon);
        Assert.Equal(49, Gm.money);
        bouton buy = Game.Get<bouton>("Buy");
        buy.Money_type = global::Menu.Money_type.gemme;
        buy.cost = 21;
        Game.Do("press Buy");
        Assert.Equal(0, Gm.inweapon);
        buy.cost = 20;
        Game.Do("press Buy");
        Assert.Equal(2, Gm.inweapon);
        Assert.Equal(0, Gm.gemme);
        Assert.Equal(49, Gm.money);
    }

    [Fact]
    public void The_perso_wraps_both_ways()
    {
        // There are three persos: Gauche from 0 wraps to 2, and Droite from 2 wraps back to 0.
        Menu();
        Game.Do("press Gauche");
        Assert.Equal(2, Gm.inperso);
        Game.Do("press Droite");
        Assert.Equal(0, Gm.inperso);
    }

    [Fact]
    public void The_level_loaded_is_the_table_entry_at_inlevel()
    {
        Menu();
        // Button 2 loads LevelTable[2], here replaced with fasthit.
        Gm.LevelTable[2] = "fasthit";
        Game.Do("press 2\nrun 1");
        Assert.Equal(2, Gm.inlevel);
        Assert.Equal("fasthit", Engine.scene);

        Menu();
        // With inlevel past the end of the table, Pooandplay logs that no ad was shown and still
        // loads football.
        Gm.inlevel = Gm.LevelTable.Length;
        Game.Do("press Pooandplay\nrun 1");
        Assert.Contains("Addme: no ad shown", Game.Log.ToString());
        Assert.Equal("football", Engine.scene);
    }

    [Fact]
    public void An_unpaid_purchase_grants_nothing()
    {
        Menu();
        // Until Store.paid is set, a purchase is logged as unpaid and grants nothing; once paid,
        // BuyInapp adds 100 gems, and the finally block resets the static flag for the tests that
        // follow.
        Game.Do("press BuyInapp");
        Assert.Contains("Store: purchase BuyInapp unpaid", Game.Log.ToString());
        Assert.Equal(20, Gm.gemme);
        Store.paid = true;
        try
        {
            Game.Do("press BuyInapp");
            Assert.Equal(120, Gm.gemme);
        }
        finally { Store.paid = false; }
    }

    [Fact]
    public void Levels_loaded_from_the_menu_run_with_its_GameManager()
    {
        Menu();
        // Level 1 loaded from the menu gives the fighter the menu's stats: 10 life for the player
        // and 3 for Bot1.
        Game.Do("send Menu GolevelNumber 1\nrun 60");
        Assert.Equal("fighter", Engine.scene);
        Assert.Equal((10f, 3f), (Game.Get<info>("Player").life, Game.Get<info>("Bot1").life));
        UnityEngine.SceneManagement.SceneManager.LoadScene("Menu");
        Game.Do("run 2\nsend Menu GolevelNumber 3\nrun 60\nsend moba invoque_boss 0\nrun 2");
        // 1000 + atk less the boss; 1000 + def + level 3 * 5
        Assert.Equal((1019, 1025), (moba.me.team[0].money, moba.me.team[1].money));
        // After the boss is summoned, team 0 has six members.
        Assert.Equal(6, moba.me.team[0].all.Count);
        Assert.Empty(Engine.errors);
    }
}
