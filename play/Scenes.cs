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
        Engine.AddScene("football", Football);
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

    // ---------- football: the match and its end screen ----------

    static void Football()
    {
        Manager(Enumerable.Repeat("football", 10).ToArray());
        Easy();
        MainCamera(new Vector3(0, 20, -25));
        Add<FootBall_Team>(Obj("FootBall_Team"));
        Add<sport>(Obj("sport"));
        Transform hud = Add<Canvas>(Obj("HUD")).transform;
        Collider Zone(string name, string tag, float x, float z, float w, float d) =>
            Add<BoxCollider>(Obj(name, new Vector3(x, 1, z), null, tag), c => { c.size = new Vector3(w, 3, d); c.isTrigger = true; });
        GameObject ball = Obj("Ball", new Vector3(0, 0.5f, 0));
        Add<Rigidbody>(ball, r => r.isKinematic = true);
        Add<SphereCollider>(ball);
        Add<Ballon>(ball, b =>
        {
            b.wait_for_start = 1;
            b.speed = 50;
            b.boost = 10;
            b.Max_Collide = 1;
            b.lookat = Obj("lookat", new Vector3(0, 0.5f, 21)).transform;
            b.sightLine = Add<LineRenderer>(Obj("sightLine"));
            b.b1 = Zone("Goal1", "Goal1", 0, -21, 6, 2);
            b.b2 = Zone("Goal2", "Goal2", 0, 21, 6, 2);
            b.T1 = Label("T1", hud, "0");
            b.T2 = Label("T2", hud, "0");
            b.Image_But = Obj("Image_But", default, hud);
            b.Image_But.SetActive(false);
            b.Son_Hit = Sound("Son_Hit", b.transform);
            b.Son_Shoot = Sound("Son_Shoot", b.transform);
            b.Son_Goal = Sound("Son_Goal", b.transform);
            b.action_shoot = new UnityEngine.Events.UnityEvent();
            b.action_resest = new UnityEngine.Events.UnityEvent();
        });
        Zone("Corner1", "Untagged", 0, 23.5f, 30, 2);
        Zone("Corner2", "Untagged", 0, -23.5f, 30, 2);
        Zone("TOUCHE", "Untagged", -16, 0, 2, 50);
        Zone("TOUCHE", "Untagged", 16, 0, 2, 50);
        for (int i = 0; i < 4; i++)
        {
            int team = i / 2;
            GameObject p = Obj("P" + (i + 1), new Vector3(i % 2 == 0 ? -4 : 4, 1, team == 0 ? -6 : 8), null, team == 0 ? "Player" : "GameController");
            p.transform.rotation = Quaternion.Euler(0, team * 180, 0);
            Add<CharacterController>(p);
            Add<SphereCollider>(p, c => { c.isTrigger = true; c.radius = 1; });
            Basic_anim a = Add<Basic_anim>(p, x => { x.team = team; x.Target = ball; });
            Add<Fast_Replace>(p);
            if (i == 0) Add<console>(Label("console", hud).gameObject, c => { c.tt = c.GetComponent<Text>(); c.basic = a; });
        }
    }
}
