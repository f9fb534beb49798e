/*
 * Runs the game as a scene-wide singleton. Start loads saved progress, respawns saved dinosaurs,
 * then adds food, eggs, four starter dinosaurs and a boss. It also schedules repeating timers:
 * income every second and a new egg every five seconds. Buttons switch menus and three camera
 * views, tracked in inpos. EasyTouch handlers drag the touched Player-tagged object inside the
 * current view's zone and send it "drop" on release. On quit, the kind and level of every unit are
 * collected and stored with ES2 alongside the currencies and counters.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using HedgehogTeam.EasyTouch;
using System.Linq;

public class evo : MonoBehaviour
{
	/// <summary>
	/// Set in Awake so that Txtevo, food and other scripts can reach the controller through evo.me
	/// during their own Start and Update.
	/// </summary>
	public static evo me{ get; private set;}
	public GameObject test;
	public List<int> lvl;
	public List<float> fire_by_lvl;
	[System.Serializable]
	public class all{
		public List<GameObject> unit;

	}
	public List<GameObject> oeuf;
	public List<all> dino;
	public List<GameObject> bouf;
	public List<GameObject> boss;
	public GameObject Canvas_info;
	public GameObject Canvas_unit;
	public GameObject Canvas_boss;
	[Header("UI  Global Settings")]
	public List<GameObject> Menu_all;
	public GameObject menu_buy;
	public GameObject menu_craft;
	public GameObject menu_option;
	public Text txt_fire;
	public Text txt_gem;
	[Header("UI  unit Settings")]
	public Image icon;
	public Text  uname;
	public Text txtlvl;
	public Text txtvie;
	public Text txtdef;
	public GameObject UIselect;
	[Header("Money")]
	public float fire;
	public float fire_by_seconde;
	public int gem;
	[Header("prefab_special")]
	public GameObject explo;
	public GameObject magi;
	public GameObject super;
	public GameObject obj_coffre;
	public GameObject txt_dmg;
	public gBoss bigboss;
	/// <summary>
	/// Indexed by shop entry iam. Txtevo prices both lists from these counters, and both are saved.
	/// </summary>
	public List<int> cost_buy;
	public List<int> cost_lvl;
	public bool inmenu;
	public int Global_lvl=1;

	public List<AudioSource> son_base;
	public AudioSource son_buy;
	public AudioSource son_atk;
	public AudioSource son_win;
	public AudioSource son_food;
	public List<Sprite> backround;
	public Image obj_backround;
	/// <summary>
	/// Start creates this many extra eggs, and Txtevo disables the egg button once it reaches 50.
	/// </summary>
	public int count_oeuf;
	public List<GameObject> bigone;
	public List<int> biglife;

	public bool pub_ready;
	public int create_time;
	public int unit_count;
	public GameObject loot_gem;
	public List<GameObject> food;
	public GameObject food_pos;
	public int food_got;
	public GameObject food_obj;

	public RectTransform decor;
	public BoxCollider[] block_pos;
	public int inpos;
	public GameObject Select;
	public GameObject Last_Big_Select;
	public GameObject Menu_atk;
	public int boss_life;

	/// <summary>
	/// Parallel to igot_dino: entry i holds the level of the unit whose kind is igot_dino[i].
	/// </summary>
	public List<int> igot_lvl;
	public List<int> bigdef;
	public List<int> igot_dino;
	public List<GameObject> dino_pos;

	void Awake(){
		me=this;
		Application.targetFrameRate=40;
	}
	// Use this for initialization
	void Start ()
	{	
		
		Invoke ("set_pub_ready", 60);
		InvokeRepeating ("create_oeuf",5,5);
		InvokeRepeating ("checklvl",1,1);
		// Must precede the respawn loop because it fills igot_dino and igot_lvl. With no save, the
		// inspector values are used.
		LoadData ();
		for (int i = 0; i < igot_dino.Count; i++) {
			create_dino (igot_dino [i], igot_lvl [i] , random_in_zone (block_pos [1]));
		}
		create_food ();
		// create_oeuf returns early once 20 eggs exist, so surplus calls here add nothing.
		for (int i = 0; i < count_oeuf; i++) {
			create_oeuf ();
		}
		create_oeuf ();
		create_oeuf ();
		create_oeuf ();
		create_oeuf ();
		create_oeuf ();
		biberon ();
		// These four kind-5, level-1 dinosaurs are added on every start, on top of any restored
		// ones.
		create_dino (5, 1, block_pos [1].transform.position);
		create_dino (5, 1, block_pos [1].transform.position);
		create_dino (5, 1, block_pos [1].transform.position);
		create_dino (5, 1, block_pos [1].transform.position);
		create_boss ();
		InvokeRepeating ("spriterange", 0.1f, 0.1f);
		Debug.Log ("Start FInish");
	}

	public void set_pub_ready(){
		pub_ready = true;
	}
	public void change_backround(){
		// The modulo wraps the level onto the list; with 3 backgrounds, Global_lvl 5 picks index
		// 2.
		obj_backround.sprite = backround [Global_lvl % backround.Count];
	}
	public void OnApplicationQuit(){
		List<GameObject> arrayPlayers = GameObject.FindGameObjectsWithTag ("Player").ToList ();
		// Keeps only Player-tagged objects carrying a unit, so eggs are not saved as dinosaurs.
		arrayPlayers = arrayPlayers.Where(player => player.GetComponent<unit>() != null).ToList();

		igot_lvl = new List<int> ();
		igot_dino = new List<int> ();
		for (int i = 0; i < arrayPlayers.Count; i++) {
			igot_dino.Add (arrayPlayers [i].GetComponent<unit> ().iam);
			igot_lvl.Add (arrayPlayers [i].GetComponent<unit> ().lvl);
		}
		saveProgress ();
	}
	public void spriterange(){
		var sprites = FindObjectsOfType<SpriteRenderer> ().ToList ();
		for (int i = 0; i < sprites.Count; i++) {
		}
	}
	/// <summary>
	/// Runs every second and adds fire_by_lvl[iam] for each unit, plus Global_lvl. Two units
	/// yielding 2 and 3, at Global_lvl 1, add 6 fire per tick.
	/// </summary>
	public void checklvl(){
		var units = FindObjectsOfType<unit> ().ToList ();
		int count = 0;
		float income = 0;
		foreach (unit b in units) {
			if (b != null) {
				count += 1;
				income += fire_by_lvl [b.iam];

			}
		}
		fire = fire + income+Global_lvl;
	}
	public void play_sound(){
		son_base [Random.Range (0, son_base.Count)].Play ();
	}

	// Update is called once per frame
	void Update ()
	{
		txt_gem.text = gem.ToString();
		txt_fire.text = ((int)fire).ToString();
		// inpos 2 is the attack view set by épée. The panel shows only there and only while a unit
		// is selected.
		if (Last_Big_Select!=null&&inpos==2) {
			Menu_atk.SetActive (true);
			int kind = Last_Big_Select.GetComponent<unit> ().iam;
			// The level label shows that kind's purchase counter from cost_buy.
			txtlvl.text=cost_buy[kind].ToString();
			txtdef.text=bigdef [kind].ToString ();
			txtvie.text=Last_Big_Select.GetComponent<unit>().vie.ToString();
			icon.sprite = Last_Big_Select.GetComponent<SpriteRenderer> ().sprite;
		} else 
		{
			Menu_atk.SetActive (false);

		}
	}
	public Vector3 random_in_zone(BoxCollider bc){
		float xx =Random.Range (bc.bounds.min.x, bc.bounds.max.x);
		float yy =Random.Range (bc.bounds.min.y, bc.bounds.max.y);
		Vector3 vv = new Vector3(xx,yy,0.1f);
		return vv;
	}
	public void  chance_loot(Vector3 vv){
		// The integer Range excludes 100, so 90–99 win: a 10% chance of one gem.
		if (Random.Range (0, 100) >= 90) {
			gem += 1;
			son_win.Play ();
			GameObject obj=	Instantiate (loot_gem, vv,Quaternion.identity);
			Destroy (obj, 1.5f);
		}
	}
	/// <summary>
	/// Coroutine sequence: show a chest at the Finish spot, wait 0.5 s, then grant 10 gems per
	/// Global_lvl (30 at level 3). After another 1 s it spawns the next boss and swaps the
	/// background.
	/// </summary>
	IEnumerator create_coffre(){
		GameObject spot = GameObject.FindGameObjectWithTag ("Finish");
		GameObject obj=	Instantiate (obj_coffre, spot.transform.position ,Quaternion.identity);
	
		son_win.Play ();
		Destroy (obj, 1.5f);
		yield return new WaitForSeconds (0.5f);
		gem = gem +(10*Global_lvl);
		GameObject obj2=	Instantiate (loot_gem, spot.transform.position,Quaternion.identity);
		Destroy (obj2, 1.5f);
		yield return new WaitForSeconds (1f);
		create_boss ();
		change_backround ();
	}
	/// <summary>
	/// The spawned Txt shows the number and destroys itself after one second.
	/// </summary>
	public void create_text(int dmg){
		GameObject spot = GameObject.FindGameObjectWithTag ("Finish");
		GameObject obj= Instantiate (txt_dmg, spot.transform.position ,Quaternion.identity);
		obj.GetComponent<Txt> ().Dmg = dmg;

	}

	public void loot_menu(){
	}

	/// <summary>
	/// Each menu button restarts the 60 s pub_ready timer if it had elapsed, then refreshes every
	/// active Txtevo. Pressing it again closes the menu; otherwise every menu is hidden before this
	/// one opens.
	/// </summary>
	public void open_buy_menu(){
		if (pub_ready) {
			Invoke ("set_pub_ready", 60);
			pub_ready = false;
		}
		var texts = FindObjectsOfType<Txtevo> ().ToList ();
		foreach (Txtevo b in texts) {
			b.refresh();
		}
		if (menu_buy.activeInHierarchy) {
			menu_buy.SetActive (false);
			inmenu=false;
			return;
		}
		foreach (GameObject b  in Menu_all) {
			b.SetActive(false);
		}
		menu_buy.SetActive (true);
		inmenu=true;
	}
	public void open_craft_menu(){
		if (pub_ready) {
			Invoke ("set_pub_ready", 60);
			pub_ready = false;
		}
		var texts = FindObjectsOfType<Txtevo> ().ToList ();
		foreach (Txtevo b in texts) {
			b.refresh();
		}

		if (menu_craft.activeInHierarchy) {
			menu_craft.SetActive (false);
			inmenu=false;
			return;
		}
		foreach (GameObject b  in Menu_all) {
			b.SetActive(false);
		}
		menu_craft.SetActive (true);
		inmenu=true;
	}
	public void open_option_menu(){
		if (pub_ready) {
			Invoke ("set_pub_ready", 60);
			pub_ready = false;
		}
		var texts = FindObjectsOfType<Txtevo> ().ToList ();
		foreach (Txtevo b in texts) {
			b.refresh();
		}

		if (menu_option.activeInHierarchy) {
			menu_option.SetActive (false);
			inmenu=false;
			return;
		}
		foreach (GameObject b  in Menu_all) {
			b.SetActive(false);
		}
		menu_option.SetActive (true);
		inmenu=true;
	}

	public void test2(){
		Debug.Log ("test cool");
	}
	/// <summary>
	/// Clearing inmenu lets touches select objects again.
	/// </summary>
	public void  Mask_all_menu(){
		foreach (GameObject b  in Menu_all) {
			b.SetActive(false);
		}
	inmenu=false;
	}
	public void active_desactive(GameObject obj){
		obj.SetActive (!obj.activeInHierarchy);

	}
	/// <summary>
	/// Codes: 0 adds an egg, 2 a random kind 0–6 at level 1–3, 3 stores and spawns food, and 4 adds
	/// a gem. Any other code only plays the purchase sound.
	/// </summary>
	public void buy(int iam){
		if (iam == 0) {
			create_oeuf ();
		}
		else if (iam == 2) {
			create_dino (Random.Range (0, 7), Random.Range (1, 4), block_pos [0].bounds.center);
		}
		else if (iam == 3) {
			food_got += 1;
			create_food ();
		}
		else if(iam==4){
			gem+=1;
		}
		son_buy.Play ();
	}

	public void lvlup(int iam){
		son_buy.Play ();
	}

	public void unit_boost(){
		
	}

	public void create_oeuf(){
		List<GameObject> arrayPlayers = GameObject.FindGameObjectsWithTag ("Player").ToList ();
		arrayPlayers = arrayPlayers.Where(player => player.GetComponent<oeuf>() != null).ToList();
		// Eggs are capped at 20 in the scene.
		if (arrayPlayers.Count >= 20) {
			return;	
		}
		GameObject prefab=oeuf [Random.Range (0, oeuf.Count)];
		BoxCollider bc=block_pos [0].GetComponent<BoxCollider> ();
		float xx =Random.Range (bc.bounds.min.x, bc.bounds.max.x);
		float yy =Random.Range (bc.bounds.min.y, bc.bounds.max.y);
		Vector3 vv = new Vector3(xx,yy,0.1f);
		GameObject obj=Instantiate (prefab, vv , Quaternion.identity);
		// The integer Range excludes 7, so the egg kind is 0–6.
		obj.GetComponent<oeuf> ().iam =Random.Range (0, 7);
		GameObject super_anim=Instantiate (super, vv  , Quaternion.identity);
		super_anim.name = "super" + super_anim.name;
	}
	public void create_boss(){
		GameObject prefab=boss [Global_lvl % boss.Count];
		GameObject spot = GameObject.FindGameObjectWithTag ("Finish");
		Vector3 vv=new Vector3(spot.transform.position.x,spot.transform.position.y,0.1f);
		GameObject obj=Instantiate (prefab, vv , Quaternion.identity);
		bigboss = obj.GetComponent<gBoss> ();
		GameObject super_anim=Instantiate (super, vv , Quaternion.identity);
		super_anim.name = "super" + super_anim.name;

	}

	public GameObject create_dino(int iam, int lvl,Vector3 vv){
		Debug.Log (iam+"Create Dino"+lvl);
		// lvl is 1-based: level 1 maps to unit[0] of the kind's list.
		GameObject prefab=me.dino [iam].unit [lvl - 1];
		GameObject obj=Instantiate (prefab, vv , Quaternion.identity);
		obj.transform.localScale = prefab.transform.localScale; 
		GameObject super_anim=Instantiate (super, vv  , Quaternion.identity);
		super_anim.name = "super" + super_anim.name;
		return obj;
	}
	public void create_food(){
		// food_got counts stored food. Only one food object exists at a time, so while one is out
		// the stock is kept.
		if (food_got == 0) {
			return;	
		}
		if (!food_obj) {
			food_got -= 1;
			food_obj=Instantiate (food [Random.Range (0, food.Count)], food_pos.transform.position  , Quaternion.identity);
		}


	}
	public void biberon(){
		Mask_all_menu ();	
		// The three views sit at x = -10, 0 and 10. The decor shifts 256 the opposite way.
		Camera.main.transform.position=new Vector3 (-10,0,-7);
		inpos=0;
		decor.localPosition=new Vector3 (256,0,0);

	}
	public void coeur(){
		Mask_all_menu ();	
		Camera.main.transform.position=new Vector3 (0,0,-7);
		inpos=1;
		decor.localPosition=new Vector3 (0,0,0);
		
	}
	public void épée(){
		Mask_all_menu ();	
		Camera.main.transform.position=new Vector3 (10,0,-7);
		inpos=2;
		decor.localPosition=new Vector3 (-256,0,0);
	}

	void OnEnable()
	{
		// Subscribe at events
		EasyTouch.On_TouchDown += On_TouchDown;
		EasyTouch.On_TouchStart += On_TouchStart;
		EasyTouch.On_TouchUp += On_TouchUp;
	}




	/// <summary>
	/// Handlers are removed on both disable and destroy. Removing an absent delegate has no effect
	/// in C#.
	/// </summary>
	void OnDisable()
	{
		UnsubscribeEvent();
}

	void OnDestroy()
	{	
		Debug.Log ("ondestroy");
		UnsubscribeEvent();
	}

	void UnsubscribeEvent()
	{
		EasyTouch.On_TouchDown -= On_TouchDown;
		EasyTouch.On_TouchStart -= On_TouchStart;
		EasyTouch.On_TouchUp -= On_TouchUp;
	}


	private void On_TouchStart(Gesture gesture)
	{
		if (Select != null && gesture.pickedObject != null) {
		}
	}

	private void On_TouchUp(Gesture gesture)
	{	
		Debug.Log ("On_TouchUp");
		if (Select!=null) {
			// DontRequireReceiver lets objects without a drop method be released silently. For
			// food, drop feeds the nearest big unit.
			Select.SendMessage ("drop", SendMessageOptions.DontRequireReceiver);
			Select = null;	
		}
		if (gesture.pickedObject != null) {

		}
	}
	private void On_TouchDown(Gesture gesture)
	{
		Debug.Log ("On_TouchDown");
		if (gesture.pickedObject != null && Select==null) {

		}
		if (Select != null) {
			
			// While dragging, z is zeroed and the point is clamped into the current view's zone
			// with ClosestPointOnBounds.
			Vector3 touchPosition = gesture.GetTouchToWorldPoint (0);

			touchPosition.z = 0;
				touchPosition = block_pos [inpos].ClosestPointOnBounds (touchPosition);
				Select.transform.position = touchPosition;
		} else {
			// An open menu blocks new selections but not an ongoing drag.
			if (inmenu) {
				return;	
			}

			Vector3 touchPosition = gesture.GetTouchToWorldPoint (0);
			List<GameObject> arrayPlayers = GameObject.FindGameObjectsWithTag ("Player").ToList ();
			// In the egg view, only eggs can be picked.
			if (inpos == 0) {
				arrayPlayers = arrayPlayers.Where (player => player.GetComponent<oeuf> () != null).ToList ();

			}
			GameObject find= easy.me.proche (arrayPlayers, touchPosition);

			if (find != null) {
				float distance = UnityEngine.Vector3.Distance (find.transform.position, touchPosition);

				// The returned object is selected only if it lies within 10 units of the touch
				// point.
				if (distance < 10) {
					Select = find;
				}
			}
		}
	}
	void LoadData(){
		// The "costlvl" key gates every load; without it all inspector defaults stay.
		if(!ES2.Exists("costlvl")){
			return;
		}
		cost_lvl = ES2.LoadList<int>("costlvl");
		cost_buy = ES2.LoadList<int>("cost_buy");
		igot_lvl = ES2.LoadList<int>("igot_lvl") ;
		bigdef = ES2.LoadList<int>("bigdef");
		igot_dino = ES2.LoadList<int>("igot_dino");
		biglife=ES2.LoadList<int>("biglife");
		fire = ES2.Load<float>("fire");
		gem = ES2.Load<int>("gem");
		boss_life = ES2.Load<int>("boss_life");
		Global_lvl = ES2.Load<int>("Global_lvl");
		}

	/// <summary>
	/// Keys match LoadData. igot_dino and igot_lvl hold what OnApplicationQuit just gathered.
	/// </summary>
	public void saveProgress(){
		ES2.Save(cost_lvl, "costlvl");
		ES2.Save(cost_buy, "cost_buy");
		ES2.Save(igot_lvl, "igot_lvl");
		ES2.Save(bigdef, "bigdef");
		ES2.Save(igot_dino, "igot_dino");
		ES2.Save(biglife, "biglife");
		ES2.Save(gem, "gem");
		ES2.Save(fire, "fire");
		ES2.Save(boss_life, "boss_life");
		ES2.Save(Global_lvl, "Global_lvl");
}
}
