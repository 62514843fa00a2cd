using UnityEngine;
using UnityEngine.UI;

public class SimpleLoading : MonoBehaviour
{
    public float rotateSpeed = 200f;

    private RectTransform rectComponent;
    private Image imageComp;

    // Use this for initialization
    void Start()
    {
        rectComponent = GetComponent<RectTransform>();

        imageComp = rectComponent.GetComponent<Image>();
    }

    // Update is called once per frame
    void Update()
    {
        // Turns in the negative z direction, the opposite way to rotatetotate, at rotateSpeed
        // degrees per second.
        rectComponent.Rotate(0f, 0f, -(rotateSpeed * Time.deltaTime));
    }
}
