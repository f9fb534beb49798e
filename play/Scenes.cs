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
        Engine.AddScene("car", Car);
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

    // ---------- car: the car run over the endless world ----------

    static void Car()
    {
        Manager("car");
        easy e = Easy();
        // A part of the end screen that hides itself, the round being finished when it starts.
        Add<Sactive>(Obj("Go", default, e.ending.transform), a => a.atstart = Sactive.Do.isfinish);
        GameObject Box(string name, Vector3 at, Vector3 size)
        {
            GameObject g = Obj(name, at);
            Add<BoxCollider>(g, b => b.size = size);
            return g;
        }
        // The ground, with a ramp the wheels climb (lower than their radius) and a wall behind the start.
        Box("Ground", new Vector3(500, -0.5f, 0), new Vector3(1200, 1, 20));
        Box("Ramp", new Vector3(45, 0.45f, 0), new Vector3(10, 0.9f, 8));
        Box("Wall", new Vector3(-6, 2, 0), new Vector3(1, 4, 20));
        Box("Finish", new Vector3(150, 2, 0), new Vector3(2, 4, 20)).GetComponent<BoxCollider>().isTrigger = true;
        Obj("FIX");

        GameObject car = Box("Car", new Vector3(0, 1.5f, 0), new Vector3(1.6f, 0.6f, 3));
        car.transform.rotation = Quaternion.Euler(0, 90, 0);
        Add<Rigidbody>(car, r => r.mass = 1000);
        foreach (Vector3 w in new[] { new Vector3(-0.8f, -0.5f, 1.2f), new Vector3(0.8f, -0.5f, 1.2f), new Vector3(-0.8f, -0.5f, -1.2f), new Vector3(0.8f, -0.5f, -1.2f) })
            Add<WheelCollider>(Obj("Wheel", w, car.transform), c => c.radius = 1);
        GameObject vroum = Prefab("vroum");
        Add<FlipCar>(car, f =>
        {
            f.drive = Add<WheelDrive>(car);
            f.vroum = Add<AudioSource>(vroum);
            f.curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(2, 100));
            f.rotation_speed = 4;
            f.vector_rotation = new Vector3(0, 0, -1);
        });
        e.car = e.player = e.iam = car;

        GameObject world = Obj("World");
        var types = new List<Universe.ObjectType>();
        var pool = Add<PoolingSystem>(Obj("Pool"));
        foreach (var (name, chance) in new[] { ("Tree", 0.5f), ("Rock", 0.3f) })
        {
            GameObject p = Prefab(name);
            pool.prefabs.Add(p);
            types.Add(new Universe.ObjectType { name = name, transform = p.transform, chance = chance });
        }
        Add<Universe>(Obj("Universe", default, car.transform), u =>
        {
            u.objectTypes = types;
            u.use_pool = true;
            u.paret = world;
            u.gridSize = new Vector3(6, 1, 1);
            u.spawnDistance = new Vector3(10, 5, 5);
            u.originOffset = new Vector3(20, -1.5f, 10);
            u.endlessAlongY = u.endlessAlongZ = false;
        });

        Add<Cam_follow>(MainCamera(new Vector3(-10, 6, 0)).gameObject);
        Transform hud = Add<Canvas>(Obj("HUD")).transform;
        new GameObject("Needle", typeof(RectTransform)) { tag = "Fast" }.transform.SetParent(hud, false);
        Add<CountdownTimer>(Obj("Timer", default, hud), t => { t.start_time = 30; t.txt = Label("Time", hud); });

        Camera map = Add<Camera>(Obj("MapCam", new Vector3(0, 30, 0)));
        Add<UpdateFake_RenderTexture>(map.gameObject, u => { u.cam = map; u.tex = new RenderTexture(128, 128, 16); });
        follow f = Add<follow>(map.gameObject, m => { m.target = car.transform; m.offset = new Vector3(0, 30, 0); });
        Add<fastvelocity>(Obj("Pace"), v => { v.grow = true; v.mono = f; v.value_transform = new Vector3(4, 0, 0); });
        Add<ondistance>(Obj("Lionne", new Vector3(0, 0, 5)));
        GameObject glow = Obj("Glow", new Vector3(5, 1, -5));
        Add<MeshRenderer>(glow, r => r.sharedMaterial = new Material("glow"));
        Add<materialemision>(glow);
    }
}
