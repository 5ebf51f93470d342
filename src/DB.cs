/*
 * Keeps the current board size and picture, and restores unlock progress from PlayerPrefs when it
 * wakes. Progress grows by one picture on a launch that falls on a later day number than the
 * stored one. Awake also groups the inspector-assigned sprite lists into ml_spr_puzzles, indexed
 * [board size][picture][piece]. A_Game reads that table with m_level and m_map, and f_mapUp cycles
 * m_map through the unlocked pictures.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Central data holder: the chosen board size (m_level), the current picture (m_map), the saved day
/// number (m_day), and how many pictures are unlocked (m_open_maps).
/// </summary>
public class DB : MonoBehaviour {
	
	//data
	[HideInInspector]
	public int m_level;
	/// <summary>
	/// Indexes both ml_spr_maps and the second level of ml_spr_puzzles; f_mapUp keeps it below
	/// m_open_maps.
	/// </summary>
	[HideInInspector]
	public int m_map;
	/// <summary>
	/// Day number as returned by f_GetDayNow; Awake moves it forward only when it unlocks a
	/// picture.
	/// </summary>
	[HideInInspector]
	public int m_day;
	[HideInInspector]
	public int m_open_maps;
	/// <summary>
	/// Game_2_2 reads this flag to ignore clicks on pieces already in place.
	/// </summary>
	[HideInInspector]
	public bool m_isChildMode;
	
	/// <summary>
	/// Fixed reference instant from which f_GetDayNow counts whole days.
	/// </summary>
	private System.DateTime date = new System.DateTime(2014, 3, 6);

	//all images
	public List<Sprite> ml_spr_maps = new List<Sprite>();
	
	// max 19
	public List<Sprite> ml_spr_2_2_0 = new List<Sprite>();
	/// <summary>
	/// List N of each size holds picture N's piece sprites, in the row-by-row order that A_Game
	/// creates pieces.
	/// </summary>
	public List<Sprite> ml_spr_2_2_1 = new List<Sprite>();
	public List<Sprite> ml_spr_2_2_2 = new List<Sprite>();
	public List<Sprite> ml_spr_2_2_3 = new List<Sprite>();
	public List<Sprite> ml_spr_2_2_4 = new List<Sprite>();
	public List<Sprite> ml_spr_2_2_5 = new List<Sprite>();
	public List<Sprite> ml_spr_2_2_6 = new List<Sprite>();
	public List<Sprite> ml_spr_2_2_7 = new List<Sprite>();
	public List<Sprite> ml_spr_2_2_8 = new List<Sprite>();
	public List<Sprite> ml_spr_2_2_9 = new List<Sprite>();
	public List<Sprite> ml_spr_2_2_10 = new List<Sprite>();
	public List<Sprite> ml_spr_2_2_11 = new List<Sprite>();
	public List<Sprite> ml_spr_2_2_12 = new List<Sprite>();
	public List<Sprite> ml_spr_2_2_13 = new List<Sprite>();
	public List<Sprite> ml_spr_2_2_14 = new List<Sprite>();
	public List<Sprite> ml_spr_2_2_15 = new List<Sprite>();
	public List<Sprite> ml_spr_2_2_16 = new List<Sprite>();
	public List<Sprite> ml_spr_2_2_17 = new List<Sprite>();
	public List<Sprite> ml_spr_2_2_18 = new List<Sprite>();

	/// <summary>
	/// Filled in Awake so that the list index equals the picture number.
	/// </summary>
	private List<List<Sprite>> ml_spr_2_2 = new List<List<Sprite>>();

	// max 19
	public List<Sprite> ml_spr_3_3_0 = new List<Sprite>();
	public List<Sprite> ml_spr_3_3_1 = new List<Sprite>();
	public List<Sprite> ml_spr_3_3_2 = new List<Sprite>();
	public List<Sprite> ml_spr_3_3_3 = new List<Sprite>();
	public List<Sprite> ml_spr_3_3_4 = new List<Sprite>();
	public List<Sprite> ml_spr_3_3_5 = new List<Sprite>();
	public List<Sprite> ml_spr_3_3_6 = new List<Sprite>();
	public List<Sprite> ml_spr_3_3_7 = new List<Sprite>();
	public List<Sprite> ml_spr_3_3_8 = new List<Sprite>();
	public List<Sprite> ml_spr_3_3_9 = new List<Sprite>();
	public List<Sprite> ml_spr_3_3_10 = new List<Sprite>();
	public List<Sprite> ml_spr_3_3_11 = new List<Sprite>();
	public List<Sprite> ml_spr_3_3_12 = new List<Sprite>();
	public List<Sprite> ml_spr_3_3_13 = new List<Sprite>();
	public List<Sprite> ml_spr_3_3_14 = new List<Sprite>();
	public List<Sprite> ml_spr_3_3_15 = new List<Sprite>();
	public List<Sprite> ml_spr_3_3_16 = new List<Sprite>();
	public List<Sprite> ml_spr_3_3_17 = new List<Sprite>();
	public List<Sprite> ml_spr_3_3_18 = new List<Sprite>();

	private List<List<Sprite>> ml_spr_3_3 = new List<List<Sprite>>();
	
	// max 19
	public List<Sprite> ml_spr_4_4_0 = new List<Sprite>();
	public List<Sprite> ml_spr_4_4_1 = new List<Sprite>();
	public List<Sprite> ml_spr_4_4_2 = new List<Sprite>();
	public List<Sprite> ml_spr_4_4_3 = new List<Sprite>();
	public List<Sprite> ml_spr_4_4_4 = new List<Sprite>();
	public List<Sprite> ml_spr_4_4_5 = new List<Sprite>();
	public List<Sprite> ml_spr_4_4_6 = new List<Sprite>();
	public List<Sprite> ml_spr_4_4_7 = new List<Sprite>();
	public List<Sprite> ml_spr_4_4_8 = new List<Sprite>();
	public List<Sprite> ml_spr_4_4_9 = new List<Sprite>();
	public List<Sprite> ml_spr_4_4_10 = new List<Sprite>();
	public List<Sprite> ml_spr_4_4_11 = new List<Sprite>();
	public List<Sprite> ml_spr_4_4_12 = new List<Sprite>();
	public List<Sprite> ml_spr_4_4_13 = new List<Sprite>();
	public List<Sprite> ml_spr_4_4_14 = new List<Sprite>();
	public List<Sprite> ml_spr_4_4_15 = new List<Sprite>();
	public List<Sprite> ml_spr_4_4_16 = new List<Sprite>();
	public List<Sprite> ml_spr_4_4_17 = new List<Sprite>();
	public List<Sprite> ml_spr_4_4_18 = new List<Sprite>();
	
	private List<List<Sprite>> ml_spr_4_4 = new List<List<Sprite>>();

	/// <summary>
	/// Built entirely in Awake, so it is empty before Awake has run.
	/// </summary>
	[HideInInspector]
	public List<List<List<Sprite>>> ml_spr_puzzles = new List<List<List<Sprite>>>();

	//----------------------
	// Unity functions
	//----------------------

	void Awake()
	{
		// saved day
		if (PlayerPrefs.HasKey("NumSeconds")){
			// The stored value under this key is a day number, not seconds.
			m_day = PlayerPrefs.GetInt("NumSeconds");
		}else{
			m_day = f_GetDayNow();
		}

		// open maps
		if (PlayerPrefs.HasKey("NumOpenMaps")){
			m_open_maps = PlayerPrefs.GetInt("NumOpenMaps");
		}else{
			// On the first run, ten pictures start unlocked.
			m_open_maps = 10;
		}

		// At most one picture unlocks per launch, however many days have passed, and never beyond
		// ml_spr_maps.Count. When all pictures are open, m_day keeps its old value.
		if (f_GetDayNow() > m_day){
			if (m_open_maps < ml_spr_maps.Count){
				m_day = f_GetDayNow();
				m_open_maps++;
			}
		}

		// 2_2
		ml_spr_2_2.Add(ml_spr_2_2_0);
		// The Add order fixes the indexes: list N lands at index N.
		ml_spr_2_2.Add(ml_spr_2_2_1);
		ml_spr_2_2.Add(ml_spr_2_2_2);
		ml_spr_2_2.Add(ml_spr_2_2_3);
		ml_spr_2_2.Add(ml_spr_2_2_4);
		ml_spr_2_2.Add(ml_spr_2_2_5);
		ml_spr_2_2.Add(ml_spr_2_2_6);
		ml_spr_2_2.Add(ml_spr_2_2_7);
		ml_spr_2_2.Add(ml_spr_2_2_8);
		ml_spr_2_2.Add(ml_spr_2_2_9);
		ml_spr_2_2.Add(ml_spr_2_2_10);
		ml_spr_2_2.Add(ml_spr_2_2_11);
		ml_spr_2_2.Add(ml_spr_2_2_12);
		ml_spr_2_2.Add(ml_spr_2_2_13);
		ml_spr_2_2.Add(ml_spr_2_2_14);
		ml_spr_2_2.Add(ml_spr_2_2_15);
		ml_spr_2_2.Add(ml_spr_2_2_16);
		ml_spr_2_2.Add(ml_spr_2_2_17);
		ml_spr_2_2.Add(ml_spr_2_2_18);

		// 3_3
		ml_spr_3_3.Add(ml_spr_3_3_0);
		ml_spr_3_3.Add(ml_spr_3_3_1);
		ml_spr_3_3.Add(ml_spr_3_3_2);
		ml_spr_3_3.Add(ml_spr_3_3_3);
		ml_spr_3_3.Add(ml_spr_3_3_4);
		ml_spr_3_3.Add(ml_spr_3_3_5);
		ml_spr_3_3.Add(ml_spr_3_3_6);
		ml_spr_3_3.Add(ml_spr_3_3_7);
		ml_spr_3_3.Add(ml_spr_3_3_8);
		ml_spr_3_3.Add(ml_spr_3_3_9);
		ml_spr_3_3.Add(ml_spr_3_3_10);
		ml_spr_3_3.Add(ml_spr_3_3_11);
		ml_spr_3_3.Add(ml_spr_3_3_12);
		ml_spr_3_3.Add(ml_spr_3_3_13);
		ml_spr_3_3.Add(ml_spr_3_3_14);
		ml_spr_3_3.Add(ml_spr_3_3_15);
		ml_spr_3_3.Add(ml_spr_3_3_16);
		ml_spr_3_3.Add(ml_spr_3_3_17);
		ml_spr_3_3.Add(ml_spr_3_3_18);

		// 4_4
		ml_spr_4_4.Add(ml_spr_4_4_0);
		ml_spr_4_4.Add(ml_spr_4_4_1);
		ml_spr_4_4.Add(ml_spr_4_4_2);
		ml_spr_4_4.Add(ml_spr_4_4_3);
		ml_spr_4_4.Add(ml_spr_4_4_4);
		ml_spr_4_4.Add(ml_spr_4_4_5);
		ml_spr_4_4.Add(ml_spr_4_4_6);
		ml_spr_4_4.Add(ml_spr_4_4_7);
		ml_spr_4_4.Add(ml_spr_4_4_8);
		ml_spr_4_4.Add(ml_spr_4_4_9);
		ml_spr_4_4.Add(ml_spr_4_4_10);
		ml_spr_4_4.Add(ml_spr_4_4_11);
		ml_spr_4_4.Add(ml_spr_4_4_12);
		ml_spr_4_4.Add(ml_spr_4_4_13);
		ml_spr_4_4.Add(ml_spr_4_4_14);
		ml_spr_4_4.Add(ml_spr_4_4_15);
		ml_spr_4_4.Add(ml_spr_4_4_16);
		ml_spr_4_4.Add(ml_spr_4_4_17);
		ml_spr_4_4.Add(ml_spr_4_4_18);

		// Index 0 is 2×2, 1 is 3×3 and 2 is 4×4, the same values as the choose_level constants in
		// Enums.
		ml_spr_puzzles.Add(ml_spr_2_2);
		ml_spr_puzzles.Add(ml_spr_3_3);
		ml_spr_puzzles.Add(ml_spr_4_4);
	}
	
	void Start () {
		
	}
	
	void Update () {
		
	}
	
	/**
	 * next map
	 */
	public void f_mapUp(){
		// With 10 pictures open, map 9 becomes 10 and wraps to 0.
		m_map++;
		if (m_map >= m_open_maps){
			m_map = 0;
		}
	}
	
	/**
	 * number of days since the start date, on local time
	 */
	public int f_GetDayNow(){
		// Uses UTC time, and integer division truncates: 90000 seconds gives day 1.
		int _time = (int)System.DateTime.UtcNow.Subtract(date).TotalSeconds;
		return (_time / (60 * 60 * 24));
	}
}
