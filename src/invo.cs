using UnityEngine;

/// <summary>
/// Runs delayed calls; the end screen stops what it has pending.
/// </summary>
public class invo : MonoBehaviour
{
    public static invo me;

    void Awake()
    {
        me = this;
    }

    public void tryquit()
    {
        CancelInvoke();
        StopAllCoroutines();
    }
}
