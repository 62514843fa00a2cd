/*
 * Shows an enlarged snapshot beside a card while the card's 2D collider overlaps the grid's. Each
 * frame Update hides the image, then shows it again on overlap and, while ct is zero, calls
 * TakeScreenShot, which renders the camera into a 1920x1080 texture and cuts a 150x150 sprite near
 * the card.
 */
using UnityEngine;
using UnityEngine.UI;

public class Zoom : MonoBehaviour
{
    public Camera _camera;
    public Canvas canvas;
    int resWidth = 1920;
    int resHeight = 1080;
    private Texture2D _screenShot;
    private Sprite screenImg;
    public Image img;
    public GameObject card;
    public GameObject grid;
    int ct;
    // Start is called before the first frame update
    public void Start()
    {
        ct = 0;
        img.gameObject.SetActive(false);
    }


    // Update is called once per frame
    public void Update()
    {
        img.gameObject.SetActive(false);
        if (card != null)
        {
            if (card.GetComponent<BoxCollider2D>().bounds.Intersects(grid.GetComponent<BoxCollider2D>().bounds)) {
                img.gameObject.SetActive(true);
                if (ct == 0) {
                    TakeScreenShot();
                }
            }
        }
    }

    int getVertSize(int currentCoord)
    {
        // Caps the height so that currentCoord plus the height stays at 540 or below; for example,
        // 450 gives 90.
        if (currentCoord + 150 > 540)
        {
            return (540 - currentCoord);
        }
        return 150;
    }

    public void TakeScreenShot()
    {
        // Freeing the previous texture and sprite first keeps repeated captures from piling up.
        Destroy(_screenShot);
        Destroy(screenImg);
        RenderTexture rt = new RenderTexture(resWidth, resHeight, 1);
        _camera.targetTexture = rt;
        _screenShot = new Texture2D(resWidth, resHeight, TextureFormat.RGB24, false);
        // The card and image are hidden, and the canvas is drawn through _camera, so the UI lands
        // in rt without them.
        img.gameObject.SetActive(false);
        card.gameObject.SetActive(false);
        canvas.renderMode = RenderMode.ScreenSpaceCamera;
        _camera.Render();
        img.gameObject.SetActive(true);
        card.gameObject.SetActive(true);
        canvas.renderMode = RenderMode.ScreenSpaceOverlay;
        // ReadPixels copies from the active RenderTexture, so rt must be active here.
        RenderTexture.active = rt;
        _screenShot.ReadPixels(new Rect(0, 0, resWidth, resHeight), 0, 0);
        _screenShot.Apply();
        _camera.targetTexture = null;
        RenderTexture.active = null;
        Destroy(rt);
        try
        {
            // Sprite.Create throws if this rectangle falls outside the texture; the catch then
            // hides the image.
            screenImg = Sprite.Create(_screenShot, new Rect(card.transform.localPosition.x + Screen.width / 2 - 100, card.transform.localPosition.y + Screen.height / 2 + 10, 150, 150), new Vector2(0, 0));
            img.sprite = screenImg;
            img.transform.position = card.transform.position + new Vector3(0, 150, 0);
        }
        catch { img.gameObject.SetActive(false); }
    }
}
