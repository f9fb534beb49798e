/*
 * Seeds and builds the dungeon from the level number and waits one frame. It then scans every
 * transform under parent for the smallest x, and below -400 moves this object to the origin.
 * Afterwards it detaches the main camera and sets create_car.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MyDungean : MonoBehaviour {

    public DungeonArchitect.Dungeon dungeon;
    public Transform parent;
    public GameObject replace;

    IEnumerator Start()
    {
        DungeonArchitect.DungeonConfig config = dungeon.Config;
        if (config != null)
        {
            config.Seed = (uint)GameManager.me.inlevel;
            dungeon.Build();

            yield return 0;

            Debug.Log("Finish Build");
        }

		// The bound starts at 5000.
		float min_x = 5000;

        foreach (Transform element in parent.gameObject.GetComponentsInChildren<Transform>())
        {
            if (min_x > element.position.x)
            {
                min_x = element.position.x;
            }
        }

        Debug.Log("x" + min_x);

		if (min_x < -400)
		{
			transform.position = Vector3.zero;
		}



		Camera.main.transform.SetParent (null);

        easy.me.create_car = Tagg.Respawn;
	}

    void Update () {
		
	} 
}
