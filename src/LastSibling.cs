using UnityEngine;

public class LastSibling : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

        // Held back while the mouse button is down, so a dragged element keeps its draw order
        // until release.
        if (Input.GetMouseButton(0) == false)
        {
            transform.SetAsLastSibling();
        }
	}
}
