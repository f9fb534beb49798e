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
    /// <summary>
    /// Each name is what Main accepts as its first argument. All of them except "Menu" are also
    /// entries in levels.
    /// </summary>
    public static void Register()
    {
        Engine.AddScene("fasthit", FastHit);
        Engine.AddScene("worker", Worker);
        Engine.AddScene("dungeon", Dungeon);
        Engine.AddScene("Menu", MenuScene);
        Engine.AddScene("moba", Moba);
        Engine.AddScene("fighter", Fighter);
        Engine.AddScene("car", Car);
        Engine.AddScene("evo", Evo);
        Engine.AddScene("football", Football);
    }

    // ---------- parts the scenes share ----------

    static GameObject Obj(string name, Vector3 position = default, Transform parent = null, string tag = "Untagged")
    {
        var g = new GameObject(name);
        g.tag = tag;
        // The parent is set with worldPositionStays false, and position is then applied as
        // localPosition. Under a parent the position is relative to it; without one it is a world
        // position.
        if (parent != null) g.transform.SetParent(parent, false);
        g.transform.localPosition = position;
        return g;
    }

    static T Add<T>(GameObject g, Action<T> set = null) where T : Component
    {
        T c = g.AddComponent<T>();
        // set runs right after AddComponent and before the component is returned, so its values
        // are in place before the builder goes on.
        set?.Invoke(c);
        return c;
    }

    /// <summary>A prefab: outside the scene until Instantiate copies it.</summary>
    static GameObject Prefab(string name) => Engine.Asset(new GameObject(name));

    static Text Label(string name, Transform parent, string text = "") =>
        Add<Text>(Obj(name, default, parent), t => t.text = text);

    static AudioSource Sound(string name, Transform parent) => Add<AudioSource>(Obj(name, default, parent));

    /// <summary>
    /// The camera object is tagged MainCamera.
    /// </summary>
    static Camera MainCamera(Vector3 position) => Add<Camera>(Obj("MainCamera", position, null, "MainCamera"));

    static Material[] Materials(params string[] names) => names.Select(n => new Material(n)).ToArray();

    /// <summary>The game's levels, in the order a win moves on through them.</summary>
    static readonly string[] levels = { "football", "fighter", "car", "moba", "fasthit", "evo", "worker", "dungeon" };

    /// <summary>Progress and settings, one GameManager for every scene: the first scene's lives on, so each
    /// scene holds the same one (the save holds a best score and stars per level). A scene started
    /// directly is the level played, until a saved progress is read back.</summary>
    static GameManager Manager() => Add<GameManager>(Obj("GameManager"), m =>
    {
        // The table is cloned so that changing it on the manager never alters the static levels
        // array.
        m.LevelTable = (string[])levels.Clone();
        // IndexOf gives -1 for a scene not in levels, such as Menu, and Max turns that into 0
        // (football). The car scene gives 2.
        m.inlevel = Math.Max(0, Array.IndexOf(levels, Engine.scene));
        // Both lists get one zero per level, eight entries each, so every index into levels is
        // valid for them.
        m.lvl = new List<int>(new int[levels.Length]);
        m.lvl_star = new List<int>(new int[levels.Length]);
        m.perso = new List<GameManager.Perso> { new GameManager.Perso(), new GameManager.Perso(), new GameManager.Perso() };
        m.money = 250;
        m.gemme = 20;
        m.sendnotification = true;
        m.IDGame = "com.games.fighter";
        m.ShareTexture = new Texture2D(512, 512) { name = "share" };
        // Each weapon's iam is a prefab named after it: Sword, Axe, Spear, in that order.
        m.weapon = new[] { "Sword", "Axe", "Spear" }.Select(n => new GameManager.Weapon { iam = Prefab(n) }).ToList();
        // Boss, Bot, Player: life then attack, each a base and a growth per level
        float[] st = { 3, 1, 2, 1, 2, 1, 1, 0.5f, 10, 2, 1, 0.5f };
        // The loop takes values in pairs and appends six stats. Boss life is 3 plus 1 per level
        // and Boss attack is 2 plus 1. Bot life is 2 plus 1 and Bot attack is 1 plus 0.5. Player
        // life is 10 plus 2 and Player attack is 1 plus 0.5.
        for (int i = 0; i < st.Length; i += 2) m.stat.Add(new Use.Stat { basic = st[i], by_level = st[i + 1] });
        m.atk = 20;
        m.def = 10;
        m.item_stuff = new List<int> { 0, 1 };
    });

    /// <summary>The round's controller with its end screen: a canvas with Ending, its menu and the five stars.</summary>
    static easy Easy() => Add<easy>(Obj("easy"), e =>
    {
        // The end screen is a prefab, so it sits outside the scene; easy gets it through e.ending.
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
        // Five inactive children, star1 to star5, under GStar.
        for (int i = 1; i < 6; i++) Obj("star" + i, default, en.GStar.transform).SetActive(false);
        // Retry calls Ending.Retry and Home calls Ending.change_scene. Both buttons sit under
        // menu.
        Add<Button>(Obj("Retry", default, en.menu.transform)).onClick.AddListener(en.Retry);
        Add<Button>(Obj("Home", default, en.menu.transform)).onClick.AddListener(en.change_scene);
        e.ending = end;
        // Two empty teams.
        e.team = new List<easy.Team> { new easy.Team(), new easy.Team() };
    });

    /// <summary>The sounds, by Sonnore and sonone.</summary>
    static Sonman Sounds() => Add<Sonman>(Obj("Sonman"), s =>
    {
        s.son_best = Sound("son_best", s.transform);
        s.son_bonus = Sound("son_bonus", s.transform);
        s.son_push_bonus = Sound("son_push_bonus", s.transform);
        s.son_take_bonus = Sound("son_take_bonus", s.transform);
        // One AudioSource per enum name, in the order Enum.GetNames returns them, which is
        // ascending value. Each list index therefore follows the enum's value order.
        s.sonnore = Enum.GetNames(typeof(Sonnore)).Select(n => Sound("son_" + n, s.transform)).ToList();
        s.one = Enum.GetNames(typeof(sonone)).Select(n => Sound("one_" + n, s.transform)).ToList();
    });

    // ---------- fasthit: the colour and size puzzle ----------

    static void FastHit()
    {
        Manager();
        Easy();
        Sounds();
        MainCamera(new Vector3(0, 5, -10));
        Material[] mat = Materials("red", "green", "blue");
        // Four pieces, C1 to C4, at x = i*3 - 7.5, which gives -4.5, -1.5, 1.5 and 4.5, centred on
        // 0.
        for (int i = 1; i <= 4; i++)
        {
            GameObject c = Obj("C" + i, new Vector3(i * 3 - 7.5f, 0, 0));
            Add<SkinnedMeshRenderer>(c);
            Add<Animator>(c);
            Add<NavMeshAgent>(c);
            Add<Basic_anim>(c);
            // All four pieces share the same three-material array.
            Add<fast_hit>(c, f => f.mat = mat);
        }
    }

    // ---------- worker: the worker and the order interface ----------

    static void Worker()
    {
        Manager();
        Easy();
        MainCamera(new Vector3(0, 20, -20));
        // A 100 by 100 box centred at y -0.5 with height 1, so its top lies at y 0.
        Add<BoxCollider>(Obj("Ground", new Vector3(0, -0.5f, 0)), b => b.size = new Vector3(100, 1, 100));
        GameObject Place(string name, float x, float z)
        {
            GameObject g = Obj(name, new Vector3(x, 1, z));
            // Each place is a 2-unit trigger cube at height 1, so it detects contact rather than
            // blocking movement.
            Add<BoxCollider>(g, b => { b.size = new Vector3(2, 2, 2); b.isTrigger = true; });
            return g;
        }
        GameObject town = Place("Town", 0, 0), gold = Place("Gold", 15, 0), wood = Place("Wood", -15, 0);
        GameObject w = Obj("Worker", new Vector3(0, 1, -10));
        // Animator layer 0 gets full weight; layers 1 and 2 get zero.
        Add<Animator>(w, a => { for (int i = 0; i < 3; i++) a.SetLayerWeight(i, i == 0 ? 1 : 0); });
        Add<CharacterController>(w);
        Add<cible>(w);
        Add<info>(w, i => { i.bot = true; i.team = 0; });
        Add<deplace>(w, d => { d.automatique = true; d.speed_rotation = 10; });
        // The worker's paysan is given the three places built just above.
        Add<paysan>(w, p => { p.town = town; p.gold = gold; p.wood = wood; });
        // Two order options, go_gold then go_wood, each with a blank sprite.
        Add<work>(w, k => k.op = new List<work.Option>
        {
            new work.Option { img = new Sprite(), invo = work.Do.go_gold },
            new work.Option { img = new Sprite(), invo = work.Do.go_wood },
        });
        GameObject ui = Obj("interfac");
        Add<Canvas>(ui);
        // Two Option buttons, the same count as the worker's options. Each carries its Button,
        // Image and a txt_money label.
        Add<interfac>(ui, f => f.op = Enumerable.Range(0, 2).Select(i =>
        {
            GameObject b = Obj("Option" + i, default, ui.transform);
            return new interfac.Option { bb = Add<Button>(b), img = Add<Image>(b), txt_money = Label("txt_money", b.transform) };
        }).ToList());
    }

    // ---------- dungeon: the dungeon level ----------

    static void Dungeon()
    {
        Manager();
        // The car prefab carries an info component and becomes easy's car_prefab.
        GameObject car = Prefab("car");
        Add<info>(car);
        Easy().car_prefab = car;
        GameObject d = Obj("Dungeon", new Vector3(100, 0, 0));
        GameObject builder = Obj("Builder", default, d.transform);
        Add<DungeonArchitect.DungeonConfig>(builder);
        // The camera is made at the origin and then parented to Dungeon at local (0, 10, -20).
        // Since Dungeon sits at x 100, its world position is (100, 10, -20).
        Camera cam = MainCamera(default);
        cam.transform.SetParent(d.transform, false);
        cam.transform.localPosition = new Vector3(0, 10, -20);
        Add<Cam_follow>(cam.gameObject);
        // The Dungeon component goes on Builder, the same object that holds DungeonConfig. parent
        // is also Builder's transform.
        Add<MyDungean>(d, m => { m.dungeon = Add<DungeonArchitect.Dungeon>(builder); m.parent = builder.transform; });
    }

    // ---------- Menu: the menu ----------

    static bouton Bouton(string name, bouton.Do doo, bouton.Make by = bouton.Make.stringg) =>
        Add<bouton>(Obj(name), b => { b.doo = doo; b.by = by; });

    static void MenuScene()
    {
        Manager();
        Sounds();
        MainCamera(new Vector3(0, 0, -10));
        Add<Menu>(Obj("Menu"));
        // One bouton per action, each named by its enum name.
        foreach (bouton.Do d in new[] { bouton.Do.Golevel, bouton.Do.Gauche, bouton.Do.Droite, bouton.Do.Facebook,
            bouton.Do.Tweeter, bouton.Do.ThisGame, bouton.Do.Pooandplay })
            Bouton(d.ToString(), d);
        // A bouton named "2" with the GolevelNumber action, made by intt.
        Bouton("2", bouton.Do.GolevelNumber, bouton.Make.intt);
        // The Buy button costs 50 in the money currency, with type 2.
        bouton buy = Bouton("Buy", bouton.Do.Buy);
        buy.cost = 50;
        buy.Money_type = Menu.Money_type.money;
        buy.type = 2;
        Bouton("Boost", bouton.Do.Boost, bouton.Make.boost).Boost_type = Menu.Boost_type.speed;
        Bouton("BuyInapp", bouton.Do.BuyInapp).cost = 100;
        GameObject bonus = Obj("Bonus");
        Add<Image>(bonus);
        Add<Button>(bonus);
        Add<btevent>(bonus, b => b.son = Sonnore.bonus);
        Add<ShareSocial>(Obj("ShareSocial"), s => s.basetext = "Play with me");
        // Three materials: white, red, blue.
        Add<ChangeLook>(Obj("ChangeLook"), c => c.mat = Materials("white", "red", "blue").ToList());
        GameObject root = Obj("Root");
        Add<SkinnedMeshRenderer>(root);
        // The child named mask is the one ChangeLook.destroy_mask looks up under its Root.
        Add<MeshRenderer>(Obj("mask", default, root.transform));
        Add<fast_button>(Obj("Shop"), f =>
        {
            // The two buttons and the slider are children of Shop; root is the Root object built
            // above.
            f.buymask = Add<Button>(Obj("buymask", default, f.transform));
            f.buycolor = Add<Button>(Obj("buycolor", default, f.transform));
            f.slid = Add<Slider>(Obj("slider", default, f.transform));
            f.root = root;
        });
        Add<Sactive>(Obj("Sactive"), s => s.atstart = Sactive.Do.pow);
        Add<Reactive>(Obj("Reactive"));
    }

    // ---------- moba: the two-team battle ----------

    /// <summary>A unit prefab: an agent with its body and animator.</summary>
    static GameObject Unit(string name)
    {
        GameObject u = Prefab(name);
        Add<NavMeshAgent>(u);
        // Unit prefabs have gravity turned off on their Rigidbody.
        Add<Rigidbody>(u, r => r.useGravity = false);
        Add<Animator>(u);
        Add<Mobu>(u);
        return u;
    }

    static void Moba()
    {
        Manager();
        easy e = Easy();
        // hit_pos sits at (0, 0, -1), the same spot as PLAYER.
        e.hit_pos = Obj("hit_pos", new Vector3(0, 0, -1)).transform;
        e.Particule_One = new List<GameObject> { Obj("hit_fx"), Obj("shot_fx") };
        foreach (GameObject p in e.Particule_One) Add<ParticleSystem>(p);
        Sounds();
        // move_cam on the main camera gets maxx from -20 to 20.
        Add<move_cam>(MainCamera(new Vector3(0, 20, -25)).gameObject, c => c.maxx = new Vector2(-20, 20));
        Obj("PLAYER", new Vector3(0, 0, -1));
        Obj("FLAG BOSS", new Vector3(0, 0, 1));
        // i takes the values -1 and 1, giving spawns at x -5 and 5. Those at z -8 are tagged
        // Respawn and those at z 8 are tagged Finish. All four share the name spawn, so only the
        // tag tells them apart.
        for (int i = -1; i <= 1; i += 2)
        {
            Obj("spawn", new Vector3(i * 5, 0, -8), null, "Respawn");
            Obj("spawn", new Vector3(i * 5, 0, 8), null, "Finish");
        }
        Transform ui = Add<Canvas>(Obj("Canvas")).transform;
        // Def and Boost buttons on the canvas, each with the boost sound.
        foreach (var (name, doo) in new[] { ("Def", doEvent.dodef), ("Boost", doEvent.doboost) })
        {
            GameObject b = Obj(name, default, ui);
            Add<Image>(b);
            Add<Button>(b);
            Add<btevent>(b, t => { t.doo = doo; t.son = Sonnore.boost; });
        }
        GameObject grenade = Prefab("grenade");
        Add<ggrenade>(grenade);
        Add<moba>(Obj("moba"), m =>
        {
            m.Count_Unit = 5;
            m.team = new List<moba.Team>();
            // Blue is added first, so team[0] is blue and team[1] is red. Each team gets a score
            // label reading "0" and one unit prefab named after its side.
            foreach (string side in new[] { "blue", "red" })
                m.team.Add(new moba.Team
                {
                    txt_score = Label("score_" + side, ui, "0"),
                    all = new List<GameObject>(),
                    unit = new List<GameObject> { Unit(side) },
                    basic = new List<Basic_anim>(),
                });
            // obj holds the boss prefab, then the titan prefab.
            m.obj = new List<GameObject> { Unit("boss"), Unit("titan") };
            m.change = new ChangeLook[2];
            // Two Boss images, each with its own ChangeLook, fill change[0] and change[1].
            for (int i = 0; i < 2; i++)
            {
                GameObject b = Obj("Boss" + i, default, ui);
                Add<Image>(b);
                m.change[i] = Add<ChangeLook>(b);
            }
            // Two empty (null) slots.
            m.boss_life = new GameObject[2];
            m.grenadier = grenade;
        });
    }

    // ---------- fighter: the arena ----------

    static void Fighter()
    {
        Manager();
        easy e = Easy();
        e.inpot.Add(new easy.Inpot());
        Sounds();
        Add<BoxCollider>(Obj("Ground", new Vector3(0, -0.5f, 0)), b => b.size = new Vector3(60, 1, 60));
        GameObject hat = Prefab("Cap");
        Add<MeshRenderer>(hat);
        GameObject txt = Prefab("txt_dmg");
        Add<TextMesh>(txt);
        Add<txtdmg>(txt);
        // The damage-text prefab is registered under txt_dmg, so a lookup by that name finds it.
        Resources.Add("txt_dmg", txt);

        // Every fighter has a RightHand child at (0.5, 1, 0) and a hat holder whose random list
        // holds the Cap prefab. max_speed is (0, speed, speed).
        info Unit(string name, Vector3 at, int team, float speed)
        {
            GameObject g = Obj(name, at);
            Obj("RightHand", new Vector3(0.5f, 1, 0), g.transform);
            Add<instance_Random>(Obj(name + "Hat", new Vector3(0, 1.2f, 0), g.transform), r => r.list.Add(hat));
            Add<CharacterController>(g);
            Add<Animator>(g);
            Add<deplace>(g, d => { d.speed_rotation = 5; d.max_speed = new Vector3(0, speed, speed); });
            // Team 0 is the player and any other team is a bot.
            return Add<info>(g, f => { f.team = team; f.bot = team != 0; f.dosetup = f.create_weapon = f.see_txt = true; });
        }

        // The player starts at z -20 with speed 10 on team 0, and its death ends the round.
        info p = Unit("Player", new Vector3(0, 1, -20), 0, 10);
        p.fast = Add<zmeca>(p.gameObject);
        p.end_on_dead = true;
        Add<mijump>(p.gameObject, j => { j.bt_easy = true; j.durer = 0.6f; j.hauteur = 2; j.speed = 0.5f; j.eas = DG.Tweening.Ease.Linear; });
        // easy sees the player through both iam and player.
        e.iam = e.player = p.gameObject;
        e.scriptplayer = p;
        // Two bots and a boss, all on team 1 with speed 5.
        foreach (var (n, x, z) in new[] { ("Bot1", -4f, 6f), ("Bot2", 4f, 6f), ("Boss", 0f, 14f) })
        {
            info b = Unit(n, new Vector3(x, 1, z), 1, 5);
            // The chained assignment sets both boss and end_on_dead, and only for Boss.
            b.boss = b.end_on_dead = n == "Boss";
            Add<cible>(b.gameObject);
            Add<MecaBot>(b.gameObject);
            Add<MecaMagnitude>(b.gameObject);
            Add<mecaenable>(b.gameObject);
            // A zbase behaviour goes on the atk state of each bot's animator.
            b.GetComponent<Animator>().behaviours["atk"] = new List<StateMachineBehaviour> { new zbase() };
        }

        // Spawn's fast_move gets the player as ooo.
        Add<fast_move>(Obj("Spawn", new Vector3(0, 1, -6)), f => f.ooo = p.gameObject);
        Add<fixrotation>(Obj("Crate", new Vector3(-8, 0.5f, -6)));
        GameObject dummy = Obj("Dummy", new Vector3(3, 1, -6));
        // The dummy's body is kinematic and carries a trigger sphere of radius 1.5, a plain box
        // and hit.
        Add<Rigidbody>(dummy, r => r.isKinematic = true);
        Add<SphereCollider>(dummy, c => { c.isTrigger = true; c.radius = 1.5f; });
        Add<BoxCollider>(dummy);
        Add<hit>(dummy);
        for (int i = 0; i < 2; i++)
        {
            // Two parts at local z -1 and 1. Each is a kinematic, gravity-free 0.4-unit box.
            GameObject part = Obj("Part" + i, new Vector3(0, 1, i * 2 - 1), dummy.transform);
            Add<Rigidbody>(part, r => { r.isKinematic = true; r.useGravity = false; });
            Add<BoxCollider>(part, c => c.size = Vector3.one * 0.4f);
        }

        // Both doors are tagged Finish.
        Obj("Door1", new Vector3(-10, 0, 20), null, "Finish");
        Obj("Door2", new Vector3(12, 0, -20), null, "Finish");
        // The arrow is built with a RectTransform directly, not through Obj, so it keeps the
        // default tag and has no parent.
        GameObject arrow = new GameObject("Arrow", typeof(RectTransform));
        Add<Image>(arrow);
        Add<flechelook>(arrow, f => f.look_all = true);
        Add<fastlook>(Obj("Compass"), f => f.Speed = 5);
        MyFuckingCam cam = Add<MyFuckingCam>(MainCamera(new Vector3(0, 5, -16)).gameObject);
        // heightDamping is a non-public instance field, so it is set to 2 through reflection. If
        // GetField finds no such field it returns null, and SetValue then throws.
        typeof(MyFuckingCam).GetField("heightDamping", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(cam, 2f);
    }

    // ---------- car: the car run over the endless world ----------

    static void Car()
    {
        Manager();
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
        // The ramp spans x 40 to 50, with its top at y 0.9, under the wheels' radius of 1.
        Box("Ramp", new Vector3(45, 0.45f, 0), new Vector3(10, 0.9f, 8));
        // A wall 4 high spanning x -6.5 to -5.5, behind the car's start at x 0.
        Box("Wall", new Vector3(-6, 2, 0), new Vector3(1, 4, 20));
        // A trigger across the track at x 150.
        Box("Finish", new Vector3(150, 2, 0), new Vector3(2, 4, 20)).GetComponent<BoxCollider>().isTrigger = true;
        Obj("FIX");

        // The car is rotated 90 degrees about y, so its length, along local z, points along world
        // +x, the track's long axis.
        GameObject car = Box("Car", new Vector3(0, 1.5f, 0), new Vector3(1.6f, 0.6f, 3));
        car.transform.rotation = Quaternion.Euler(0, 90, 0);
        Add<Rigidbody>(car, r => r.mass = 1000);
        // Four wheels at the corners, ±0.8 sideways and ±1.2 along the length, each 0.5 below the
        // body's centre.
        foreach (Vector3 w in new[] { new Vector3(-0.8f, -0.5f, 1.2f), new Vector3(0.8f, -0.5f, 1.2f), new Vector3(-0.8f, -0.5f, -1.2f), new Vector3(0.8f, -0.5f, -1.2f) })
            Add<WheelCollider>(Obj("Wheel", w, car.transform), c => c.radius = 1);
        GameObject vroum = Prefab("vroum");
        Add<FlipCar>(car, f =>
        {
            f.drive = Add<WheelDrive>(car);
            f.vroum = Add<AudioSource>(vroum);
            // The curve rises from 0 at time 0 to 100 at time 2.
            f.curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(2, 100));
            f.rotation_speed = 4;
            f.vector_rotation = new Vector3(0, 0, -1);
        });
        // easy reaches the car through car, player and iam.
        e.car = e.player = e.iam = car;

        GameObject world = Obj("World");
        var types = new List<Universe.ObjectType>();
        var pool = Add<PoolingSystem>(Obj("Pool"));
        // Tree has chance 0.5 and Rock 0.3. Each prefab goes into both the pool and the type list,
        // in the same order.
        foreach (var (name, chance) in new[] { ("Tree", 0.5f), ("Rock", 0.3f) })
        {
            GameObject p = Prefab(name);
            pool.prefabs.Add(p);
            types.Add(new Universe.ObjectType { name = name, transform = p.transform, chance = chance });
        }
        // Universe is a child of the car, so it moves with the car.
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
        // Needle is tagged Fast and sits under the HUD.
        new GameObject("Needle", typeof(RectTransform)) { tag = "Fast" }.transform.SetParent(hud, false);
        // The timer starts at 30 and writes to the Time label on the HUD.
        Add<CountdownTimer>(Obj("Timer", default, hud), t => { t.start_time = 30; t.txt = Label("Time", hud); });

        Camera map = Add<Camera>(Obj("MapCam", new Vector3(0, 30, 0)));
        // The map camera renders into a 128 by 128 texture with a 16-bit depth buffer.
        Add<UpdateFake_RenderTexture>(map.gameObject, u => { u.cam = map; u.tex = new RenderTexture(128, 128, 16); });
        // The map camera follows the car from 30 units above.
        follow f = Add<follow>(map.gameObject, m => { m.target = car.transform; m.offset = new Vector3(0, 30, 0); });
        // Pace acts on the map camera's follow, with grow on and a value of (4, 0, 0).
        Add<fastvelocity>(Obj("Pace"), v => { v.grow = true; v.mono = f; v.value_transform = new Vector3(4, 0, 0); });
        Add<ondistance>(Obj("Lionne", new Vector3(0, 0, 5)));
        GameObject glow = Obj("Glow", new Vector3(5, 1, -5));
        Add<MeshRenderer>(glow, r => r.sharedMaterial = new Material("glow"));
        Add<materialemision>(glow);
    }
    // ---------- evo: dinosaur eggs, merges, income, shop and boss ----------

    static GameObject Piece(string name, string tag = "Player")
    {
        // Pieces are prefabs tagged Player unless another tag is given, each with a blank sprite.
        GameObject g = Prefab(name);
        g.tag = tag;
        Add<SpriteRenderer>(g, r => r.sprite = new Sprite());
        return g;
    }

    /// <summary>
    /// Seven equal values, one per dino kind.
    /// </summary>
    static List<int> Seven(int v) => Enumerable.Repeat(v, 7).ToList();

    static void Evo()
    {
        Manager();
        Easy();
        MainCamera(new Vector3(-10, 0, -7));
        GameObject ui = Obj("Canvas_info");
        Add<Canvas>(ui);
        GameObject cu = Prefab("Canvas_unit");
        Add<Slider>(Obj("slider", default, cu.transform));
        GroupUi life = Add<GroupUi>(Obj("life", default, cu.transform));
        // Three hearts under the life group.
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
            // Three zones at x -10, 0 and 10, each an 8 by 6 by 2 box; block_pos holds their
            // colliders.
            e.block_pos = new[] { -10, 0, 10 }.Select(x => Add<BoxCollider>(Obj("zone" + x, new Vector3(x, 0, 0)), b => b.size = new Vector3(8, 6, 2))).ToArray();
            GameObject egg = Piece("egg");
            Add<Animation>(egg);
            Add<oeuf>(egg, o => o.fix_scale = Vector3.one);
            e.oeuf = new List<GameObject> { egg };
            // Seven kinds (k from 0 to 6), each with four levels (l from 1 to 4), make 28 prefabs.
            // For example, dino[2].unit[0] is dino2_1, with iam 2 and lvl 1.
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
            // Two boss prefabs, boss0 and boss1, tagged Untagged rather than Player.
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
            // Buy entries for egg, dino and food, with iam 0, 2 and 3; only iam 0 is an egg. Each
            // button runs t.buy and then e.buy, in the order the listeners were added. The
            // deconstructed iam is a fresh variable each pass, so every lambda keeps its own
            // value.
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
            // Seven dino spots at x 7 to 13, all at y -2.5.
            e.dino_pos = Enumerable.Range(0, 7).Select(k => Obj("dino_pos" + k, new Vector3(7 + k, -2.5f, 0))).ToList();
            // boss_spot is found only by its Finish tag; evo keeps no reference to it.
            Obj("boss_spot", new Vector3(12, 1.5f, 0), null, "Finish");
            // fire_by_lvl runs 1, 2, …, 7.
            e.fire_by_lvl = Enumerable.Range(1, 7).Select(k => (float)k).ToList();
            e.cost_buy = Seven(0);
            e.cost_lvl = Seven(0);
            e.bigdef = Seven(0);
            // Seven lists with one entry per kind. Costs and defence are 0, and life is 20.
            e.biglife = Seven(20);
            // Seven null slots.
            e.bigone = new List<GameObject>(new GameObject[7]);
            e.lvl = new List<int>();
            e.igot_dino = new List<int>();
            e.igot_lvl = new List<int>();
        });
    }

    // ---------- football: the match and its end screen ----------

    static void Football()
    {
        Manager();
        Easy();
        MainCamera(new Vector3(0, 20, -25));
        Add<FootBall_Team>(Obj("FootBall_Team"));
        Add<sport>(Obj("sport"));
        Transform hud = Add<Canvas>(Obj("HUD")).transform;
        // Each zone is a trigger box 3 high centred at y 1, tagged as given, so it starts from the
        // ground.
        Collider Zone(string name, string tag, float x, float z, float w, float d) =>
            Add<BoxCollider>(Obj(name, new Vector3(x, 1, z), null, tag), c => { c.size = new Vector3(w, 3, d); c.isTrigger = true; });
        GameObject ball = Obj("Ball", new Vector3(0, 0.5f, 0));
        // The ball's Rigidbody is kinematic.
        Add<Rigidbody>(ball, r => r.isKinematic = true);
        Add<SphereCollider>(ball);
        Add<Ballon>(ball, b =>
        {
            b.wait_for_start = 1;
            b.speed = 50;
            b.boost = 10;
            b.Max_Collide = 1;
            // The kick curls right: CurveX adds 1.2 to x at each 4-unit step, so the longer the shot
            // the wider the curl. Aimed left of the goal, a shot from the spot goes straight in;
            // shot again in flight, the ball turns back toward lookat.
            b.segmentScale = 4;
            b.use_Curve = true;
            b.CurveX = new AnimationCurve(new Keyframe(0, 1.2f));
            b.CurveY = b.CurveZ = new AnimationCurve();
            b.lookat = Obj("lookat", new Vector3(-3, 0.5f, 10)).transform;
            b.sightLine = Add<LineRenderer>(Obj("sightLine"));
            // Goals sit at z -21 and z 21, each 6 wide, tagged Goal1 and Goal2.
            b.b1 = Zone("Goal1", "Goal1", 0, -21, 6, 2);
            b.b2 = Zone("Goal2", "Goal2", 0, 21, 6, 2);
            b.T1 = Label("T1", hud, "0");
            b.T2 = Label("T2", hud, "0");
            b.Image_But = Obj("Image_But", default, hud);
            // The Image_But object starts hidden.
            b.Image_But.SetActive(false);
            b.Son_Hit = Sound("Son_Hit", b.transform);
            b.Son_Shoot = Sound("Son_Shoot", b.transform);
            b.Son_Goal = Sound("Son_Goal", b.transform);
            b.action_shoot = new UnityEngine.Events.UnityEvent();
            b.action_resest = new UnityEngine.Events.UnityEvent();
        });
        // The corner zones lie at z ±23.5, beyond the goals, and the two TOUCHE zones at x ±16,
        // each 50 deep. All four are untagged.
        Zone("Corner1", "Untagged", 0, 23.5f, 30, 2);
        Zone("Corner2", "Untagged", 0, -23.5f, 30, 2);
        Zone("TOUCHE", "Untagged", -16, 0, 2, 50);
        Zone("TOUCHE", "Untagged", 16, 0, 2, 50);
        Vector3[] at = { new Vector3(-4, 1, -6), new Vector3(4, 1, -6), new Vector3(-7, 1, 2), new Vector3(4, 1, 8) };
        for (int i = 0; i < 4; i++)
        {
            // i / 2 puts P1 and P2 on team 0, tagged Player, and P3 and P4 on team 1, tagged
            // GameController. Team 1 is turned 180 degrees to face -z.
            int team = i / 2;
            GameObject p = Obj("P" + (i + 1), at[i], null, team == 0 ? "Player" : "GameController");
            p.transform.rotation = Quaternion.Euler(0, team * 180, 0);
            Add<CharacterController>(p);
            Add<SphereCollider>(p, c => { c.isTrigger = true; c.radius = 1; });
            // Every player's Target is the ball.
            Basic_anim a = Add<Basic_anim>(p, x => { x.team = team; x.Target = ball; });
            Add<Fast_Replace>(p);
            // Only P1 gets the console label: tt is the label's Text and basic is P1's Basic_anim.
            if (i == 0) Add<console>(Label("console", hud).gameObject, c => { c.tt = c.GetComponent<Text>(); c.basic = a; });
        }
    }
}
