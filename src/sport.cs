using UnityEngine;

/// <summary>
/// The ball game's referee: who holds the ball, goals through the "but" triggers and balls out.
/// </summary>
public class sport : MonoBehaviour
{
    public static sport me;
    public Basic_anim controler;
    public Basic_anim pp;
    public Ballon ball;

    void Awake()
    {
        me = this;
    }

    void Start()
    {
        ball = FindObjectOfType<Ballon>();
    }

    /// <summary>
    /// A goal through b2 counts for side 1, any other for side 2, as Goal2 and Goal1 do.
    /// </summary>
    public void but(string goal)
    {
        if (goal == ball.b2.name)
        {
            ball.scor1++;
        }
        else
        {
            ball.scor2++;
        }
        ball.Reset();
    }

    public void resest()
    {
        ball.restart();
    }
}
