/*
 * Spins its UI element about the z axis at rotateSpeed degrees per second.
 */
using UnityEngine;
using UnityEngine.UI;

public class rotatetotate : MonoBehaviour
{

    public float rotateSpeed = 200f;

    private RectTransform rectComponent;
    private Image imageComp;
    bool up;

    void Start()
    {
        rectComponent = GetComponent<RectTransform>();

        imageComp = rectComponent.GetComponent<Image>();
        
    }

    void Update()
    {
        // At the default 200 and 50 fps, this turns 4 degrees per frame.
        float rotateAmount = rotateSpeed * Time.deltaTime;


        rectComponent.Rotate(0f, 0f, rotateAmount);

    }

  

}
