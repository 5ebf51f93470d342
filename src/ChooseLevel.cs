/*
 * Handles taps on the level-choice items. A press runs a raycast of up to 10 units for a collider
 * tagged "obj_choose_level", remembers that item, and for indices below 3 stores the index as
 * mc_db.m_level. The matching release starts clickButton, which plays a sound and briefly shrinks
 * and restores the item, then either changes location to the map choice or flips child mode
 * through f_turn. isCouratineGo blocks new presses while that animation runs, and f_allAgain
 * clears it and resets every item's scale.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ChooseLevel : MonoBehaviour {

    public Audio mc_audio;
    public View mc_view;
    public DB mc_db;

    public List<ChooseLevel_Item> ml_choose_level_item = new List<ChooseLevel_Item>();
    public GameObject obj_baby;

    
    /// <summary>
    /// Set for the whole run of clickButton, so a press during the animation cannot pick another
    /// item and restart it.
    /// </summary>
    private bool isCouratineGo;
    private Ray m_ray;
    private RaycastHit m_hit;
    private ChooseLevel_Item mc_choose_level_item;
    /// <summary>
    /// Links a press to its release: it is set only when the press hit a tagged item, so a release
    /// after a press on empty space starts nothing.
    /// </summary>
    private bool isClicked;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetMouseButtonDown(0))
        {
            if (!isCouratineGo)
            {
                m_ray = Camera.main.ScreenPointToRay(Input.mousePosition);

                if (Physics.Raycast(m_ray, out m_hit, 10))
                {
                    if (m_hit.collider.CompareTag("obj_choose_level"))
                    {
                        mc_choose_level_item = m_hit.collider.GetComponent<ChooseLevel_Item>();
                        isClicked = true;

                        if (mc_choose_level_item.m_index < 3)
                        {
                            mc_db.m_level = mc_choose_level_item.m_index;
                        }
                    }
                }
            }
        }
        else if(Input.GetMouseButtonUp(0))
        {
            if(isClicked)
            {
                isClicked=false;
                StartCoroutine("clickButton");
            }
        }
	}


    IEnumerator clickButton()
    {
        isCouratineGo = true;
        // The scale dips from its current x value by about 5% in steps of 0.025 every 0.05 s, then
        // climbs back. The second loop stops once the value reaches or passes the start, so it can
        // end slightly above it.
        float _currentScale = mc_choose_level_item.m_mainObject.localScale.x;
        float _scale = _currentScale;
        float _stepScale = 0.025f;
        float _waitTime = 0.05f;

        mc_audio.f_playMusic(Audio.clip_go_game);

        while (_scale > _currentScale * 0.95f)
        {
            yield return new WaitForSeconds(_waitTime);
            _scale -= _stepScale;
            mc_choose_level_item.m_mainObject.localScale = new Vector3(_scale, _scale, 1);
        }

        while (_scale < _currentScale)
        {
            yield return new WaitForSeconds(_waitTime);
            _scale += _stepScale;
            mc_choose_level_item.m_mainObject.localScale = new Vector3(_scale, _scale, 1);
        }

        yield return new WaitForSeconds(0.15f);
        
        // The same index rule as in Update: below 3 moves to the map choice, otherwise child mode is
        // toggled.
        if (mc_choose_level_item.m_index < 3)
        {
            mc_view.f_changeLocation(Enums.scene_ChooseMap);
        }
        else
        {
            f_turn();
        }

        isCouratineGo = false;
    }

    /// <summary>
    /// Flips mc_db.m_isChildMode and keeps obj_baby's active state equal to the new value.
    /// </summary>
    private void f_turn()
    {
        if(mc_db.m_isChildMode)
        {
            mc_db.m_isChildMode = false;
            obj_baby.SetActive(false);
        }
        else
        {
            mc_db.m_isChildMode = true;
            obj_baby.SetActive(true);
        }
    }

    /// <summary>
    /// Clears the animation lock and puts every item's main object back to unit scale.
    /// </summary>
    public void f_allAgain()
    {
        isCouratineGo = false;
        if (ml_choose_level_item.Count > 0)
        {
            for (int i = 0; i < ml_choose_level_item.Count; i++)
            {
                ml_choose_level_item[i].pushUp();
            }
        }
    }
}
