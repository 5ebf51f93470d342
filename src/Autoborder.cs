/*
 * Snaps this object horizontally to a screen edge at start, taking the world x of the screen's
 * left edge and mirroring it across world x = 0 for the right side.
 */
using UnityEngine;

public class Autoborder : MonoBehaviour { 

	public enum Side { Left, Right };
	public Side me_autoborder = Side.Left;

	void Start()
	{
		Vector3 MaxBorder = Camera.main.ScreenToWorldPoint(new Vector3(0, 121, 0));
		if (me_autoborder == Side.Right) {
			// Negating the left-edge x gives the right edge only when the camera is centred on
			// world x = 0.
			this.transform.position = new Vector3(-MaxBorder.x, this.transform.position.y, this.transform.position.z);
		} else {
			this.transform.position = new Vector3(MaxBorder.x, this.transform.position.y, this.transform.position.z);
		}
	}

	void Update(){}
}
