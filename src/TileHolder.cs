using UnityEngine;

public class TileHolder : MonoBehaviour {

    /// <summary>
    /// Tile reference and row index, set by other code or the Inspector.
    /// </summary>
    public GameObject tile;
    public int rowID;
	void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
	}
}
