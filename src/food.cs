/*
 * Food item with a random sprite that drifts back to food_pos unless it is being dragged. On drop,
 * it raises bigdef for the kind of the nearest big unit, removes itself and asks evo for the next
 * food from stock.
 */
using System.Collections.Generic;
using UnityEngine;

public class food : MonoBehaviour {
	public List<Sprite> spr;
	// Use this for initialization
	void Start () {
		gameObject.GetComponent<SpriteRenderer> ().sprite = spr [Random.Range (0, spr.Count)];

	}
	
	// Update is called once per frame
	void Update () {
		if (evo.me.Select != gameObject) {
			// Moves 6 units per second toward the spawn point.
			transform.position = Vector3.MoveTowards (transform.position, evo.me.food_pos.transform.position, Time.deltaTime * 6);
		}
	}

	public void drop(){
		GameObject find = proche (evo.me.bigone, transform.position);
		Debug.Log ("drop food");
		if (find != null) {
			evo.me.bigdef [find.GetComponent<unit> ().iam] = evo.me.bigdef [find.GetComponent<unit> ().iam] + 1;
			evo.me.son_food.Play ();
			Destroy (gameObject);
			// Destroy only takes effect at frame end, so the reference is cleared first; otherwise
			// create_food would still see food present.
			evo.me.food_obj = null;
			evo.me.create_food ();
		}
	}
	public GameObject proche(List<GameObject> candidates, Vector3 pos){
		GameObject nearest=null;

		// Starting at 1000 ignores candidates farther away and returns null if none qualify. On
		// equal distances the earlier candidate wins.
		float distance = 1000;
		foreach (GameObject b  in candidates)
		{ 
			if (b != null) {
				float curDistance = UnityEngine.Vector3.Distance(b.transform.position, pos);
				if( curDistance < distance ){
					distance = curDistance;
					nearest = b;
				}
			}
		}
		return nearest;
	}
}
