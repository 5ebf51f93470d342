/*
 * Switches the app between scene roots, starts analytics, ads and billing, and maps Escape to a
 * step back through the menus. Start initialises the services and opens the main menu.
 * f_changeLocation saves progress, activates the one scene root whose list index equals the scene
 * value and prepares that scene. Every eighth switch shows an interstitial through
 * c_showInterAdmob, which blocks Escape while it runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;                  

public class View : MonoBehaviour {
	
	A_Game mc_game;
 
	
	[HideInInspector] public int   m_scene;

	public GameObject obj_showAdmob;

	public DB            mc_db;
	public ChooseLevel   mc_choose_level;
	public ChooseMap     mc_choose_map;
	public MainMenu      mc_main_menu;
	 
	public Audio  mc_audio;
 
	public  List<GameObject> ml_obj_scenes   = new List<GameObject>();
	public  List<GameObject> ml_game_objects = new List<GameObject>();
	 
	private float   timer;

	private bool isCanEscape = true;


	// Use this for initialization
	void Start () {
			 
	    //старт сервиса нотификаций 
	    if (mc_db.m_open_maps < mc_db.ml_spr_maps.Count && Application.platform == RuntimePlatform.Android){
	    		AndroidJavaClass  jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"); 
		 
		        AndroidJavaClass sclass = new AndroidJavaClass("com.ralvoro.unipuzzle.StartService");
		        sclass.CallStatic("startServ", jo );
	    }

	    GAB.f_Track_Session(true); 
	    GAB.f_Track_ScreenMain();

	    //если впервые - отобразить рекламу
	    if(!PlayerPrefs.HasKey("admob")){PlayerPrefs.SetInt("admob", 1);}

		ManagerGoogle.f_BannerInit ();
 		ManagerGoogle.f_InterInit ();
 		//задержка выполнения метода
 		Invoke("f_startInterLoad", 0.34f);

 		ManagerGoogle.f_ServiceInit ();
 		ManagerGoogle.f_ServiceStart ();

 		ManagerGoogle.f_BillingInit ();

		f_changeLocation (Enums.scene_MainMenu);
  	}
  
  	/// <summary>
  	/// Static, so the switch count is shared by all View instances for the life of the process.
  	/// </summary>
  	private static int m_numCount = 0;
  	private void f_startInterLoad(){
  		//inter load
  		ManagerGoogle.f_InterLoad ();
  	}
  	 
  	public void f_Buy_Admob(){
  	    PlayerPrefs.SetInt("admob", 0);
  		ManagerGoogle.f_BannerHide ();
  	}
	// Update is called once per frame
	void Update () {
        
    timer += Time.deltaTime;
 
	  // выход на escape
   	  if (Input.GetKeyDown(KeyCode.Escape) && isCanEscape == true) {
	   		//в главном меню
		   if (m_scene == Enums.scene_MainMenu) {
		   		GAB.f_Track_Session(false); 

				mc_audio.f_stopMusic ();
				mc_audio.f_stopMusicPaper ();
				mc_audio.f_stopBGMusic ();
				Application.Quit ();
  		   }
   		   //в выборе уровня
		   else if (m_scene == Enums.scene_ChooseLevel) {
   		   		mc_choose_level.f_allAgain();
		   		f_changeLocation (Enums.scene_MainMenu);
				mc_audio.f_stopMusic ();
				mc_audio.f_stopMusicPaper ();
		   }
  		   //в выборе карты
		   else if (m_scene == Enums.scene_ChooseMap) {
   		   		mc_choose_map.f_allAgain();
		   		f_changeLocation (Enums.scene_ChooseLevel);
				mc_audio.f_stopMusic ();
				mc_audio.f_stopMusicPaper ();
		   }
   		   //на старте игры
		   else if (m_scene == Enums.scene_Game) {             
   		        mc_game.f_clearBirds ();
		   		f_changeLocation (Enums.scene_ChooseMap);
   		   		mc_choose_map.f_allAgain();
				mc_audio.f_stopMusic ();
				mc_audio.f_stopMusicPaper ();
		   }
	  }

	}
	
  	IEnumerator c_showInterAdmob(){
   		isCanEscape = false;
  		obj_showAdmob.SetActive(true);
  		 
  		yield return new WaitForSeconds(1f);
  		ManagerGoogle.f_InterShow();

  		yield return new WaitForSeconds(2f);
		obj_showAdmob.SetActive(false);
  		isCanEscape = true;
	}


	public void f_changeLocation(int _scene) {

		PlayerPrefs.SetInt("NumSeconds", mc_db.m_day);
		PlayerPrefs.SetInt("NumOpenMaps", mc_db.m_open_maps);
		PlayerPrefs.Save();

		m_scene = _scene;

		m_numCount++;
 		 // The count runs from 1 to 8, and the eighth call resets it to 0 and starts the ad.
 		 // Starting from 0, the ad shows on calls 8, 16, 24 and so on, counting the call from
 		 // Start.
 		 if (m_numCount > 7) {
 		 	m_numCount = 0;
 		 	StartCoroutine("c_showInterAdmob");
 		 }

		// Scene values double as indexes into ml_obj_scenes, so the list order must match Enums.
		for (int i = 0, t = ml_obj_scenes.Count; i < t; i++){
			if (i == _scene){ ml_obj_scenes[i].SetActive(true);}
			else            { ml_obj_scenes[i].SetActive(false);}
		}

		//если запуск GAME
		if      (_scene == Enums.scene_Game){ f_chooseGame(); }
		//если главноре меню 
		else if (_scene == Enums.scene_MainMenu){ 
			 mc_main_menu.f_setScale();
		}//делаем все кнопки max
		else if (_scene == Enums.scene_ChooseMap){ mc_choose_map.f_child();}//проверить картинки(для не родителей)
		 
	}

	//выбираем игру
	private void f_chooseGame(){

		GAB.f_Track_ScreenMain ();
		   
		for (int i = 0, t = ml_game_objects.Count; i < t; i++){
			// mc_db.m_level picks which game object is active and which A_Game receives
			// f_allAgain.
			if (i == mc_db.m_level){ ml_game_objects[i].SetActive(true); mc_game = ml_game_objects[i].GetComponent<A_Game>(); }
			else            	   { ml_game_objects[i].SetActive(false); }
		}

		mc_game.f_allAgain();
	}
	
	//следующий уровень 
	public void f_nextLevel(){ f_changeLocation(Enums.scene_ChooseMap); mc_choose_map.f_chooseNextLevel(); }

}
