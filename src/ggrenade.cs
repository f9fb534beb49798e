using UnityEngine;

/// <summary>
/// Flies to its target, then blows up the units within its radius.
/// </summary>
public class ggrenade : MonoBehaviour
{
    public Vector3 target;
    public float speed = 20;
    public float radius = 5;
    public int dmg = 1;

    void Update()
    {
        transform.position = Vector3.MoveTowards(transform.position, target, Time.deltaTime * speed);
        if (transform.position != target)
        {
            return;
        }
        foreach (Mobu m in FindObjectsOfType<Mobu>())
        {
            if (Vector3.Distance(m.transform.position, target) < radius)
            {
                m.SendMessage("takexplosion", dmg);
            }
        }
        Destroy(gameObject);
    }
}
