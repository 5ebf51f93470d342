/*
 * Runs the 2×2 board: Start fixes its geometry and builds four pieces, and Update restarts rounds,
 * places pieces on a timer and routes mouse clicks to pieces, the Next button or birds.
 */
using UnityEngine;

public class Game_2_2 : A_Game {
	
	//----------------
	// Unity functions
	//----------------

	void Start () {
		m_whatGame = 2;
		
		// Pieces sit at x -0.362 and 0.374, and at y 0.362 and -0.374.
		m_x = -0.362f;
		m_y = 0.362f;
		m_z = -0.1f;
		
		m_step_x = 0.736f;
		m_step_y = 0.736f;
		m_size = 2;
		
		f_createPuzzles();
	}
	

	void Update () {
		
		if (!isGameStarted){
			isGameStarted = true;
			f_startGame();
		}
		
		if (m_isPlacemenBegin){
			m_PlacemenTiming += Time.deltaTime;
			// Four pieces take five 0.15 s ticks, about 0.75 s; the extra tick ends placement and
			// enables clicks.
			if (m_PlacemenTiming > 0.15f){
				m_PlacemenTiming = 0;
				if (m_PlacemenCounter < ml_game_item.Count){
					ml_game_item[m_PlacemenCounter].f_placemenPuzzle();
					m_PlacemenCounter++;
				}else{
					m_isPlacemenBegin = false;
					m_PlacemenCounter = 0;
					m_isClicked = false;
					m_isPlacemenPassed = true;
				}
			}
		}
		
		if (Input.GetMouseButtonDown(0)){
			m_ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(m_ray,out m_hit, 10f)){
				// puzzle
				if (m_hit.collider.CompareTag("obj_game_2_2")){
					if (!m_isClicked && m_isPlacemenPassed){
						// In child mode, clicks on pieces already in place are ignored, so a
						// solved piece cannot be turned away.
						if (mc_db.m_isChildMode){
							
							mc_game_item = m_hit.collider.GetComponent<Game_Item>();
							if (!mc_game_item.m_isPuzzleOnPlace){
								m_isClicked = true;
								if (!mc_game_item.m_isCouratineGo){
									f_rotatePuzzle();
								}else{
									m_isClicked = false;
								}
							}
							
						}else{
							
							m_isClicked = true;
							mc_game_item = m_hit.collider.GetComponent<Game_Item>();
							if (!mc_game_item.m_isCouratineGo){
								f_rotatePuzzle();
							}else{
								m_isClicked = false;
							}
							
						}
					}
				}//m_hit.collider.CompareTag("obj_game_2_2")
				
				// Next
				else if (m_hit.collider.CompareTag("obj_game_next")){
					if (m_nextReadyForClicked && !isCouratineGo){
						StartCoroutine("clickButton");
					}
				}//m_hit.collider.CompareTag("obj_game_next")
				
				// birds
				else if (m_hit.collider.CompareTag("obj_bird")){
					mc_audio.f_playMusic(Audio.clip_applause);
					m_hit.collider.GetComponent<Bird>().f_speedHighter();
				}
			}//Physics.Raycast
		}//Input.GetMouseButtonDown(0)
	}//Update
	
	/**
	 * AllAgain
	 */
	public override void f_allAgain(){
		// The next Update sees false and calls f_startGame; a round starts only after this call,
		// since the flag starts true.
		isGameStarted = false;	
	}
}
