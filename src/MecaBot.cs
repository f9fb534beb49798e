using UnityEngine;

/// <summary>
/// Sets "atk" while the target is within the aggro zone.
/// </summary>
public class MecaBot : MonoBehaviour
{
    Animator meca;
    cible cib;
    deplace dep;

    void Start()
    {
        meca = GetComponentInChildren<Animator>();
        cib = GetComponent<cible>();
        dep = GetComponent<deplace>();
    }

    void Update()
    {
        meca.SetBool("atk", cib.Target != null && Vector3.Distance(cib.Target.transform.position, transform.position) < dep.zone_aggro);
    }
}
