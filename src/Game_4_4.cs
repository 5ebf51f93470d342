/*
 * Sets up a 4-by-4 puzzle board through inherited A_Game fields, then each frame runs a staggered
 * placement animation and routes mouse clicks by collider tag. Clicks on pieces are refused until
 * placement finishes and while a piece's own coroutine runs. The next button and the bird each
 * have their own handler.
 */
using UnityEngine;

public class Game_4_4 : A_Game {

 	private void Start () {
		//задать Х Y 
		//задать размер одного шага 
		//задать размер матрицы 
	   m_whatGame = 4; 

	   m_x      = -0.547f;
	   m_y      =  0.547f;
	   m_z      = -0.1f;
 
	   m_step_x = 0.367f;
	   m_step_y = 0.367f;
	   m_size   = 4;
		
	    f_createPuzzles();
	}
 
	private void Update () {
		
		if(!isGameStarted){ isGameStarted = true; f_startGame(); }

		//если запущен процесс проигрывания анимации 
		if(m_isPlacemenBegin){
			m_PlacemenTiming += Time.deltaTime;	
			// One piece starts its placement coroutine every 0.08 s. With n items the last one
			// starts after about n×0.08 s, and on the tick after that the flags flip so piece
			// clicks are accepted.
			if(m_PlacemenTiming > 0.08f){
				m_PlacemenTiming = 0f;
				if(m_PlacemenCounter < ml_game_item.Count){
					ml_game_item[m_PlacemenCounter].f_placemenPuzzle();
					m_PlacemenCounter++;
				}
				else{
					m_isPlacemenBegin = false; 
					m_PlacemenCounter = 0;
					m_isClicked  = false;
					m_isPlacemenPassed = true;  
				}
			}
		}

		//ЕСЛИ КЛИК МЫШКИ 
		if (Input.GetMouseButtonDown(0)){

			//луч
			m_ray = Camera.main.ScreenPointToRay( Input.mousePosition );
			if (Physics.Raycast(m_ray, out m_hit, 10f)){
					
				//если клик по Паззелу 
				if(m_hit.collider.CompareTag("obj_game_4_4")){
					if(!m_isClicked && m_isPlacemenPassed){ 

						m_isClicked = true;
						mc_game_item = m_hit.collider.GetComponent<Game_Item>();
						
						// A piece that is still animating releases the click lock at once, so a
						// later click can register.
						if(!mc_game_item.m_isCouratineGo ){ f_rotatePuzzle(); }else{ m_isClicked = false;} 	
					} 

				}
				else if(m_hit.collider.CompareTag("obj_game_next")){
					if(m_nextReadyForClicked && !isCouratineGo){ StartCoroutine("clickButton"); }										
				}
				//если клик по ЧАЙКЕ
				else if(m_hit.collider.CompareTag("obj_bird")){
					mc_audio.f_playMusic(Audio.clip_applause);
					m_hit.collider.GetComponent<Bird>().f_speedHighter();
				}
			}
		}
	}



	//сброс данных 
	public override void f_allAgain(){
		isGameStarted = false;
	}

}
