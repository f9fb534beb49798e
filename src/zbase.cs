using UnityEngine;


/// <summary>
/// On entering a state, it sets the hit flag to this state's value and plays its sound at the
/// animator.
/// </summary>
public class zbase : StateMachineBehaviour
{

    public bool hit;
    public Sonnore son = Sonnore.atk;
    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SetBool("hit", hit);
        Sonman.me.play_sound(son, animator.transform.position);
    }


}
