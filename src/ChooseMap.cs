/*
 * Builds a horizontal strip of map thumbnails under obj_scroll, lets the user drag and snap it,
 * and picks a map. Start fills ml_date_list and then calls f_createMaps, which instantiates one
 * obj_map per open map, places or hides the lock item, and writes tomorrow's date onto digit
 * sprites. Update is gated by isNextGo and isCouratineGo. It handles three inputs: a press
 * raycasts for a map, a touch drag moves the strip with resistance past its ends, and a release
 * either starts clickButton for a tapped map or starts continueMoving to snap the strip.
 * f_chooseNextLevel scrolls to a map and presses it automatically. Both the tap path and
 * f_chooseNextLevel end by changing location to the game scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class ChooseMap : MonoBehaviour {

    
    public Audio mc_audio;
    public View mc_view;
    public DB mc_db;

    public GameObject obj_map;
    public Transform obj_scroll;
    public Transform m_lock_item;

    [HideInInspector]
    public List<Map_ch_m> ml_Map_ch_m_maps = new List<Map_ch_m>();
    
    public List<Sprite> ml_numbers = new List<Sprite>();
    public List<SpriteRenderer> ml_days = new List<SpriteRenderer>();
    public List<SpriteRenderer> ml_month = new List<SpriteRenderer>();
    public List<SpriteRenderer> ml_years = new List<SpriteRenderer>();

    /// <summary>
    /// Ordered day, month, year to match the three fields that setTimeOnLock splits out of the date
    /// string.
    /// </summary>
    private List<List<SpriteRenderer>> ml_date_list = new List<List<SpriteRenderer>>();

    /// <summary>
    /// True from a press on a map until release, or until a drag moves that map more than 0.02
    /// units, so only a near-still tap selects a map.
    /// </summary>
    private bool m_mapIsCleacked;
    private Map_ch_m mc_map;
    /// <summary>
    /// World x of the tapped map at press time, used to detect whether the finger has dragged it
    /// away.
    /// </summary>
    private float m_coord;

    
    private float m_LeftPosition;
    /// <summary>
    /// Most negative strip position allowed; with 4 open maps it is -1.7 * 3 = -5.1.
    /// </summary>
    private float m_RightPosition;
    private float m_step_x_for_create_map = 1.7f;

    /// <summary>
    /// Start and target x for the moving coroutines. They are set by Update and f_chooseNextLevel,
    /// and f_allAgain also snaps the strip to x_finish.
    /// </summary>
    private float x_begin, x_finish;

    [HideInInspector]
    public bool isCouratineGo;
    [HideInInspector]
    public bool isNextGo;

    /// <summary>
    /// Horizontal touch delta in pixels from the last move. It is reset on each press and read on
    /// release as a fling (above 1 or below -1).
    /// </summary>
    private float m_X_deltaPosition;
    /// <summary>
    /// Drag damping factor, 1 inside the bounds and smaller past either end.
    /// </summary>
    private float m_delta_moving_K = 1;

    private Ray m_ray;
    private RaycastHit m_hit;

    private Touch touch;
    /// <summary>
    /// Offset between the finger's world x and the strip at press time, so the strip keeps its
    /// place under the finger while dragging.
    /// </summary>
    private float m_delta_position;
    private float m_delta_moving;

	// Use this for initialization
	void Start () {

        ml_date_list.Add(ml_days);
        ml_date_list.Add(ml_month);
        ml_date_list.Add(ml_years);

        f_createMaps();
	}
	
	// Update is called once per frame
	void Update () {


        if (!isNextGo)
        {
            if (!isCouratineGo)
            {
                if (Input.GetMouseButtonDown(0))
                {
                    // Stops any running snap so the new press takes over the strip.
                    StopCoroutine("continueMoving");

                    m_ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                    m_X_deltaPosition = 0;
                    m_delta_position = Camera.main.ScreenToWorldPoint(Input.mousePosition).x - obj_scroll.localPosition.x;

                    // Map_ch_m enables its collider only near the centre, so this raycast can only
                    // hit the centred map.
                    if (Physics.Raycast(m_ray, out m_hit, 10))
                    {
                        if (m_hit.collider.CompareTag("obj_map"))
                        {
                            if (!isCouratineGo)
                            {
                                m_mapIsCleacked = true;

                                mc_map = m_hit.collider.GetComponent<Map_ch_m>();

                                m_coord = mc_map.transform.position.x;
                            }
                        }
                    }
                }

                // когда отпускаем нажатие
                else if (Input.GetMouseButtonUp(0))
                {
                    if (m_mapIsCleacked)
                    {
                        m_mapIsCleacked = false;
                        // The map index is stored on release even when that map's own press
                        // animation is already running and no new one starts.
                        mc_db.m_map = mc_map.m_index;
                        if (mc_map.isUpdateRunning)
                        {
                            StartCoroutine("clickButton");
                        }
                    }

                                                                        // выха за границы
                    else if (obj_scroll.localPosition.x > 0)            // очень левый обьект
                    {
                        // A strip dragged past 0 springs back to m_LeftPosition at normal speed.
                        m_delta_moving_K = 1;
                        x_begin = obj_scroll.localPosition.x;
                        x_finish = m_LeftPosition;
                        StartCoroutine("continueMoving");
                    }
                    else if (obj_scroll.localPosition.x < m_RightPosition)      // очень правый обьект
                    {
                        // A strip dragged past the last map springs back to m_RightPosition.
                        m_delta_moving_K = 1;
                        x_begin = obj_scroll.localPosition.x;
                        x_finish = m_RightPosition;
                        StartCoroutine("continueMoving");
                    }
                    // в границах

                    else
                    {   // BEGIN IN FINISH
                        // Casting truncates toward zero; at x = -2.6, -2.6 / 1.7 = -1.53 gives -1,
                        // meaning map 1 sits at -1.7.
                        int _counter = (int)(obj_scroll.localPosition.x / m_step_x_for_create_map);
                        x_begin = obj_scroll.localPosition.x;
                        // A right fling snaps toward the lower index, for example from -2.6 to 1.7
                        // * -1 = -1.7.
                        if (m_X_deltaPosition > 1)
                        {
                            x_finish = m_step_x_for_create_map * _counter;
                        }
                        else if(m_X_deltaPosition < -1)
                        {
                            // A left fling goes one map further unless the last open map is
                            // already reached. With 4 open maps and x = -2.6, 1 < 3, so the target
                            // is 1.7 * -2 = -3.4.
                            if ((_counter*-1) < (mc_db.m_open_maps - 1))
                            {
                                x_finish = m_step_x_for_create_map * (_counter - 1);
                            }
                            else
                            {
                                x_finish = m_step_x_for_create_map * _counter;
                            }
                        }
                        else
                        {
                            // With no fling, the remainder past the lower map decides. At -2.6 it
                            // is -0.9, below -0.85, so the strip goes to -3.4; at -2.4 it is -0.7,
                            // so the strip returns to -1.7.
                            float _step = obj_scroll.localPosition.x - m_step_x_for_create_map * _counter;
                            if (_step < (-1)*m_step_x_for_create_map/2)
                            {
                                if ((_counter * -1) < (mc_db.m_open_maps - 1))
                                {
                                    _step = m_step_x_for_create_map * (_counter - 1);
                                }
                                else
                                {
                                    _step = m_step_x_for_create_map * _counter;
                                }
                            }
                            else
                            {
                                _step = m_step_x_for_create_map * _counter;
                            }
                            x_finish = _step;
                        }

                        StartCoroutine("continueMoving");
                    }
                }
                else if (Input.touchCount > 0)
                {
                    touch = Input.touches[0];

                    if (touch.phase == TouchPhase.Moved)
                    {

                        if (m_mapIsCleacked)
                        {
                            // Moving that map beyond 0.02 units from its press position turns the
                            // tap into a drag, so releasing will snap instead of select.
                            if (mc_map.transform.position.x - m_coord > 0.02 || mc_map.transform.position.x - m_coord < -0.02)
                            {
                                m_mapIsCleacked = false;
                            }
                        }

                        // Distance between the finger's world x, less the grab offset, and the
                        // strip's current position; this is how far the strip must move to follow.
                        m_delta_moving = Camera.main.ScreenToWorldPoint(touch.position).x - m_delta_position - obj_scroll.position.x;
                        m_X_deltaPosition = touch.deltaPosition.x;

                        if (obj_scroll.localPosition.x > 0)
                        {
                            // Past the left end the drag is damped: at x = 0.3, K = 0.7, so the
                            // strip follows at 70%.
                            m_delta_moving_K = 1 - obj_scroll.localPosition.x;
                        }
                        else if (obj_scroll.localPosition.x < m_RightPosition)
                        {
                            // The same damping past the right end: 0.3 units beyond
                            // m_RightPosition gives K = 0.7.
                            m_delta_moving_K = 1 + (obj_scroll.localPosition.x - m_RightPosition);
                        }
                        else
                        {
                            m_delta_moving_K = 1;
                        }

                        obj_scroll.localPosition = new Vector3(obj_scroll.localPosition.x + m_delta_moving * m_delta_moving_K, obj_scroll.localPosition.y, obj_scroll.localPosition.z);
                    }
                }
            }
        }
	}
    
    /// <summary>
    /// Map i is placed at local x i * 1.7 and z -0.2, takes sprite ml_spr_maps[i] and index i. Its
    /// list position therefore equals its index, and ml_Map_ch_m_maps[mc_db.m_map] finds it later.
    /// </summary>
    private void f_createMaps()
    {
        Map_ch_m _map_controller = null;
        float _positionX = 0;
        float _positionY = 0;
        float _positionZ = -0.2f;

        for (int i = 0; i < mc_db.m_open_maps; i++)
        {
            GameObject _map = Instantiate(obj_map, Vector3.zero, Quaternion.identity) as GameObject;
            _map.transform.parent = obj_scroll;
            _map.transform.localPosition = new Vector3(_positionX, _positionY, _positionZ);
            _map_controller = _map.GetComponent<Map_ch_m>();

            // add list
            ml_Map_ch_m_maps.Add(_map.GetComponent<Map_ch_m>());

            _map_controller.m_sprite_render.sprite = mc_db.ml_spr_maps[i];

            _map_controller.m_index = i;

            _positionX += m_step_x_for_create_map;
        }

        // The lock is shown one step after the last open map, raised 0.08, only while more map
        // sprites exist than open maps.
        if (mc_db.m_open_maps < mc_db.ml_spr_maps.Count)
        {
            m_lock_item.localPosition = new Vector3(_positionX, _positionY + 0.08f, _positionZ);
        }
        else
        {
            m_lock_item.gameObject.SetActive(false);
        }

        // Relies on ml_date_list having been filled in Start before f_createMaps runs.
        setTimeOnLock();
        
        // Putting the strip here centres the last open map, since map i sits at i * 1.7 inside the
        // strip.
        m_RightPosition = -m_step_x_for_create_map * (mc_db.m_open_maps-1);
    }

    /// <summary>
    /// Moves the strip 0.09 every 0.02 s for the truncated number of whole steps, then sets
    /// x_finish exactly. For example, a delta of -0.8 gives -8.9, truncated to -8 and negated to 8
    /// steps, and the final assignment covers the remaining 0.08.
    /// </summary>
    IEnumerator continueMoving()
    {
        isCouratineGo = true;

        float _counter = 0;
        float delta_x = x_finish - x_begin;
        int _num = (int)(delta_x / 0.09f);

        float _step = 0;
        if (delta_x > 0)
        {
            _step = 0.09f;
        }
        else
        {
            _step = -0.09f;
            _num *= -1;
        }

        while (_counter < _num)
        {
            yield return new WaitForSeconds(0.02f);
            _counter++;

            obj_scroll.position = new Vector3(obj_scroll.position.x + _step, obj_scroll.localPosition.y, obj_scroll.localPosition.z);
        }

        obj_scroll.position = new Vector3(x_finish, obj_scroll.localPosition.y, obj_scroll.localPosition.z);

        isCouratineGo = false;
    }

    /// <summary>
    /// The map's own distance scaling is switched off so it cannot overwrite the press animation.
    /// It is switched back on before the location changes.
    /// </summary>
    IEnumerator clickButton()
    {
        isCouratineGo = true;

        mc_map.isUpdateRunning = false;
        float _currentScale = mc_map.transform.localScale.x;
        float _scale = _currentScale;
        float _stepScale = 0.025f;
        float _waitTime = 0.05f;

        mc_audio.f_playMusic(Audio.clip_click_buttonMainMenu);

        while (_scale > _currentScale*0.95f)
        {
            yield return new WaitForSeconds(_waitTime);
            _scale -= _stepScale;
            mc_map.transform.localScale = new Vector3(_scale, _scale, 1);
        }

        while (_scale < _currentScale)
        {
            yield return new WaitForSeconds(_waitTime);
            _scale += _stepScale;
            mc_map.transform.localScale = new Vector3(_scale, _scale, 1);
        }

        yield return new WaitForSeconds(0.15f);

        mc_map.isUpdateRunning = true;

        mc_view.f_changeLocation(Enums.scene_Game);

        isCouratineGo = false;
    }

    /// <summary>
    /// Re-enables scaling on every map, shows the baby marker only in child mode at level
    /// Enums.choose_level_2_2, and puts the strip back at the last snap target.
    /// </summary>
    public void f_allAgain()
    {
        isCouratineGo = false;
        isNextGo = false;

 
        if (ml_Map_ch_m_maps.Count > 0)
        {
            for (int i = 0; i < ml_Map_ch_m_maps.Count; i++)
            {
                ml_Map_ch_m_maps[i].isUpdateRunning = true;

                if(mc_db.m_isChildMode && mc_db.m_level == Enums.choose_level_2_2)
                {
                    ml_Map_ch_m_maps[i].obj_baby.SetActive(true);
                }
                else
                {
                    ml_Map_ch_m_maps[i].obj_baby.SetActive(false);
                }
            }
        }
        obj_scroll.position = new Vector3(x_finish, obj_scroll.localPosition.y, obj_scroll.localPosition.z);
    }

    /// <summary>
    /// Expects mc_db.m_map to hold the target index. The start is the previous map's position; for
    /// index 0 it is the last open map, so the strip sweeps back to the start. For example, m_map 2
    /// gives -1.7 to -3.4, and m_map 0 with 4 open maps gives -5.1 to 0.
    /// </summary>
    public void f_chooseNextLevel()
    {
        if (mc_db.m_map != 0)
        {
            x_begin = -m_step_x_for_create_map * (mc_db.m_map - 1);
            x_finish = -m_step_x_for_create_map * mc_db.m_map;
        }
        else
        {
            x_begin = -m_step_x_for_create_map * (mc_db.m_open_maps - 1);
            x_finish = -m_step_x_for_create_map * mc_db.m_map;
        }

        StartCoroutine("c_chooseNextLevel");
    }

    IEnumerator c_chooseNextLevel()
    {
        isNextGo = true;
        float _counter = 0;
        float _speed = 0.05f;
        // The sweep back to map 0 runs faster and freezes distance scaling on every map, so maps
        // passing the centre do not grow. The last map is reset to scale 1 first.
        if (mc_db.m_map == 0)
        {
            _speed = 0.17f;
            for(int i = 0; i < ml_Map_ch_m_maps.Count; i++)
            {
                ml_Map_ch_m_maps[i].isUpdateRunning = false;
            }
            ml_Map_ch_m_maps[ml_Map_ch_m_maps.Count - 1].m_transform.localScale = Vector3.one;                
        }
        float delta_x = x_finish - x_begin;
        // Step count is computed from x_begin and x_finish, not from the strip's current position;
        // the final assignment then lands exactly on x_finish.
        int _num = (int)(delta_x / _speed);

        float _step = 0;
        if (delta_x > 0)
        {
            _step = _speed;
        }
        else
        {
            _step = -1*_speed;
            _num *= -1;
        }

        while (_counter < _num)
        {
            yield return new WaitForSeconds(0.02f);
            _counter++;

            obj_scroll.position = new Vector3(obj_scroll.position.x + _step, obj_scroll.localPosition.y, obj_scroll.localPosition.z);
        }

        obj_scroll.position = new Vector3(x_finish, obj_scroll.localPosition.y, obj_scroll.localPosition.z);
        if (mc_db.m_map == 0)
        {
            for (int i = 0; i < ml_Map_ch_m_maps.Count; i++)
            {
                ml_Map_ch_m_maps[i].isUpdateRunning = true;
            }
        }

        // section clack
        yield return new WaitForSeconds(0.4f);
        // After a 0.4 s pause the target map gets the same press animation as a manual tap, then
        // the game scene loads.
        ml_Map_ch_m_maps[mc_db.m_map].isUpdateRunning = false;
        float _currentScale = ml_Map_ch_m_maps[mc_db.m_map].transform.localScale.x;
        float _scale = _currentScale;
        float _stepScale = 0.025f;
        float _waitTime = 0.05f;

        mc_audio.f_playMusic(Audio.clip_click_buttonMainMenu);

        while (_scale > _currentScale * 0.95f)
        {
            yield return new WaitForSeconds(_waitTime);
            _scale -= _stepScale;
            ml_Map_ch_m_maps[mc_db.m_map].transform.localScale = new Vector3(_scale, _scale, 1);
        }

        while (_scale < _currentScale)
        {
            yield return new WaitForSeconds(_waitTime);
            _scale += _stepScale;
            ml_Map_ch_m_maps[mc_db.m_map].transform.localScale = new Vector3(_scale, _scale, 1);
        }

        yield return new WaitForSeconds(0.15f);

        ml_Map_ch_m_maps[mc_db.m_map].isUpdateRunning = true;

        mc_view.f_changeLocation(Enums.scene_Game);

        isNextGo = false;
    }

    private void setTimeOnLock()
    {
        // geting day (dd.MM.yy);
        System.DateTime _time = System.DateTime.Now;
        // Tomorrow's date as two-digit day, month and year separated by dots, so each of the three
        // parts has exactly two digit characters.
        string _answer = _time.AddDays(1).ToString("dd.MM.yy");

        string[] day;
        day = _answer.Split('.');

        for (int i = 0; i < 3; i++)
        {
            for (int k = 0; k < 2; k++)
            {
                // Each digit character is parsed and used as an index into ml_numbers, so
                // ml_numbers is indexed by digit value.
                ml_date_list[i][k].sprite = returnSprite(day[i][k].ToString());
            }
        }
       
    }

    private Sprite returnSprite(string _num)
    {
        int num = int.Parse(_num);
        return ml_numbers[num];
    }

    /// <summary>
    /// Applies the same baby-marker rule as f_allAgain without touching scaling or the strip.
    /// </summary>
    public void f_child()
    {
        if (ml_Map_ch_m_maps.Count > 0)
        {
            for (int i = 0; i < ml_Map_ch_m_maps.Count; i++)
            {
                if (mc_db.m_isChildMode && mc_db.m_level == Enums.choose_level_2_2)
                {
                    ml_Map_ch_m_maps[i].obj_baby.SetActive(true);
                }
                else
                {
                    ml_Map_ch_m_maps[i].obj_baby.SetActive(false);
                }
            }
        }
    }
}
