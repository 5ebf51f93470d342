using UnityEngine;

/// <summary>
/// A tappable difficulty entry; m_index is read by ChooseLevel, and m_mainObject is the part scaled
/// by its press animation.
/// </summary>
public class ChooseLevel_Item : MonoBehaviour {

    public int m_index;
    public Transform m_mainObject;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void pushDown()
    {
        m_mainObject.localScale = new Vector3(0.95f, 0.95f, 1);
    }

    public void pushUp()
    {
        m_mainObject.localScale = Vector3.one;
    }
}
