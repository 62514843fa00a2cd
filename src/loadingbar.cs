/*
 * Loops an Image's fill from empty to full at speed per second, as a loading indicator.
 */
using UnityEngine;
using UnityEngine.UI;

public class loadingbar : MonoBehaviour
{
    private RectTransform rectComponent;
    private Image imageComp;
    public float speed;

    void Start()
    {
        rectComponent = GetComponent<RectTransform>();

        imageComp = rectComponent.GetComponent<Image>();

        imageComp.fillAmount = 0;
    }

    void Update()
    {
        // Unity clamps fillAmount to 0..1, so an overshoot lands on 1 and the next frame restarts
        // at 0.
        if (imageComp.fillAmount != 1)
        {
            imageComp.fillAmount += Time.deltaTime * speed; 
        }
        else
        {
            imageComp.fillAmount = 0;
        }
    }
}
