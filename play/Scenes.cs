// The games' scenes, built in code: the objects each scene holds, with their inspector values,
// prefabs and resources, and only what that game's code looks up. Art is a blank placeholder.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;

public static partial class Scenes
{
    public static void Register()
    {
        Engine.AddScene("fasthit", FastHit);
        Engine.AddScene("evo", Evo);
    }

    // ---------- parts the scenes share ----------

    static GameObject Obj(string name, Vector3 position = default, Transform parent = null, string tag = "Untagged")
    {
        var g = new GameObject(name);
        g.tag = tag;
        if (parent != null) g.transform.SetParent(parent, false);
        g.transform.localPosition = position;
        return g;
    }

    static T Add<T>(GameObject g, Action<T> set = null) where T : Component
    {
        T c = g.AddComponent<T>();
        set?.Invoke(c);
        return c;
    }

    /// <summary>A prefab: outside the scene until Instantiate copies it.</summary>
    static GameObject Prefab(string name) => Engine.Asset(new GameObject(name));

    static Text Label(string name, Transform parent, string text = "") =>
        Add<Text>(Obj(name, default, parent), t => t.text = text);

    static AudioSource Sound(string name, Transform parent) => Add<AudioSource>(Obj(name, default, parent));

    static Camera MainCamera(Vector3 position) => Add<Camera>(Obj("Main Camera", position, null, "MainCamera"));

    static Material[] Materials(params string[] names) => names.Select(n => new Material(n)).ToArray();

    /// <summary>Progress and settings, with one level per name of the level table.</summary>
    static GameManager Manager(params string[] levels) => Add<GameManager>(Obj("GameManager"), m =>
    {
        m.LevelTable = levels;
        m.lvl = new List<int>(new int[levels.Length]);
        m.lvl_star = new List<int>(new int[levels.Length]);
        m.perso = new List<GameManager.Perso> { new GameManager.Perso(), new GameManager.Perso(), new GameManager.Perso() };
    });

    /// <summary>The round's controller with its end screen: a canvas with Ending, its menu and the five stars.</summary>
    static easy Easy() => Add<easy>(Obj("easy"), e =>
    {
        GameObject end = Prefab("Ending");
        Add<Canvas>(end);
        Ending en = Add<Ending>(end);
        en.menu = Obj("menu", default, end.transform);
        en.fin_score = Label("fin_score", end.transform);
        en.txt_score = true;
        en.wait = 0.5f;
        en.SuperStar = true;
        en.Audio_star = Sound("Audio_star", end.transform);
        en.son_win = Sound("son_win", end.transform);
        en.son_los = Sound("son_los", end.transform);
        en.GStar = Add<GroupUi>(Obj("GStar", default, end.transform));
        for (int i = 1; i < 6; i++) Obj("star" + i, default, en.GStar.transform).SetActive(false);
        Add<Button>(Obj("Retry", default, en.menu.transform)).onClick.AddListener(en.Retry);
        Add<Button>(Obj("Home", default, en.menu.transform)).onClick.AddListener(en.change_scene);
        e.ending = end;
        e.team = new List<easy.Team> { new easy.Team(), new easy.Team() };
    });

    /// <summary>The sounds, by Sonnore and sonone.</summary>
    static Sonman Sounds() => Add<Sonman>(Obj("Sonman"), s =>
    {
        s.son_best = Sound("son_best", s.transform);
        s.son_bonus = Sound("son_bonus", s.transform);
        s.son_push_bonus = Sound("son_push_bonus", s.transform);
        s.son_take_bonus = Sound("son_take_bonus", s.transform);
        s.sonnore = Enum.GetNames(typeof(Sonnore)).Select(n => Sound("son_" + n, s.transform)).ToList();
        s.one = Enum.GetNames(typeof(sonone)).Select(n => Sound("one_" + n, s.transform)).ToList();
    });

    // ---------- fasthit: the colour and size puzzle ----------

    static void FastHit()
    {
        Manager("fasthit");
        Easy();
        Sounds();
        MainCamera(new Vector3(0, 5, -10));
        Material[] mat = Materials("red", "green", "blue");
        for (int i = 1; i <= 4; i++)
        {
            GameObject c = Obj("C" + i, new Vector3(i * 3 - 7.5f, 0, 0));
            Add<SkinnedMeshRenderer>(c);
            Add<Animator>(c);
            Add<NavMeshAgent>(c);
            Add<Basic_anim>(c);
            Add<fast_hit>(c, f => f.mat = mat);
        }
    }

    // ---------- evo: dinosaur eggs, merges, income, shop and boss ----------

    static GameObject Piece(string name, string tag = "Player")
    {
        GameObject g = Prefab(name);
        g.tag = tag;
        Add<SpriteRenderer>(g, r => r.sprite = new Sprite());
        return g;
    }

    static List<int> Seven(int v) => Enumerable.Repeat(v, 7).ToList();

    static void Evo()
    {
        Manager("evo");
        Easy();
        MainCamera(new Vector3(-10, 0, -7));
        GameObject ui = Obj("Canvas_info");
        Add<Canvas>(ui);
        GameObject cu = Prefab("Canvas_unit");
        Add<Slider>(Obj("slider", default, cu.transform));
        GroupUi life = Add<GroupUi>(Obj("life", default, cu.transform));
        for (int i = 0; i < 3; i++) Obj("heart" + i, default, life.transform);
        Add<WorldPositionUI>(cu, w =>
        {
            w.txt_star = Label("txt_star", cu.transform);
            w.txt_life = Label("txt_life", cu.transform);
            w.txt_def = Label("txt_def", cu.transform);
        });
        GameObject dmg = Prefab("txt_dmg");
        TextMesh tm = Add<TextMesh>(dmg);
        Add<Txt>(dmg, t => t.txt = tm);
        Add<evo>(Obj("evo"), e =>
        {
            e.block_pos = new[] { -10, 0, 10 }.Select(x => Add<BoxCollider>(Obj("zone" + x, new Vector3(x, 0, 0)), b => b.size = new Vector3(8, 6, 2))).ToArray();
            GameObject egg = Piece("egg");
            Add<Animation>(egg);
            Add<oeuf>(egg, o => o.fix_scale = Vector3.one);
            e.oeuf = new List<GameObject> { egg };
            e.dino = Enumerable.Range(0, 7).Select(k => new evo.all
            {
                unit = Enumerable.Range(1, 4).Select(l =>
                {
                    GameObject d = Piece("dino" + k + "_" + l);
                    Add<unit>(d, u => { u.iam = k; u.lvl = l; u.typ = unit.type.dino; });
                    return d;
                }).ToList()
            }).ToList();
            GameObject meal = Piece("food");
            Add<food>(meal, f => f.spr = new List<Sprite> { new Sprite() });
            e.food = new List<GameObject> { meal };
            e.boss = Enumerable.Range(0, 2).Select(i =>
            {
                GameObject b = Piece("boss" + i, "Untagged");
                Add<gBoss>(b, g => { g.fix_scale = Vector3.one; g.offset_gui = Vector3.up; });
                return b;
            }).ToList();
            e.Canvas_info = ui;
            e.Canvas_unit = cu;
            e.txt_fire = Label("txt_fire", ui.transform);
            e.txt_gem = Label("txt_gem", ui.transform);
            e.obj_backround = Add<Image>(Obj("background", default, ui.transform));
            e.backround = new List<Sprite> { new Sprite(), new Sprite() };
            e.decor = (RectTransform)new GameObject("decor", typeof(RectTransform)).transform;
            e.menu_buy = Obj("menu_buy", default, ui.transform);
            e.menu_craft = Obj("menu_craft", default, ui.transform);
            e.menu_option = Obj("menu_option", default, ui.transform);
            e.Menu_all = new List<GameObject> { e.menu_buy, e.menu_craft, e.menu_option };
            foreach (var (name, iam) in new[] { ("buy_egg", 0), ("buy_dino", 2), ("buy_food", 3) })
            {
                GameObject g = Obj(name, default, e.menu_buy.transform);
                Add<Text>(g);
                Txtevo t = Add<Txtevo>(g, x => { x.iam = iam; x.oeuf = iam == 0; x.txt_lvl = Label("lvl", g.transform); });
                Button bt = Add<Button>(g);
                bt.onClick.AddListener(t.buy);
                bt.onClick.AddListener(() => e.buy(iam));
            }
            e.Menu_atk = Obj("Menu_atk", default, ui.transform);
            e.icon = Add<Image>(Obj("icon", default, e.Menu_atk.transform));
            e.txtlvl = Label("txtlvl", e.Menu_atk.transform);
            e.txtvie = Label("txtvie", e.Menu_atk.transform);
            e.txtdef = Label("txtdef", e.Menu_atk.transform);
            e.son_base = new List<AudioSource> { Sound("son_base", e.transform) };
            e.son_buy = Sound("son_buy", e.transform);
            e.son_atk = Sound("son_atk", e.transform);
            e.son_win = Sound("son_win", e.transform);
            e.son_food = Sound("son_food", e.transform);
            e.explo = Prefab("explo");
            e.magi = Prefab("magi");
            e.super = Prefab("super");
            e.obj_coffre = Prefab("obj_coffre");
            e.loot_gem = Prefab("loot_gem");
            e.txt_dmg = dmg;
            e.test = Obj("test");
            e.food_pos = Obj("food_pos", new Vector3(8, 2, 0));
            e.dino_pos = Enumerable.Range(0, 7).Select(k => Obj("dino_pos" + k, new Vector3(7 + k, -2.5f, 0))).ToList();
            Obj("boss_spot", new Vector3(12, 1.5f, 0), null, "Finish");
            e.fire_by_lvl = Enumerable.Range(1, 7).Select(k => (float)k).ToList();
            e.cost_buy = Seven(0);
            e.cost_lvl = Seven(0);
            e.bigdef = Seven(0);
            e.biglife = Seven(20);
            e.bigone = new List<GameObject>(new GameObject[7]);
            e.lvl = new List<int>();
            e.igot_dino = new List<int>();
            e.igot_lvl = new List<int>();
        });
    }
}
