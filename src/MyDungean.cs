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
            // The level number seeds the build, so each level repeats its layout.
            config.Seed = (uint)GameManager.me.inlevel;
            dungeon.Build();

            // Waits one frame before reading the built children.
            yield return 0;

            Debug.Log("Finish Build");
        }

		// Finds the smallest x under parent, including parent itself.
		float dis = 5000;

        foreach (Transform element in parent.gameObject.GetComponentsInChildren<Transform>())
        {
            if (dis > element.position.x)
            {
                dis = element.position.x;
            }
        }

        Debug.Log("x" + dis);

		if (dis < -400)
		{
			transform.position = Vector3.zero;
		}



		Camera.main.transform.SetParent (null);

        easy.me.create_car = Tagg.Respawn;
	}

    void Update () {
		
	} 
}
