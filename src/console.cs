/*
 * Each frame shows basic's can_move joined with its target's name.
 */
using UnityEngine;
using UnityEngine.UI;

public class console : MonoBehaviour
{
	public Text tt;
	public Basic_anim basic;
	void Update () {

		if(basic!=null){
			tt.text=basic.can_move+basic.Target.name;
		}
	}
}
