using UnityEngine;

public enum foot { Runne, Touche, Corner, Six, But }

/// <summary>
/// The match's state. Out of Runne the ball waits: it is put back, the players are replaced, and
/// play resumes once the ball is ready again.
/// </summary>
public class FootBall_Team : MonoBehaviour
{
    public static FootBall_Team me;
    public foot ff;
    public GameObject Last_Hit;
    public Ballon ball;

    void Awake()
    {
        me = this;
    }

    void Start()
    {
        ball = FindObjectOfType<Ballon>();
    }

    public void Ball_Collision(Collision Other)
    {
        Last_Hit = Other.transform.root.gameObject;
    }

    public void intouche()
    {
        stop(foot.Touche);
    }

    public void incorner()
    {
        stop(foot.Corner);
    }

    public void SixMetre()
    {
        stop(foot.Six);
    }

    public void but()
    {
        stop(foot.But);
    }

    void stop(foot why)
    {
        ff = why;
        ball.restart();
        ball.rig.isKinematic = true;
        foreach (Fast_Replace r in FindObjectsOfType<Fast_Replace>())
        {
            r.Replace();
        }
        Invoke("reset", ball.wait_for_start);
    }

    public void reset()
    {
        ff = foot.Runne;
    }
}
