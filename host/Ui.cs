// Builds scene objects in code, as the Unity editor would hold them, with blank placeholder art.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

static class Ui
{
    static Sprite blank;

    /// <summary>The blank placeholder shared by missing art.</summary>
    public static Sprite Blank
    {
        get
        {
            if (blank == null)
                blank = Placeholder();
            return blank;
        }
    }

    /// <summary>A blank placeholder of its own, for art that must tell itself apart from the rest.</summary>
    public static Sprite Placeholder()
    {
        return Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
    }

    /// <summary>The canvas, centred on the 1920 by 1080 screen at scale 1.</summary>
    public static GameObject Canvas()
    {
        var canvas = new GameObject("Canvas", typeof(RectTransform), typeof(Canvas));
        canvas.transform.position = new Vector3(Screen.width / 2, Screen.height / 2, 0);
        ((RectTransform)canvas.transform).sizeDelta = new Vector2(1920, 1080);
        return canvas;
    }

    public static GameObject Node(string name, GameObject parent, float x, float y, float width = 100, float height = 100)
    {
        var node = new GameObject(name, typeof(RectTransform));
        if (parent != null)
            node.transform.SetParent(parent.transform, false);
        node.transform.localPosition = new Vector3(x, y, 0);
        ((RectTransform)node.transform).sizeDelta = new Vector2(width, height);
        return node;
    }

    /// <summary>An inactive node: its children stand out of the scene as prefabs do.</summary>
    public static GameObject Hidden(string name, GameObject parent, float x = 0, float y = 0, float width = 100, float height = 100)
    {
        GameObject node = Node(name, parent, x, y, width, height);
        node.SetActive(false);
        return node;
    }

    public static Image Picture(string name, GameObject parent, float x, float y, float width, float height)
    {
        var image = Node(name, parent, x, y, width, height).AddComponent<Image>();
        image.sprite = Blank;
        return image;
    }

    public static Text Label(string name, GameObject parent, string text, float x = 0, float y = 0, int fontSize = 30)
    {
        var label = Node(name, parent, x, y, 200, 50).AddComponent<Text>();
        label.text = text;
        label.fontSize = fontSize;
        return label;
    }

    /// <summary>A button with an image and, as child 0, its label NAME + "Text".</summary>
    public static Button Button(string name, GameObject parent, string text, float x, float y, params UnityAction[] onClick)
    {
        Image image = Picture(name, parent, x, y, 160, 80);
        var button = image.gameObject.AddComponent<Button>();
        Label(name + "Text", image.gameObject, text);
        foreach (UnityAction call in onClick)
            button.onClick.AddListener(call);
        return button;
    }

    public static Text LabelOf(Button button)
    {
        return button.transform.GetChild(0).GetComponent<Text>();
    }

    /// <summary>A button that opens or closes a panel, as an inspector call to SetActive would.</summary>
    public static Button Toggle(string name, GameObject parent, string text, float x, float y, GameObject panel, bool active)
    {
        return Button(name, parent, text, x, y, () => panel.SetActive(active));
    }

    public static BoxCollider2D Zone(string name, GameObject parent, float x, float y, float width, float height)
    {
        var zone = Node(name, parent, x, y, width, height).AddComponent<BoxCollider2D>();
        zone.size = new Vector2(width, height);
        return zone;
    }

    /// <summary>The toast prefab: ToastMessage with its background Image and its own Text child.</summary>
    public static ToastManager Toasts(GameObject host, GameObject canvas, GameObject prefabs)
    {
        Image background = Picture("Toast", prefabs, 0, 0, 400, 100);
        var message = background.gameObject.AddComponent<ToastMessage>();
        message.image = background;
        message.text = Label("ToastText", background.gameObject, "");
        var toasts = host.AddComponent<ToastManager>();
        toasts.customToastPrefab = background.gameObject;
        toasts.canvas = canvas;
        return toasts;
    }
}
