/*
 * Scales a map thumbnail by how close its world x is to 0 and enables its BoxCollider only when it
 * is nearly fully enlarged, so only the centred map can be tapped. isUpdateRunning lets other code
 * freeze this while it animates the scale itself.
 */
using UnityEngine;

public class Map_ch_m : MonoBehaviour {

    [HideInInspector]
    public int m_index;
    public Transform m_transform;
    public SpriteRenderer m_sprite_render;

    public GameObject obj_baby;

    [HideInInspector]
    public bool isUpdateRunning = true;
    private float m_scaleK = 1.2f;



	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (isUpdateRunning)
        {
            // Within 0.2 of the centre the scale is 1.2 minus the distance, for example 1.15 at x
            // = 0.05. Elsewhere the scale is 1.
            if (m_transform.position.x >= 0 && m_transform.position.x < 0.2f)
            {
                m_transform.localScale = new Vector3(m_scaleK - m_transform.position.x, m_scaleK - m_transform.position.x, 1);
            }
            else if (m_transform.position.x < 0 && m_transform.position.x > -0.2f)
            {
                m_transform.localScale = new Vector3(m_scaleK + m_transform.position.x, m_scaleK + m_transform.position.x, 1);
            }
            else
            {
                m_transform.localScale = new Vector3(1,1 , 1);
            }

            // The 1.19 threshold means the map must be within about 0.01 of the centre.
            if (m_transform.localScale.x > 1.19)
            {
                GetComponent<BoxCollider>().enabled = true;
            }
            else
            {
                GetComponent<BoxCollider>().enabled = false;
            }
        }
	}
}
