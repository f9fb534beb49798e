/*
 * Keeps the player's progress in one GameManager that survives scene loads. The first instance
 * claims the static me and loads saved values from ES2 in Awake; Menu then reads and changes them,
 * and saveProgress writes them back. Level-scaled stats live in stat, one Use.Stat per cc value,
 * and Calcul turns one into a number from either the level played or the selected perso's level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The order matters: each value's position is its index into GameManager.stat.
/// </summary>
public enum cc { Boss_Life, Boss_atk, Bot_life, Bot_atk, Player_life, Player_dmg }

public class Use
{
    /// <summary>
    /// A stat at level 0 and what it gains each level.
    /// </summary>
    [System.Serializable]
    public class Stat
    {
        public float basic;
        public float by_level;
    }
}

/// <summary>
/// Progress kept across scenes and saved with ES2. Only the first one lives; it survives scene loads.
/// </summary>
public class GameManager : MonoBehaviour
{
    [System.Serializable]
    public class Weapon
    {
        public GameObject iam;
    }
    [System.Serializable]
    public class Perso
    {
        public float speed, nitro;
        public int level;
    }

    public static GameManager me;
    public int inlevel, ilvl, money, gemme, wood, fakeloot, inweapon, inperso;
    public List<int> lvl = new List<int>();
    public List<int> lvl_star = new List<int>();
    public string[] LevelTable;
    public bool pub_ready, sendnotification;
    public float pow, atk, def, life;
    public List<int> item_stuff = new List<int>();
    public Texture2D ShareTexture;
    public string IDGame;
    public Font police;
    public List<Weapon> weapon = new List<Weapon>();
    public List<Perso> perso = new List<Perso>();
    // Indexed by cc.
    public List<Use.Stat> stat = new List<Use.Stat>();

    void Awake()
    {
        // A second copy, such as the one in a scene loaded again, destroys itself and returns
        // before it can overwrite me or reload progress.
        if (me != null && me != this)
        {
            Destroy(gameObject);
            return;
        }
        me = this;
        DontDestroyOnLoad(gameObject);
        loadProgress();
    }

    /// <summary>
    /// The player's stats grow with the selected perso's level, the others with the level played.
    /// </summary>
    public float Calcul(cc c)
    {
        // stat needs one entry per cc value, and perso[inperso] must exist for the player's stats.
        // Example: basic 100, by_level 20 and inlevel 3 give 100 + 20 * 3 = 160.
        Use.Stat s = stat[(int)c];
        int level = inlevel;
        if (c == cc.Player_life || c == cc.Player_dmg)
        {
            level = perso[inperso].level;
        }
        return s.basic + s.by_level * level;
    }

    public string txt_int(float f)
    {
        // The cast drops the fraction toward zero: 3.9 gives "3" and -2.7 gives "-2".
        return ((int)f).ToString();
    }

    void loadProgress()
    {
        // Only inlevel is checked, since saveProgress writes all nine keys together. With no save,
        // every field keeps its inspector value, and fields not saved here keep theirs at each
        // launch.
        if (!ES2.Exists("inlevel"))
        {
            return;
        }
        inlevel = ES2.Load<int>("inlevel");
        ilvl = ES2.Load<int>("ilvl");
        money = ES2.Load<int>("money");
        gemme = ES2.Load<int>("gemme");
        wood = ES2.Load<int>("wood");
        fakeloot = ES2.Load<int>("fakeloot");
        inweapon = ES2.Load<int>("inweapon");
        lvl = ES2.LoadList<int>("lvl");
        lvl_star = ES2.LoadList<int>("lvl_star");
    }

    /// <summary>
    /// An iterator: called without StartCoroutine or other iteration, none of these saves run. Once
    /// started, all of them happen in the first step, and the coroutine ends on the next frame.
    /// </summary>
    public IEnumerator saveProgress()
    {
        ES2.Save(inlevel, "inlevel");
        ES2.Save(ilvl, "ilvl");
        ES2.Save(money, "money");
        ES2.Save(gemme, "gemme");
        ES2.Save(wood, "wood");
        ES2.Save(fakeloot, "fakeloot");
        ES2.Save(inweapon, "inweapon");
        ES2.Save(lvl, "lvl");
        ES2.Save(lvl_star, "lvl_star");
        Debug.Log("saveProgress");
        yield return null;
    }
}
