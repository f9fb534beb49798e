/*
 * Ends a level. Start captures the level index, then autre hides every other canvas and can
 * destroy GameController-tagged objects and bot roots. After `wait` seconds, Start shows the menu
 * and launches the finish, debug and pub coroutines, plus Etoile when SuperStar is set. finish
 * totals the score, writes the result text, updates GameManager money, gems, best score and level
 * index, then saves. Retry and change_scene stay inert until debug sets active_end, 1.5 s after
 * the menu appears.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Plugins;
using DG.Tweening.Plugins.Core;
using DG.Tweening.Plugins.Options;

public class Ending : MonoBehaviour {

	public Boolean restart_level = true;
	public Boolean Grow_Level = true;
	public Boolean hide_canvas = true;
	
	public bool win_money_and_gem = true;
	public GameObject menu;

	

	[Header("text_info")]
	public bool txt_level;
	public bool txt_score;
	public CountdownTimer CDtimer;
	public bool get_plus_gros_temps;
	public Vector2 Random_Bonus;
	public bool destroy_boss;

	[Header("restart")]
	public bool reset_score;

	public float wait;

	public int ilvl; public string ifwin; public string iflose;
	public bool boost_end;
	public Text fin_score;
	bool end;
	bool active_end;

	public bool SuperStar;
	public AudioSource Audio_star;
	public GroupUi GStar;

	public AudioSource son_win, son_los;
	public bool player_dead;

	public void autre(){
		menu.SetActive(false);
		fin_score.text = "Loading";

		// Replaces any Inspector value; stays null when the scene has no CountdownTimer, and
		// finish then skips the time line.
		CDtimer = FindObjectOfType<CountdownTimer>();

		Debug.Log(" Start ENDING");
		if(invo.me!=null)invo.me.tryquit();

		
		
		if(hide_canvas){
			Canva = new List<Canvas>(FindObjectsOfType<Canvas> ());   
			// Leaves this object's own canvas visible; Retry later re-enables the canvases kept in
			// Canva.
			Canva = Canva.Where(canvas => canvas.gameObject != this.gameObject).ToList(); 


			foreach (var canvas in Canva) {
				canvas.gameObject.SetActive(false);	

			}
		}
		if(destroy_gameController){

			var items = GameObject.FindGameObjectsWithTag("GameController");
			foreach(var item in items){
				Destroy(item);
			}
		}
		if(destroy_boss){

			var bots = new List<info>(FindObjectsOfType<info>() );      
			bots = bots.Where(inf => inf.bot == true).ToList(); 

			foreach(var inf in bots){
				if(inf.bot){
					// Destroys the whole hierarchy above each bot, not just the info component's
					// object.
					Destroy(inf.transform.root.gameObject);
				}
			}
		}
	}
	public delegate void FastEvent(int t);
	 public static event FastEvent onatk;

	/// <summary>
	/// Raises the static onatk event with t, when anything is subscribed, then yields once.
	/// </summary>
	public IEnumerator doatk(int t){
		if(onatk!=null)onatk(t);
        yield return new WaitForSeconds(0);
	}

	IEnumerator Start(){
		// Read before finish can increment inlevel, so Etoile credits stars to the level that was
		// actually played.
		InLevel = GameManager.me.inlevel; 
		autre();
		// A dead player makes Retry reload the scene instead of resuming in place.
		if(easy.me.scriptplayer != null && easy.me.scriptplayer.dead==true){
			player_dead = true;
		}
		
		yield return new WaitForSeconds(wait);
		menu.SetActive(true);

		StartCoroutine("finish");
		StartCoroutine("debug");
		StartCoroutine("pub");

		if(SuperStar){
			StartCoroutine("Etoile");
		}
	}

	public bool destroy_gameController;
	public List<Canvas> Canva;
	public int InLevel;
	IEnumerator Etoile(){
		
		if(easy.me.youwin){
			// The index wraps; with InLevel 7 and 5 entries, index 2 gets the star.
			GameManager.me.lvl_star[InLevel % GameManager.me.lvl_star.Count]+=1;	
		}
		yield return new WaitForSeconds(wait);
		// Like the increment, this read and the loop below index lvl_star with InLevel modulo Count.
		Debug.Log("STARTTT "+GameManager.me.lvl_star[InLevel % GameManager.me.lvl_star.Count].ToString());
		// Runs five 0.15 s steps and lights star i only while the stored count is at least i; a
		// count of 3 lights stars 1 to 3.
		for (int i = 1; i < 6; i++)
		{
			
			yield return new WaitForSeconds(0.15f);
			if(GameManager.me.lvl_star[InLevel % GameManager.me.lvl_star.Count] >= i){
				Audio_star.Play();
				GStar.change(i);
			}
		}
	}

	void Update(){
	}
	public void Retry(){
		fin_score.text = "Loading";
		if(player_dead){  restart_level = true; }
		// Ignores clicks until debug has set active_end.
		if(active_end ){
			if(!restart_level){
				foreach (var canvas in Canva) {
					if(canvas != null){
						canvas.gameObject.SetActive(true);	

					}
				}
				GameManager.me.pub_ready = true;
				easy.me.isfinish = false;
				if(easy.me.invoke_finish!=0)easy.me.Invoke("ffinish",easy.me.invoke_finish);


				// Destruction is deferred to the end of the frame, so the score and car resets
				// below still run.
				Destroy(this.gameObject);
				if(reset_score == true){
					easy.me.score = 0;
					easy.me.combo = 0;		
				}
				if(easy.me.car!=null){
					foreach (var inf in easy.me.car.GetComponentsInChildren<info>()) {
						inf.dead = false;
					}
				}	
			}else{
				Debug.Log("Change Reload");
				// On a win with Grow_Level, finish has already advanced inlevel, so this loads the
				// next level.
				SceneManager.LoadScene(GameManager.me.LevelTable[GameManager.me.inlevel % GameManager.me.LevelTable.Length]);
			}
		}
	}
	public void change_scene(){
		fin_score.text = "Loading";
		if(active_end){
			Debug.Log("Change Scene");
			SceneManager.LoadScene("Menu");
		}
	}
	IEnumerator finish(){
		// Guards against a second run from scoring twice.
		if(!end){
			end = true;
			
			yield return new WaitForSeconds(0.25f);
			int score = easy.me.score + easy.me.score_distance;
			if(easy.me.inpot.Count != 0)
			foreach (var inpot in easy.me.inpot) {
				score+=inpot.score;
			}
			GameManager.me.ilvl += ilvl;
			if(score<=0) {
				// A zero or negative total is raised to 10, so money and gems always grow when
				// win_money_and_gem is set.
				score = 10;
			}
		

			string base_text = "Good Game";
			if(easy.me.youwin) { 
				// The bonus goes into easy.me.score after the local total was taken, so it is not
				// in the displayed or banked score. The float is truncated to int.
				easy.me.score += (int) UnityEngine.Random.Range(Random_Bonus.x,Random_Bonus.y);
				base_text = "You Win";
				if(son_win != null){
					son_win.Play(); 
				}
			}else{
				if(son_los != null)
					son_los.Play();
			}
			

			Debug.Log("GameManager.me.inlevel"+GameManager.me.inlevel);
			if(txt_level)
				base_text+="\nLevel "+ GameManager.me.inlevel.ToString();

			if(CDtimer!= null)
				base_text+="\nTime " + string.Format("{0}:{1}", CDtimer.m_seconds, (int) CDtimer.m_miliseconds);

			if(CDtimer!= null){	
				// Joins the digits rather than adding them: 12 seconds and 34 ms give 1234.
				int  pleTemps = int.Parse(string.Format("{0}{1}", CDtimer.m_seconds, (int) CDtimer.m_miliseconds));

				if(get_plus_gros_temps)
					score+=pleTemps;
			}

			if(txt_score == false){	
				fin_score.text = base_text +"\n";
			}else{
			
				fin_score.text = base_text+"\n"+score.ToString()+"\nBest: "+GameManager.me.lvl[GameManager.me.inlevel % GameManager.me.lvl.Count].ToString();
			}
				
			if(win_money_and_gem){
				GameManager.me.money+=score;
				GameManager.me.gemme+=score;
			}

			if(score>GameManager.me.lvl[GameManager.me.inlevel % GameManager.me.lvl.Count]){
				// Stores a new best only when it strictly exceeds the old one.
				GameManager.me.lvl[GameManager.me.inlevel % GameManager.me.lvl.Count] = score;
			}
			if(easy.me.youwin && Grow_Level == true){ 
				GameManager.me.inlevel++;
			}
			yield return new WaitForSeconds(1.5f);
			// Starts the save by method name after a 1.5 s pause.
			GameManager.me.StartCoroutine("saveProgress");
		}
	}
 
    IEnumerator debug(){
    	GC.Collect();
		
    	
    	yield return new WaitForSeconds(1.5f);
		active_end = true;
    }
	IEnumerator pub(){
		
    	yield return new WaitForSeconds(.5f);
    	Addme.me.Show_Add();
	}


	
}
