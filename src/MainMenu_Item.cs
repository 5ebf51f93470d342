/*
 * Marks a main-menu button with an action index and its main transform.
 */
using UnityEngine;

public class MainMenu_Item : MonoBehaviour {
	 
	public int         m_index;   
	public Transform   m_mainObject;

	void Start () {  }

	void Update () { }   
}
