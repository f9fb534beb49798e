using UnityEngine;

/// <summary>
/// A football player's part: its team, whether it may move, and what it runs at.
/// </summary>
public class Basic_anim : MonoBehaviour
{
    public int team;
    public bool can_move = true;
    public GameObject Target;
    public CharacterController car;
    public Transform fake_target;

    void Start()
    {
        car = GetComponent<CharacterController>();
    }
}
