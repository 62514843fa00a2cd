using UnityEngine;
using System.Collections.Generic;

public class PlayerHandBoard : MonoBehaviour {

    /// <summary>
    /// Tile slots for the hand, filled in the Inspector.
    /// </summary>
    public List<GameObject> tileHolder;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
