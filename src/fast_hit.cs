/*
 * Randomises a character's material, size, movement animation and navigation speed, then scores
 * how closely all such characters in the scene match one another. Start makes each pick once and
 * sets ready only after 1.5 seconds, so those first picks play no sound and skip scoring. After
 * that, hitme re-rolls the material or the scale. Each re-roll calls check_all, which compares the
 * stored rolls with every other instance and adds to the shared score on easy.me. When all
 * instances share both material and scale, the score doubles and the round ends as won.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class fast_hit : MonoBehaviour
{
    public Material[] mat;
    public Basic_anim bb;
    public SkinnedMeshRenderer skin;
    public Animator meca;
    public NavMeshAgent nav;

    /// <summary>
    /// These hold the last rolls: a is the material index, b the animation variant, c the speed
    /// roll and z the scale roll. check_all compares them between instances.
    /// </summary>
    public int a, b, c, z;
    public bool ready;
    public IEnumerator Start()
    {
        skin = gameObject.GetComponentInChildren<SkinnedMeshRenderer>();
        bb = gameObject.GetComponent<Basic_anim>();
        meca = gameObject.GetComponentInChildren<Animator>();
        nav = gameObject.GetComponentInChildren<NavMeshAgent>();
        change_mat();
        rand_scale();
        rand_move();
        rand_speed();
        // Until ready is set, the re-roll methods play no sound and check_all returns at once.
        yield return new WaitForSeconds(1.5f);
        ready = true;

    }

    // Update is called once per frame
    void Update()
    {
    }
    public void change_mat()
    {
        // The int overload excludes the maximum, so any index of mat can come out, including the
        // current one.
        int nbr = Random.Range(0, mat.Length);

        skin.material = mat[nbr];
        a = nbr;
        if (ready)
        {
            Sonman.me.son_best.Play();
        }

        check_all();
    }
    public void rand_scale()
    {

        int nbr = Random.Range(1, 5);
        z = nbr;
        // Rolls 1 to 4 give scales 1.5, 2, 2.5 and 3; for example, a roll of 3 gives 3 × 0.5 + 1 =
        // 2.5.
        float s = nbr * 0.5f + 1;
        transform.localScale = new Vector3(s, s, s);
        if (ready)
        {
            Sonman.me.son_bonus.Play();
        }


        check_all();
    }
    public void rand_move()
    {

        // The int range excludes its maximum, so only 1 or 2 come out, and the Animator plays
        // state up.1 or up.2.
        int nbr = Random.Range(1, 3);

        switch (nbr)
        {
            case 1: break;
            case 2: break;
            case 3: break;
        }
        meca.Play("up." + nbr);
        if (ready)
        {
            Sonman.me.son_push_bonus.Play();
        }

        b = nbr;
        check_all();
    }

    public void rand_speed()
    {

        if (ready)
        {
            Sonman.me.son_take_bonus.Play();
        }
        int nbr = Random.Range(1, 5);
        c = nbr;
        #region speed
        // Rolls 1 to 4 are possible. Roll 1 gives speed 3, rolls 2 and 3 give 9, and roll 4 leaves
        // nav.speed as it was while c still records 4.
        switch (nbr)
        {
            case 1: nav.speed = 3; break;
            case 2: nav.speed = 9; break;
            case 3: nav.speed = 9; break;
        }
        #endregion

        check_all();
    }

    public void check_all()
    {
        if (!ready) return;
        // This array holds every instance, this one included, so a full match means the match
        // count + 1 equals all.Length.
        fast_hit[] all = FindObjectsOfType<fast_hit>();
        int same_mat = 0;
        int same_move = 0;
        int same_speed = 0;
        int same_scale = 0;

        for (int i = 0; i < all.Length; i++)
        {
            if (all[i] != this)
            {

                if (a == all[i].a) { same_mat++; }
                if (b == all[i].b) { same_move++; }
                if (c == all[i].c) { same_speed++; }
                if (z == all[i].z) { same_scale++; }
            }
        }
        // Each call adds 10 for every other instance sharing the scale and 10 for every one
        // sharing the material; with three fully matching instances that is 2×10 + 2×10 = 40.
        easy.me.score += same_scale * 10;
        easy.me.score += same_mat * 10;

        int wins = 0;
        // A miss resets wins to 0, so wins reaches 2 only when both material and scale match every
        // other instance.
        if (same_mat + 1 == all.Length) { wins += 1; } else { wins = 0; }
        if (same_scale + 1 == all.Length) { wins += 1; } else { wins = 0; }

        print(same_scale + "zz " + all.Length);
        if (wins == 2)
        {
            easy.me.score *= 2;
            easy.me.youwin = true;
            easy.me.finish("Fast Hit");
        }
    }

    public void hitme(int iam)
    {

        print("hitby" + iam);
        // Only 2 re-rolls the material and only 4 re-rolls the scale; any other value is just
        // printed.
        switch (iam)
        {
            case 1: break;
            case 2: change_mat();
                break;
            case 3: break;
            case 4: rand_scale();
                break;
        }
    }
}
