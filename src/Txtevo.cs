/*
 * Prices one shop entry and keeps its button in step with the player's funds. refresh reads the
 * purchase or level counter for entry iam from the evo singleton: type 0 charges fire on a scaled
 * formula, and type 1 charges gems equal to the raw counter. buy and buy_lvl deduct the cost, bump
 * the counter and call refresh, so the next price is shown at once. LateUpdate enables the button
 * each frame only while the matching currency covers the cost.
 */
using UnityEngine;
using UnityEngine.UI;

public class Txtevo : MonoBehaviour {
	public Text txt;
	public string str;
	public float cost;
	public int type;
	public Button bb;
	public int iam;
	public bool lvl;
	public Text txt_lvl;
	public bool oeuf;
	public bool dino;
	public float base_cost=100;
	public GameManager Gm;
	public bool Perso;
	public bool Cars;
	public bool Weapon;
	public Txt_Help_gui txthelp;


	void OnEnable(){
		Gm=Resources.Load("GameManger") as GameManager;
		// refresh reads evo.me's counters, so it is skipped until that singleton has been set in
		// Awake.
		if(evo.me!=null){
			refresh();
		}
	}
	// Use this for initialization
	void Start () {
		txt=GetComponentInChildren<Text> ();
		bb=GetComponentInChildren<Button> ();
		if(GameManager.me.police!=null){
			txt.font=GameManager.me.police;
		}

	}

	public void refresh(){
		Debug.Log ("refresh");
		if (lvl==false) {
			if (type==0) {

				// Each prior purchase adds 30% of base_cost; with base_cost 100 and a counter of 2
				// the price is 100 + 2 * 30 = 160 fire.
				cost = base_cost + evo.me.cost_buy [iam] * (base_cost*0.3f);

			} else if (type==1) {
				// Gem prices equal the counter itself, so the first purchase at counter 0 costs
				// nothing.
				cost =  evo.me.cost_buy [iam];

			}
		} else {
			if (type==0) {
				cost = base_cost+evo.me.cost_lvl [iam] * (base_cost*0.3f);
			} else if (type==1) {
				cost =  evo.me.cost_lvl [iam];
			}
		}

		if (lvl==false) {
			if (txt_lvl!=null) {
				txt_lvl.text = "lvl:" + evo.me.cost_buy [iam];
			}
		} else if(txt_lvl!=null) {
			txt_lvl.text = "lvl:" + evo.me.cost_lvl [iam];
		}
		if (txt!=null) {
			txt.text = ((int)cost).ToString();
		}
	}

	public void buy(){
		if (type==0) {
			evo.me.fire -= (int)cost;
			evo.me.cost_buy [iam] += 1;
		} else if (type==1) {

			evo.me.gem-= (int)cost;
			evo.me.cost_buy [iam] += 1;
		}
		refresh();
	}

	public void buy_lvl(){
		if (type==0) {
			// The float cost is subtracted whole here, while buy truncates it to an int first.
			evo.me.fire -= cost;
			evo.me.cost_lvl [iam] += 1;


		} else if (type==1) {
			evo.me.gem-= (int)cost;
			evo.me.cost_lvl [iam] += 1;
		}
		refresh();

	}
	// Update is called once per frame
	void LateUpdate () {
		if (type==0) {
			if (evo.me.fire>=cost) {
				bb.interactable=true;
			} else {
				bb.interactable = false;	
			}
		} else if(type==1) {
			if (evo.me.gem>=cost) {
				bb.interactable=true;
			} else {
				bb.interactable = false;	
			}
		}
		txt.text = ((int)cost).ToString ();
		// An affordable egg button is still disabled at 50 eggs or more.
		if (oeuf && bb.interactable) {
			if (evo.me.count_oeuf >= 50) {
				bb.interactable=false;
			} else {
				bb.interactable = true;	
			}
		}
	}
 } 
