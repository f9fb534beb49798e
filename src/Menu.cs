/*
 * Carries out the menu's actions on the shared GameManager.me: spending money or gemme on boosts
 * and weapons, crediting gemme from store purchases, choosing the perso and the level, and opening
 * share or store pages. Every action reads and changes what GameManager.me holds, so that object
 * must already exist, and most of them end by logging the new state through say.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The menu scene's controller: each bouton sends it the method named by its Do.
/// </summary>
public class Menu : MonoBehaviour
{
    public enum Boost_type { speed, nitro }
    public enum Money_type { money, gemme }

    public static Menu me;
    public int boost_price = 100;
    public string baseurl = "https://play.google.com/store/apps/details?id=";

    void Awake()
    {
        me = this;
    }

    public void Boost(Boost_type b)
    {
        // Nothing changes unless the full price is there, so money never goes below zero here.
        if (GameManager.me.money < boost_price)
        {
            return;
        }
        GameManager.me.money -= boost_price;
        GameManager.Perso p = GameManager.me.perso[GameManager.me.inperso];
        if (b == Boost_type.speed)
        {
            p.speed++;
        }
        else
        {
            p.nitro++;
        }
        say();
    }

    /// <summary>
    /// Logs what the menu's buttons change.
    /// </summary>
    void say()
    {
        GameManager g = GameManager.me;
        Debug.Log("perso " + g.inperso + " speed " + g.perso[g.inperso].speed + " nitro " + g.perso[g.inperso].nitro
            + ", money " + g.money + ", gemme " + g.gemme + ", weapon " + g.inweapon);
    }

    public void Golevel()
    {
        // The remainder wraps levels past the end of the table: with three scenes, inlevel 7 loads
        // LevelTable[1]. An empty table makes the remainder divide by zero and throw.
        string level = GameManager.me.LevelTable[GameManager.me.inlevel % GameManager.me.LevelTable.Length];
        Debug.Log("level " + GameManager.me.inlevel + ": " + level);
        SceneManager.LoadScene(level);
    }

    public void GolevelNumber(int n)
    {
        GameManager.me.inlevel = n;
        Golevel();
    }

    /// <summary>
    /// Must be started as a coroutine: inlevel is set on the first step, and the scene loads one
    /// frame later.
    /// </summary>
    public IEnumerator GoToThisLevel(int n)
    {
        GameManager.me.inlevel = n;
        yield return null;
        Golevel();
    }

    public void Gauche()
    {
        // Adding Count - 1 instead of subtracting 1 keeps the sum non-negative: with 4 persos, 0
        // becomes 3, and Droite takes 3 back to 0.
        GameManager.me.inperso = (GameManager.me.inperso + GameManager.me.perso.Count - 1) % GameManager.me.perso.Count;
        say();
    }

    public void Droite()
    {
        GameManager.me.inperso = (GameManager.me.inperso + 1) % GameManager.me.perso.Count;
        say();
    }

    /// <summary>
    /// The pressed bouton pays its cost in its money type; its type becomes the fighters' weapon.
    /// </summary>
    public void Buy(string name)
    {
        // The bouton is found by its GameObject name, and with duplicate names the first match
        // Find returns is used. Its cost is taken in its Money_type, and nothing happens when that
        // balance is short.
        bouton b = GameObject.Find(name).GetComponent<bouton>();
        if (b.Money_type == Money_type.money)
        {
            if (GameManager.me.money < b.cost)
            {
                return;
            }
            GameManager.me.money -= b.cost;
        }
        else
        {
            if (GameManager.me.gemme < b.cost)
            {
                return;
            }
            GameManager.me.gemme -= b.cost;
        }
        GameManager.me.inweapon = b.type;
        say();
    }

    public void Buy_all(string name)
    {
        BuyInapp(name);
    }

    public void BuyInapp(string name)
    {
        bouton b = GameObject.Find(name).GetComponent<bouton>();
        // Here the bouton's cost is the number of gemme granted when Store.Purchase reports
        // success.
        if (Store.Purchase(name))
        {
            GameManager.me.gemme += b.cost;
        }
        say();
    }

    public void Pooandplay()
    {
        Addme.me.Show_Add();
        Golevel();
    }

    public void Facebook()
    {
        // FindObjectOfType gives null when no ShareSocial is active, and the call then throws.
        FindObjectOfType<ShareSocial>().ShareFB();
    }

    public void Tweeter()
    {
        FindObjectOfType<ShareSocial>().TwitterShare();
    }

    public void ThisGame()
    {
        Application.OpenURL(baseurl + GameManager.me.IDGame);
    }
}
