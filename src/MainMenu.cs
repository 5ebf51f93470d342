/*
 * Handles main-menu buttons. A press on a tagged item remembers it, and the next button release
 * starts c_clickButton. That coroutine plays a click sound, pulses the item's scale and then acts
 * on its m_index. isCouratineGo keeps new presses out until the coroutine ends, and f_setScale
 * puts every button back to scale 1.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MainMenu : MonoBehaviour {
	private bool isClicked;
	private bool isCouratineGo;

	private Ray m_ray;
	private RaycastHit m_hit;

	private MainMenu_Item mc_main_mi;

	private bool soundIsTurnedOn = true;
	
	public View mc_view;
	public Audio mc_audio;
	 
	public List<MainMenu_Item>    ml_main_items = new List<MainMenu_Item>();
	public List<Sprite>          ml_spr_sounds = new List<Sprite>();


	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

		//если клик мыши
		if (Input.GetMouseButtonDown(0)){
  		 	//если клик по одному 

  		  	if(!isCouratineGo){	 
			  	//луч
			  	m_ray = Camera.main.ScreenPointToRay( Input.mousePosition );
			  	if (Physics.Raycast(m_ray, out m_hit, 10f)){
			 	 
			  	    //если клик попал в одного из Поинтов 
			  	   if(m_hit.collider.CompareTag("obj_main_menu")){ 
			    		 mc_main_mi = m_hit.collider.GetComponent<MainMenu_Item>(); 
			    		 isClicked  = true;
			    	}
			    }		 
		    }
		}
		else if (Input.GetMouseButtonUp(0) && isClicked){      
			 isClicked = false;
	  		 StartCoroutine("c_clickButton");
		}
	}
	
	//делаем все кнопки max
	public void f_setScale(){
		for (int i = 0; i < ml_main_items.Count; i++) {
			ml_main_items[i].transform.localScale = new Vector3(1, 1, 1);
		}
	}


	IEnumerator c_clickButton(){

		isCouratineGo  = true;

		// The pulse bounds come from m_mainObject's x scale, while the steps are applied to the
		// item's own transform.
		float _currentScale = mc_main_mi.m_mainObject.localScale.x; 
		float _scale        = _currentScale; 
		float _stepScale    = 0.025f; 
		float _waitTime     = 0.05f; 
	
		mc_audio.f_playMusic(Audio.clip_click_buttonMainMenu);

		// From a start of 1, the scale drops by 0.025 every 0.05 s until it is no longer above
		// 0.95, then rises until it reaches 1 again, a few steps each way.
		while(_scale > 0.95f*_currentScale){
			    yield return new WaitForSeconds(_waitTime);
			    _scale -= _stepScale;
				mc_main_mi.transform.localScale = new Vector3(_scale , _scale , 1);
		}
		while(_scale < _currentScale){
			    yield return new WaitForSeconds(_waitTime);
			    _scale += _stepScale;
				mc_main_mi.transform.localScale = new Vector3(_scale , _scale , 1);
		}

		yield return new WaitForSeconds(0.15f);

		if      (mc_main_mi.m_index == Enums.main_menu_item_play){mc_view.f_changeLocation(Enums.scene_ChooseLevel);}//перекод к выбору уровней
		else if (mc_main_mi.m_index == Enums.main_menu_item_sound){
			//sound ON/OFF
			if(soundIsTurnedOn){	soundIsTurnedOn = false; mc_audio.f_stopBGMusic(); mc_main_mi.GetComponent<SpriteRenderer>().sprite = ml_spr_sounds[1];   }
			else{					soundIsTurnedOn = true;  mc_audio.f_startBGMusic(); mc_main_mi.GetComponent<SpriteRenderer>().sprite = ml_spr_sounds[0];   }
		}
		//Оценить игру 
		else if (mc_main_mi.m_index == Enums.main_menu_item_rate){
			ManagerGoogle.f_AssessYourGoogle();
		}
		//Перейти на сайт 
		else if (mc_main_mi.m_index == Enums.main_menu_item_site){
		    ManagerGoogle.f_AssessYourSite();
		}		

		isCouratineGo  = false;
	}  

}
