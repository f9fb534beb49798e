using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The orders a worker offers; interfac puts them on its buttons and invokes them by name.
/// </summary>
public class work : MonoBehaviour
{
    public enum Do { go_gold, go_wood }
    [System.Serializable]
    public class Option
    {
        public Sprite img;
        public Do invo;
    }
    public List<Option> op = new List<Option>();
    public int choice;

    public void setdo(int i)
    {
        choice = i;
    }

    public void go_gold()
    {
        paysan p = GetComponent<paysan>();
        p.cib.Target = p.gold;
    }

    public void go_wood()
    {
        paysan p = GetComponent<paysan>();
        p.cib.Target = p.wood;
    }
}
