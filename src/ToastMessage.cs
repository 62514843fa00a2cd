/*
 * Animates one spawned toast. It fades the text and its background in over the first second and
 * out over the last second, keeps itself drawn on top, and destroys its object three seconds after
 * Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToastMessage : MonoBehaviour
{
    public Text text;
    public Image image;
    float startTime;
    float fadeTime = 1;
    float spawnTime = 3f;
    float padding = 50;

    void Start()
    {
        startTime = Time.time;
    }

    void Update()
    {
        if (Time.time > startTime + spawnTime)
        {
            Destroy(gameObject);
        }

        transform.SetAsLastSibling();

        if (Time.time < startTime + fadeTime)
        {
            // Fade-in fraction. At 0.5 s after start, t is 0.5, so the text alpha is 0.5 and the
            // background alpha is 0.25. The background always stays at half the text's alpha.
            float t = (Time.time - startTime) / fadeTime;
            image.GetComponent<Image>().color = new Color(1, 1, 1, t / 2);
            text.color = new Color(1, 1, 1, t);
        }

        if (Time.time > startTime + (spawnTime - fadeTime))
        {
            // Fade-out fraction measured from 2 s. At 2.5 s, t is 0.5, so the text alpha drops to
            // 0.5.
            float t = (Time.time - (startTime + (spawnTime - fadeTime))) / fadeTime;
            image.GetComponent<Image>().color = new Color(1, 1, 1, (1 - t) / 2);
            text.color = new Color(1, 1, 1, (1 - t));
        }
    }

    public void setMessage(string msg)
    {
        text.text = msg;
        // Sizes the background to the text's preferred width plus 50, with a fixed height of 100.
        image.rectTransform.sizeDelta = new Vector2(text.preferredWidth + 50f, 100);
        Debug.Log(text.preferredWidth);
    }

}
