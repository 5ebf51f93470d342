/*
 * Animates an object rising and spinning in fixed time steps once started, stopping on its own
 * above a height limit, with an option to speed it up and a call to destroy it.
 */
using UnityEngine;

public class Bird : MonoBehaviour
{

    [HideInInspector]
    public bool isMoving;
    /// <summary>
    /// Time gathered since the last step; it is reset to 0 on each step, so any overshoot is
    /// dropped.
    /// </summary>
    private float m_time;
    private float m_max_time = 0.05f;
    private float m_delta_Ypos = 0.0025f;
    private float m_rotation = 0;
    private float m_rotation_step = 5f;

    void Start() { }

    void Update()
    {
        if (isMoving)
        {
            m_time += Time.deltaTime;
            // With the defaults, every 0.05 s the object rises 0.0025 units and turns a further 5
            // degrees clockwise about z.
            if (m_time > m_max_time)
            {
                m_time = 0;
                m_rotation -= m_rotation_step;
                this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y + m_delta_Ypos, this.transform.position.z);
                this.transform.rotation = Quaternion.Euler(new Vector3(0, 0, m_rotation));
                // Movement stops for good once y passes 1.4; only f_startData turns it back on.
                if (this.transform.position.y > 1.4f)
                {
                    isMoving = false;
                }
            }
        }
    }

    /// <summary>
    /// Makes steps larger and more frequent. The interval shrinks by 0.02 on each call, so the
    /// first call takes it from 0.05 to 0.03.
    /// </summary>
    public void f_speedHighter()
    {
        m_delta_Ypos = 0.05f;
        m_max_time -= 0.02f;
        m_rotation_step = 15f;
    }

    public void f_startData()
    {
        isMoving = true;
    }

    public void f_destroyObj()
    {
        Object.DestroyObject(this.gameObject);
    }
}
