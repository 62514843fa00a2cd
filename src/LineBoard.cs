using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A line of the board: its tile holders stand side by side, 35 apart, from the line's left end.
/// </summary>
public class LineBoard : MonoBehaviour {

    public GameObject tileHolderPrefab;
    public List<GameObject> tileHolder;
    public int size;

    public void Setup(int size)
    {
        this.size = size;
        tileHolder = new List<GameObject>();
        for (int i = 0; i < size; i++)
        {
            GameObject holder = Instantiate(tileHolderPrefab);
            holder.tag = "tileHolderBoard";
            holder.transform.SetParent(transform);
            holder.transform.localPosition = new Vector3(i * 35, 0, 0);
            tileHolder.Add(holder);
        }
    }

    public bool isEmpty()
    {
        foreach (GameObject holder in tileHolder)
        {
            if (holder.GetComponent<TileHolder>().tile != null)
            {
                return false;
            }
        }
        return true;
    }
}
