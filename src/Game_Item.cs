/*
 * Animates one puzzle piece. f_setStartData resets it and picks 1 or 2 for m_countStartRotate.
 * f_placemenPuzzle then runs a coroutine that lifts the piece, grows it, turns it in 90-degree
 * steps and settles it back. m_isCouratineGo is true while that coroutine runs, so callers can
 * ignore the piece meanwhile.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Game_Item : MonoBehaviour {
	
	[HideInInspector] public bool m_isPuzzleOnPlace;
	
	[HideInInspector] public int   m_rotationStep = 90;                               //шаг поворота

	/// <summary>
	/// Target angle of the current quarter turn. m_currentRotation below is the angle actually
	/// applied, and it steps toward this target.
	/// </summary>
	[HideInInspector] public int   m_rotationCorner;                                  //текущий угол относительно 0
 	[HideInInspector] public int   m_currentRotation;                                 //текущий угол относительно 0

	[HideInInspector] public int   m_index;
	
	[HideInInspector] public float m_scale = 1;			         		         //зачальное значение плавного увелечения размера 
	[HideInInspector] public float m_stepScale = 0.025f;		         		     //шаг изменения размера 
	[HideInInspector] public float m_waitTime = 0.03f;

	[HideInInspector] public bool  m_isCouratineGo;

	[HideInInspector] public int  m_countStartRotate;	//колличество стараторвых вращений 

	public SpriteRenderer  m_sprren;
	public SpriteRenderer  m_spark;
	public List<Sprite>    ml_spr_sparks = new List<Sprite>();



	// Use this for initialization
	void Start () {
  
	}
	
	// Update is called once per frame
	void Update () {
 
	}
	
	
	public void f_placemenPuzzle(){ StartCoroutine("c_placemenPuzzle"); }

	//анимация раскладывания пазла
	IEnumerator c_placemenPuzzle(){
 
 		m_isCouratineGo = true;

 		//подняли 
 		transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z - 0.5f);
				//scale
		while(m_scale < 1.1f){
	    	yield return new WaitForSeconds(m_waitTime);
	    	m_scale += m_stepScale;
	    	transform.localScale = new Vector3 (m_scale, m_scale, 1);
	    }

		// Because of the >= 0 test, the loop runs m_countStartRotate + 1 times, so a start count
		// of 2 gives three quarter turns and ends at -270 degrees.
		while(m_countStartRotate >= 0){                        

			m_rotationCorner -= m_rotationStep;
		    while(m_currentRotation > m_rotationCorner){
		    	yield return new WaitForSeconds(m_waitTime); 
				// At 9 degrees per step, each quarter turn takes 10 waits of m_waitTime, about 0.3
				// s.
				m_currentRotation -= 9; 
				transform.rotation =  Quaternion.Euler(new Vector3(0, 0, m_currentRotation));   
		    }

		    // At a full turn both angles go back to 0, so they stay within one revolution.
		    if(m_rotationCorner == -360){ m_rotationCorner = 0; m_currentRotation = 0;}
		     
		    m_countStartRotate--;

		}  

				//scale
		while(m_scale > 1){
	    	yield return new WaitForSeconds(m_waitTime);
	    	m_scale -= m_stepScale;
	    	transform.localScale = new Vector3 (m_scale, m_scale, 1);
	    }  
	    // Snaps to exactly 1, since the float steps can stop just off it.
	    transform.localScale = new Vector3 (1, 1, 1);
	    m_scale = 1f;

 		transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z + 0.5f);   

	    m_countStartRotate = 0;
	    m_isCouratineGo    = false;
	}
	
	//сброс данных
	public void f_setStartData(){
		
		// Stopping by name matches the string-started coroutine. Z is then set absolutely, so a
		// stop in mid-lift does not leave the 0.5 offset behind.
		StopCoroutine("c_placemenPuzzle");

		//задние плана
		transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, -0.1f);
		m_spark.sprite = null;

		m_isCouratineGo           = false;
 		m_isPuzzleOnPlace         = false;

 		// Random.Range with int bounds excludes the upper one, so this gives 1 or 2.
 		m_countStartRotate = Random.Range(1,3);  
 		m_rotationCorner   = 0;
 		m_currentRotation  = 0;
 		m_scale            = 1f;

 		transform.localScale = new Vector3 (1, 1, 1);
 		transform.rotation =  Quaternion.Euler(new Vector3(0, 0, 0));
	}
}
