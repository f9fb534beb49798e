using System.Linq;
using UnityEngine;

/// <summary>
/// What a fighter goes for. With no target, or a dead one, it takes the nearest unit of another
/// team, rechecked twice a second.
/// </summary>
public class cible : MonoBehaviour
{
    public GameObject Target;

    void Start()
    {
        InvokeRepeating("check", 0, 0.5f);
    }

    public void check()
    {
        if (Target != null && (Target.GetComponent<info>() == null || !Target.GetComponent<info>().dead))
        {
            return;
        }
        int myteam = GetComponent<info>().team;
        Target = easy.me.proche(easy.me.team.Where((t, i) => i != myteam).SelectMany(t => t.unit).ToList(), transform.position);
    }
}
