using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One seat at the table: its tiles, how it has opened, its turns and its points for the series.
/// </summary>
public class Player : MonoBehaviour {

    public List<GameObject> tile = new List<GameObject>();
    public bool opened;
    public bool openedPair;
    public bool opened20;
    public int turnsSinceOpen;
    public int turnsSinceStart;
    public int points;
    public GameObject lastDiscardTakenCard;
}
