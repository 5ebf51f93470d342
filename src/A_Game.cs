/*
 * Builds a square board of rotating picture pieces and runs one round of the puzzle: lay out the
 * pieces, give each its sprite, then animate the placement. Subclasses set the grid geometry in
 * Start, call f_createPuzzles, and drive the round from Update: they poll isGameStarted, place
 * pieces on a timer and turn clicks into f_rotatePuzzle or clickButton. c_rotatePuzzle animates
 * one quarter-step of the clicked piece and checks the whole board afterwards. A solved board
 * plays a spark animation, releases birds and enables the Next button. clickButton then advances
 * DB to the next picture and clears the birds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public abstract class A_Game : MonoBehaviour {
	// what game
	protected int m_whatGame;

	// create parameters
	protected float m_x;
	/// <summary>
	/// m_x and m_y are consumed by f_createPuzzles: afterwards m_x is back at its start but m_y
	/// sits m_size row steps lower.
	/// </summary>
	protected float m_y;
	protected float m_z;
	protected float m_step_x;
	protected float m_step_y;
	protected int m_size;

	[HideInInspector]
	public List<Game_Item> ml_game_item = new List<Game_Item>();

	// to click
	protected bool isGameStarted = true;
	/// <summary>
	/// True while clickButton runs; the click handlers test it so Next cannot start a second time.
	/// </summary>
	protected bool isCouratineGo;
	protected Game_Item mc_game_item;
	/// <summary>
	/// Locks puzzle clicks while a rotation runs. c_rotatePuzzle clears it after an unsolved result
	/// and leaves it set after a win.
	/// </summary>
	protected bool m_isClicked;
	protected Ray m_ray;
	protected RaycastHit m_hit;

	public View mc_view;
	public DB mc_db;

	public GameObject obj_puzzle;
	public GameObject obj_next;
	public Transform trans_next;
	public Transform obj_parent;
	public SpriteRenderer sprren_help;

	public GameObject obj_bird;

	/// <summary>
	/// Filled by f_createBirds and emptied by f_clearBirds when the level advances.
	/// </summary>
	protected List<Bird> ml_birds = new List<Bird>();

	public Audio mc_audio;

	// move to time
	protected bool m_isPlacemenPassed = false;
	/// <summary>
	/// Subclass Update places one piece per timer tick, with m_PlacemenCounter as the index, while
	/// m_isPlacemenBegin is set; m_isPlacemenPassed then opens the board to clicks.
	/// </summary>
	protected bool m_isPlacemenBegin = false;
	protected float m_PlacemenTiming;
	protected int m_PlacemenCounter = 0;

	// can clicked next
	protected bool m_nextReadyForClicked = false;

	// wait time
	private float m_waitTime = 0.03f;

	//----------------
	// Unity functions
	//----------------

	void Start () {
	
	}
	
	void Update () {
	
	}

	/**
	 * create birds
	 */
	protected IEnumerator f_createBirds(){
		// Nine birds come out in three rows of three, 0.05 s apart. Each bird is 0.8–1.1 further
		// right, and each new row is 0.3–0.6 higher with x restarted.
		float _x = Random.Range(-1.0f, -1.3f);
		float _y = -0.9f;
		
		for (int i2 = 0; i2 < 3; i2++){	
			for (int i1 = 0; i1 < 3; i1++){
				yield return new WaitForSeconds(0.05f);
				GameObject _obj = Instantiate(obj_bird, Vector3.zero, Quaternion.identity) as GameObject;
				_obj.transform.position = new Vector3(_x, _y + Random.Range(0.1f, 0.6f), -2);
				_obj.GetComponent<Bird>().f_startData();
				ml_birds.Add(_obj.GetComponent<Bird>());
				_x += Random.Range(0.8f,1.1f);
			}
			_y += Random.Range(0.3f, 0.6f);
			_x = Random.Range(-0.5f, -1.1f);
		}
	}

	/**
	 * create puzzles
	 */
	protected void f_createPuzzles(){
		// Pieces are laid row by row, left to right. For 2×2 with origin (-0.362, 0.362) and step
		// 0.736, x takes -0.362 and 0.374, and y takes 0.362 and -0.374.
		for (int i2 = 0; i2 < m_size; i2++){	
			for (int i1 = 0; i1 < m_size; i1++){
				GameObject _obj = Instantiate(obj_puzzle, Vector3.zero, Quaternion.identity) as GameObject;
				_obj.transform.parent = obj_parent;
				_obj.transform.localPosition = new Vector3(m_x, m_y, m_z);
				ml_game_item.Add(_obj.GetComponent<Game_Item>());
				m_x += m_step_x;
			}
			m_y -= m_step_y;
			// Undoes the m_size steps taken across the row, so the next row starts at the same x.
			m_x -= m_step_x * m_size;
		}
	}

	/**
	 * launch game
	 */
	protected void f_startGame(){ 

		m_nextReadyForClicked = false;

		obj_next.transform.localPosition = new Vector3(obj_next.transform.localPosition.x, -0.15f, obj_next.transform.localPosition.z);
		isCouratineGo = false;
		
		obj_next.transform.localScale = new Vector3(1f, 1f, 1f);
		
		// Piece i gets sprite i of the current picture, so that picture's list needs at least as
		// many sprites as ml_game_item has pieces.
		for (int i = 0; i < ml_game_item.Count; i++){
			ml_game_item[i].f_setStartData();
			ml_game_item[i].m_sprren.sprite = mc_db.ml_spr_puzzles[mc_db.m_level][mc_db.m_map][i];
		}
		
		sprren_help.sprite = mc_db.ml_spr_maps[mc_db.m_map];
			
		m_isClicked = false;

		m_PlacemenCounter = 0;

		// Game_3_3 sets 3 and gets paper sound 0; Game_2_2 sets 2 and gets paper sound 2.
		if (m_whatGame > 2){
			mc_audio.f_playMusicPaper(0);
		}else{
			mc_audio.f_playMusicPaper(2);
		}

		// Placement is handed to the subclass Update timer; clicks stay blocked until that timer
		// sets m_isPlacemenPassed.
		m_isPlacemenBegin = true;
		m_isPlacemenPassed = false;
	}//f_startGame

	/**
	 * check on true
	 */
	protected bool f_checkOnTrue(){
		// An empty board counts as solved. On success the cleared m_isPlacemenPassed blocks all
		// further piece clicks.
		for (int i = 0; i < ml_game_item.Count; i++){
			if (!ml_game_item[i].m_isPuzzleOnPlace){
				return false;
			}
		}
		m_isPlacemenPassed = false;
		return true;
	}

	/**
	 * rotate clicked puzzle
	 */
	protected void f_rotatePuzzle(){
		// The coroutine reads mc_game_item throughout, so the caller must set it to the clicked
		// piece first.
		StartCoroutine("c_rotatePuzzle");
	}

	/**
	 * rotate puzzle
	 */
	protected IEnumerator c_rotatePuzzle(){
		// The click handlers check this per-piece flag, so a piece already animating is not
		// started again.
		mc_game_item.m_isCouratineGo = true;
		
		mc_audio.f_playMusic(Audio.clip_choose_map);
		
		// The sequence is: shrink below 0.94, lift 0.5 toward the camera, grow to 1.1, turn,
		// shrink back to 1, then drop back.
		while (mc_game_item.m_scale > 0.94f){
			yield return new WaitForSeconds(m_waitTime);
			mc_game_item.m_scale -= mc_game_item.m_stepScale;
			mc_game_item.transform.localScale = new Vector3(mc_game_item.m_scale, mc_game_item.m_scale, 1);
		}
		
		mc_game_item.transform.localPosition = new Vector3(mc_game_item.transform.localPosition.x, mc_game_item.transform.localPosition.y, mc_game_item.transform.localPosition.z - 0.5f);
		
		while (mc_game_item.m_scale < 1.1f){
			yield return new WaitForSeconds(m_waitTime);
			mc_game_item.m_scale += mc_game_item.m_stepScale;
			mc_game_item.transform.localScale = new Vector3(mc_game_item.m_scale, mc_game_item.m_scale, 1);
		}
		
		// The target drops by one step; the loop below closes the gap 6 degrees per wait.
		mc_game_item.m_rotationCorner -= mc_game_item.m_rotationStep;
		
		while (mc_game_item.m_currentRotation > mc_game_item.m_rotationCorner){
			yield return new WaitForSeconds(m_waitTime);
			mc_game_item.m_currentRotation -= 6;
			mc_game_item.transform.rotation = Quaternion.Euler(new Vector3(0, 0, mc_game_item.m_currentRotation));
		}
		
		while (mc_game_item.m_scale > 1){
			yield return new WaitForSeconds(m_waitTime);
			mc_game_item.m_scale -= mc_game_item.m_stepScale;
			mc_game_item.transform.localScale = new Vector3(mc_game_item.m_scale, mc_game_item.m_scale, 1);
		}
		
		mc_game_item.transform.localScale = new Vector3(1, 1, 1);
		mc_game_item.m_scale = 1;
		mc_game_item.transform.localPosition = new Vector3(mc_game_item.transform.localPosition.x, mc_game_item.transform.localPosition.y, mc_game_item.transform.localPosition.z + 0.5f);
		
		// Only a full turn to -360 marks the piece as placed; both angles then reset to 0 so the
		// next turn starts fresh.
		if (mc_game_item.m_rotationCorner == -360){
			mc_game_item.m_rotationCorner = 0;
			mc_game_item.m_currentRotation = 0;
			mc_game_item.m_isPuzzleOnPlace = true;
		}else{
			mc_game_item.m_isPuzzleOnPlace = false;
		}
		
		int _counter_time = 0;
		
		if (f_checkOnTrue()){
			StartCoroutine("f_createBirds");

			mc_audio.f_playMusicPaper(1);
			

			// if true
			for (int i1 = 0; i1 < 8; i1++){
				// The win animation runs 8×10 = 80 ticks of 0.035 s (about 2.8 s) and lowers Next
				// 0.005 per tick, 0.4 in total.
				for (int i3 = 0; i3 < 10; i3++){
					yield return new WaitForSeconds(0.035f);
					_counter_time++;
					// The sparks change every second tick, at i3 = 1, 3, 5, 7, 9, which gives
					// frames (i3-1)/2 = 0…4; ml_spr_sparks therefore needs five entries.
					if (_counter_time > 1){
						_counter_time = 0;
						for (int i4 = 0; i4 < ml_game_item.Count; i4++){
							ml_game_item[i4].m_spark.sprite = ml_game_item[i4].ml_spr_sparks[(i3 - 1) / 2];
						}
					}
					// move Next button down
					obj_next.transform.localPosition = new Vector3(obj_next.transform.localPosition.x, obj_next.transform.localPosition.y - 0.005f, obj_next.transform.localPosition.z);
				}
			}
			for (int i4 = 0; i4 < ml_game_item.Count; i4++){
				ml_game_item[i4].m_spark.sprite = null;
			}
			// Next only accepts clicks after the animation ends.
			m_nextReadyForClicked = true;
		}else{
			m_isClicked = false;
		}
		mc_game_item.m_isCouratineGo = false;

	}//c_rotatePuzzle

	/**
	 * next level
	 */
	protected IEnumerator clickButton(){

		// The Next button dips, rises and dips in steps of 0.025 every 0.05 s, relative to its
		// starting x scale.
		isCouratineGo = true;
		float _currentScale = obj_next.transform.localScale.x;
		float _scale = _currentScale;
		float _stepScale = 0.025f;
		float _waitTime = 0.05f;
		mc_audio.f_playMusic(Audio.clip_go_game);
		while (_scale > 0.95f * _currentScale){
			yield return new WaitForSeconds(_waitTime);
			_scale -= _stepScale;		
			trans_next.localScale = new Vector3(_scale, _scale, trans_next.localPosition.z);
		}
		while (_scale < 0.954f * _currentScale){
			yield return new WaitForSeconds(_waitTime);
			_scale += _stepScale;		
			trans_next.localScale = new Vector3(_scale, _scale, trans_next.localPosition.z);
		}
		while (_scale > 0.95f * _currentScale){
			yield return new WaitForSeconds(_waitTime);
			_scale -= _stepScale;		
			trans_next.localScale = new Vector3(_scale, _scale, trans_next.localPosition.z);
		}

		// After a 0.3 s pause the map advances before the view reloads, so f_nextLevel sees the
		// new m_map.
		yield return new WaitForSeconds(0.3f);
		// set next level
		mc_db.f_mapUp();
		mc_view.f_nextLevel();
		f_clearBirds();

		isCouratineGo = false;
	}

	/**
	 * all again
	 */
	public virtual void f_allAgain(){
	}

	/**
	 * clear birds
	 */
	public void f_clearBirds(){
		// Each bird destroys its own object before the list is cleared, so no stale references
		// remain.
		if (ml_birds.Count > 0){
			for (int i = 0; i < ml_birds.Count; i++){
				ml_birds[i].f_destroyObj();
			}
			ml_birds.Clear();
		}
	}//f_clearBirds
}
