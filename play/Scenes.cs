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
        Engine.AddScene("fighter", Fighter);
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

    // ---------- fighter: the arena ----------

    static void Fighter()
    {
        GameManager m = Manager("fighter");
        m.weapon = new[] { "Sword", "Axe" }.Select(n => new GameManager.Weapon { iam = Prefab(n) }).ToList();
        // Boss, Bot, Player: life then attack, each a base and a growth per level
        float[] st = { 3, 1, 2, 1, 2, 1, 1, 0.5f, 10, 2, 1, 0.5f };
        for (int i = 0; i < st.Length; i += 2) m.stat.Add(new Use.Stat { basic = st[i], by_level = st[i + 1] });
        easy e = Easy();
        e.inpot.Add(new easy.Inpot());
        Sounds();
        Add<BoxCollider>(Obj("Ground", new Vector3(0, -0.5f, 0)), b => b.size = new Vector3(60, 1, 60));
        GameObject hat = Prefab("Cap");
        Add<MeshRenderer>(hat);
        GameObject txt = Prefab("txt_dmg");
        Add<TextMesh>(txt);
        Add<txtdmg>(txt);
        Resources.Add("txt_dmg", txt);

        info Unit(string name, Vector3 at, int team, float speed)
        {
            GameObject g = Obj(name, at);
            Obj("RightHand", new Vector3(0.5f, 1, 0), g.transform);
            Add<instance_Random>(Obj(name + "Hat", new Vector3(0, 1.2f, 0), g.transform), r => r.list.Add(hat));
            Add<CharacterController>(g);
            Add<Animator>(g);
            Add<deplace>(g, d => { d.speed_rotation = 5; d.max_speed = new Vector3(0, speed, speed); });
            return Add<info>(g, f => { f.team = team; f.bot = team != 0; f.dosetup = f.create_weapon = f.see_txt = true; });
        }

        info p = Unit("Player", new Vector3(0, 1, -20), 0, 10);
        p.fast = Add<zmeca>(p.gameObject);
        Add<mijump>(p.gameObject, j => { j.bt_easy = true; j.durer = 0.6f; j.hauteur = 2; j.speed = 0.5f; j.eas = DG.Tweening.Ease.Linear; });
        e.iam = p.gameObject;
        foreach (var (n, x, z) in new[] { ("Bot1", -4f, 6f), ("Bot2", 4f, 6f), ("Boss", 0f, 14f) })
        {
            info b = Unit(n, new Vector3(x, 1, z), 1, 5);
            b.boss = b.end_on_dead = n == "Boss";
            Add<cible>(b.gameObject);
            Add<MecaBot>(b.gameObject);
            Add<MecaMagnitude>(b.gameObject);
            Add<mecaenable>(b.gameObject);
            b.GetComponent<Animator>().behaviours["atk"] = new List<StateMachineBehaviour> { new zbase() };
        }

        Add<fast_move>(Obj("Spawn", new Vector3(0, 1, -6)), f => f.ooo = p.gameObject);
        Add<fixrotation>(Obj("Crate", new Vector3(-8, 0.5f, -6)));
        GameObject dummy = Obj("Dummy", new Vector3(3, 1, -6));
        Add<Rigidbody>(dummy, r => r.isKinematic = true);
        Add<SphereCollider>(dummy, c => { c.isTrigger = true; c.radius = 1.5f; });
        Add<BoxCollider>(dummy);
        Add<hit>(dummy);
        for (int i = 0; i < 2; i++)
        {
            GameObject part = Obj("Part" + i, new Vector3(0, 1, i * 2 - 1), dummy.transform);
            Add<Rigidbody>(part, r => { r.isKinematic = true; r.useGravity = false; });
            Add<BoxCollider>(part, c => c.size = Vector3.one * 0.4f);
        }

        Obj("Door1", new Vector3(-10, 0, 20), null, "Finish");
        Obj("Door2", new Vector3(12, 0, -20), null, "Finish");
        GameObject arrow = new GameObject("Arrow", typeof(RectTransform));
        Add<Image>(arrow);
        Add<flechelook>(arrow, f => f.look_all = true);
        Add<fastlook>(Obj("Compass"), f => f.Speed = 5);
        MyFuckingCam cam = Add<MyFuckingCam>(MainCamera(new Vector3(0, 5, -16)).gameObject);
        typeof(MyFuckingCam).GetField("heightDamping", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(cam, 2f);
    }
}
