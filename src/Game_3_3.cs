/*
 * Runs the 3×3 board, like the 2×2 one but with a faster placement timer and no child-mode check.
 */
using UnityEngine;

public class Game_3_3 : A_Game {

	//----------------
	// Unity functions
	//----------------

	void Start () {
		m_whatGame = 3;

		// Pieces sit at x -0.486, 0.004 and 0.494, with y running from 0.486 downward in steps of
		// 0.49.
		m_x = -0.486f;
		m_y = 0.486f;
		m_z = -0.1f;

		m_step_x = 0.49f;
		m_step_y = 0.49f;
		m_size = 3;

		f_createPuzzles();
	}

	void Update () {

		if (!isGameStarted){
			isGameStarted = true;
			f_startGame();
		}

		if (m_isPlacemenBegin){
			m_PlacemenTiming += Time.deltaTime;
			// Nine pieces take ten 0.08 s ticks, about 0.8 s, before clicks open.
			if (m_PlacemenTiming > 0.08f){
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
				// obj_game
				if (m_hit.collider.CompareTag("obj_game_3_3")){
					// Pieces already in place still turn here, since no child-mode check is made.
					if (!m_isClicked && m_isPlacemenPassed){
						m_isClicked = true;
						mc_game_item = m_hit.collider.GetComponent<Game_Item>();
						if (!mc_game_item.m_isCouratineGo){
							f_rotatePuzzle();
						}else{
							m_isClicked = false;
						}
					}
				}//m_hit.collider.CompareTag("obj_game_3_3")
			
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
		isGameStarted = false;
	}
}
