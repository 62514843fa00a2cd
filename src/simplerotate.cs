using UnityEngine;
using UnityEngine.UI;

public class simplerotate : MonoBehaviour {

    public float rotateSpeed = 200f;

    private RectTransform rectComponent;
    private Image imageComp;

    private float currentvalue;

    // Use this for initialization
    void Start()
    {
        rectComponent = GetComponent<RectTransform>();

        imageComp = rectComponent.GetComponent<Image>();

    }

    // Update is called once per frame
    void Update()
    {
        // Sets the new z rotation value
        currentvalue += Time.deltaTime * rotateSpeed;
        // The int cast makes the rotation jump in 72 degree steps, five per turn. rotateSpeed is
        // steps per second, so 5 gives one turn per second.
        rectComponent.transform.rotation = Quaternion.Euler(0, 0, (-1) * 72 * (int)currentvalue);
    }
}
