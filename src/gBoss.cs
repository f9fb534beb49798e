using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// Sets up a boss whose stats scale with the shared level in evo.me, shows them in a floating UI
/// widget, and raises that level when the boss dies. Start applies the fixed rotation and scale,
/// builds the widget, then derives life, attack and defence. Update copies those values into the
/// widget's texts every frame. Attacking units lower vie and call dead once it reaches zero.
/// </summary>
public class gBoss : MonoBehaviour {

    public Animation anime;
    public string anime_idle, anime_hit, anime_atk;
    public Vector3 fix_rot, fix_scale;


    public int   iam;
    public int   lvl;

    public int   vie;
    public int   def;
    public int   atk;
    public int   spd;
    public int   cost;

    public Text txt_star,txt_life,txt_def;
    public GameObject myui;
    public Slider slide;
    public GroupUi grouplife;
    public Vector3 offset_gui;

    
	// Use this for initialization
	void Start () {
        anime = this.gameObject.GetComponentInChildren<Animation>();
        this.transform.eulerAngles = fix_rot;
        this.transform.localScale = fix_scale;
        create_gui();
        // At level 3 this gives vie 30, atk 3 and def 9.
        vie = evo.me.Global_lvl * 10 ;
        atk = evo.me.Global_lvl;
        def = evo.me.Global_lvl * 3;
    }



    public void create_gui() {
        myui = Instantiate(evo.me.Canvas_unit, this.transform.position, Quaternion.identity);
        myui.transform.SetParent(evo.me.Canvas_info.transform);
        // The widget is mirrored on x; SetParent above keeps its world position.
        myui.transform.localScale = new Vector3(-1, 1, 1);
        myui.GetComponent<WorldPositionUI>().worldObject = gameObject;
        myui.GetComponent<WorldPositionUI>().offset = offset_gui;
        slide = myui.GetComponentInChildren<Slider>();
        grouplife = myui.GetComponentInChildren<GroupUi>();
        myui.SetActive(true);
        txt_star = myui.GetComponent<WorldPositionUI>().txt_star;
        txt_life = myui.GetComponent<WorldPositionUI>().txt_life;
        txt_def = myui.GetComponent<WorldPositionUI>().txt_def;

    }

    public void dead() {

        // Raising the shared level makes the next boss's Start derive stronger stats.
        evo.me.Global_lvl++;

        Debug.Log("boss dead");

        evo.me.StartCoroutine("create_coffre");

        // The widget is a separate object, so it has to be destroyed along with the boss.
        Destroy(myui);

        Destroy(gameObject);



    }


    // Update is called once per frame
    void Update () {
        if (txt_star == null) {
            return;
        }
        txt_star.text = atk.ToString() ;
        txt_life.text = vie.ToString() ;
        txt_def.text = def.ToString() ;

    }
}
