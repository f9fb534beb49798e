// Stand-in for Dungeon Architect (DungeonArchitect.Dungeon, DungeonConfig): a plain stand-in that
// lays a few rooms under the dungeon's object from the seed, one of them tagged Respawn.
using UnityEngine;

namespace DungeonArchitect
{
    public class DungeonConfig : MonoBehaviour
    {
        public uint Seed;
    }

    public class Dungeon : MonoBehaviour
    {
        public DungeonConfig Config => GetComponent<DungeonConfig>();

        public void Build()
        {
            foreach (Transform old in transform) Destroy(old.gameObject);
            var rng = new System.Random((int)Config.Seed);
            int rooms = 3 + rng.Next(4);
            Vector3 at = transform.position;
            for (int i = 0; i < rooms; i++)
            {
                var room = new GameObject("Room" + i);
                room.transform.SetParent(transform);
                room.transform.position = at;
                room.AddComponent<BoxCollider>().size = new Vector3(40, 1, 40);
                if (i == 0) room.tag = "Respawn";
                at += new Vector3(-rng.Next(60, 160), 0, rng.Next(-50, 51));
            }
        }
    }
}
