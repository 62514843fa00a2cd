// The start: does Unity's part. It registers the scenes, loads the Menu as Unity loads the first
// scene, and runs one frame after each typed command.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    /// <summary>A dragged tile is held this far above the pointer (TileScript.OnDrag).</summary>
    const float Held = 50;

    public static void Boot()
    {
        SceneManager.Register("Menu", MenuScene.Build);
        SceneManager.Register("Game", GameScene.Build);
        SceneManager.LoadScene("Menu");
        PlayerLoop.Frame();
        PlayerLoop.Frame();
    }

    /// <summary>Runs one command, then one frame; returns what it prints. "quit" is left to the caller.</summary>
    public static string Run(string line)
    {
        string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        string output = "";
        if (words.Length == 0)
            return output;
        try
        {
            switch (words[0])
            {
                case "click":
                    string name = line.Trim().Substring(6).Trim();
                    if (!EventSystem.Click(GameObject.Find(name)))
                        output = "nothing to click: " + name + "\n";
                    break;
                case "drag":
                    int next = 1;
                    Vector3 from = Place(words, ref next, false), to = Place(words, ref next, true);
                    if (EventSystem.BeginDrag(from) == null)
                        output = "nothing to drag there\n";
                    // The pointer moves as a hand does, a step a frame, slowing down at the end.
                    for (float left = 0.5f; left > 0.001f; left /= 2)
                    {
                        PlayerLoop.Frame();
                        EventSystem.MoveDrag(to - (to - from) * left);
                    }
                    PlayerLoop.Frame();
                    EventSystem.MoveDrag(to);
                    PlayerLoop.Frame();
                    EventSystem.EndDrag(to);
                    break;
                case "wait":
                    PlayerLoop.Run(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture));
                    break;
                case "show":
                    output = Show();
                    break;
                default:
                    output = "commands: click NAME, drag FROM TO, wait SECONDS, show, quit\n";
                    break;
            }
        }
        catch (Exception e)
        {
            output = "can't do: " + line + " (" + e.Message + ")\n";
        }
        GameObject first = FirstObject();
        PlayerLoop.Frame();
        // A scene loaded at the end of the frame starts in the next one, before the player acts.
        if (FirstObject() != first)
            PlayerLoop.Frame();
        return output;
    }

    static GameObject FirstObject()
    {
        foreach (GameObject gameObject in PlayerLoop.Objects(false))
            return gameObject;
        return null;
    }

    static GameManager Manager()
    {
        GameObject manager = GameObject.FindGameObjectWithTag("manager");
        return manager == null ? null : manager.GetComponent<GameManager>();
    }

    /// <summary>
    /// A place is "hand N", "board L S", "pile N", "bank" or an object's name; to drag from it, the
    /// pointer presses the tile that is there. As a drop target the pointer goes where the held
    /// tile covers the place: on the board, the tile's upper left part covers the slot, so that no
    /// line above and no slot to the left is under it.
    /// </summary>
    static Vector3 Place(string[] words, ref int next, bool drop)
    {
        string word = words[next++];
        GameManager manager = Manager();
        Vector3 point;
        if (word == "hand")
        {
            GameObject holder = manager.handTileHolder[0][int.Parse(words[next++])];
            GameObject tile = holder.GetComponent<TileHolder>().tile;
            point = (drop || tile == null ? holder : tile).transform.position;
        }
        else if (word == "pile")
        {
            int seat = int.Parse(words[next++]);
            List<GameObject> pile = manager.discard[seat];
            point = (drop || pile.Count == 0 ? manager.discardDraw[seat] : pile[pile.Count - 1]).transform.position;
        }
        else if (word == "bank")
            point = manager.canvas.transform.TransformPoint(manager.bankPosition);
        else if (word == "board")
        {
            GameObject line = manager.line[int.Parse(words[next++])];
            Bounds slot = line.GetComponent<LineBoard>().tileHolder[int.Parse(words[next++])].GetComponent<BoxCollider2D>().bounds;
            if (!drop)
                return slot.center;
            Vector2 held = manager.tilePrefab.GetComponent<BoxCollider2D>().size * 1.5f;
            return new Vector3(slot.center.x + slot.extents.x / 2 + held.x / 2, slot.center.y - held.y / 2 - Held, 0);
        }
        else
        {
            GameObject found = null;
            foreach (GameObject gameObject in PlayerLoop.Objects(false))
                if (found == null && gameObject.name == word)
                    found = gameObject;
            if (found == null)
                throw new ArgumentException(word);
            point = found.transform.position;
        }
        return drop ? point - new Vector3(0, Held, 0) : point;
    }

    static string Face(TileScript tile)
    {
        return tile.isJoker ? "J*" : tile.number + "BYRK".Substring(tile.color - 1, 1);
    }

    static string Face(GameObject holder)
    {
        GameObject tile = holder.GetComponent<TileHolder>().tile;
        return tile == null ? "." : Face(tile.GetComponent<TileScript>());
    }

    /// <summary>
    /// The screen as text: each active Text in hierarchy order, and in the Game scene the rack (a
    /// tile lit by the easy-mode hint ends in +), the board lines that hold tiles, the top of each
    /// discard pile and the bank.
    /// </summary>
    public static string Show()
    {
        var screen = new StringBuilder();
        foreach (GameObject gameObject in PlayerLoop.Objects(true))
        {
            Text text = gameObject.GetComponent<Text>();
            if (text != null && text.enabled && text.text.Trim() != "")
                screen.Append(gameObject.name + ": " + text.text.Replace("\n", " ") + "\n");
        }
        GameManager manager = Manager();
        if (manager == null || manager.handTileHolder == null)
            return screen.ToString();
        screen.Append("indicator: " + (manager.jokerValue + 1) + "BYRK".Substring(manager.jokerColor, 1) + "\n");
        for (int row = 0; row < 2; row++)
        {
            var slots = new List<string>();
            for (int i = 15 * row; i < 15 * row + 15; i++)
            {
                GameObject tile = manager.handTileHolder[0][i].GetComponent<TileHolder>().tile;
                bool lit = tile != null && tile.GetComponent<Image>().color.Equals(manager.highLightColor);
                slots.Add(Face(manager.handTileHolder[0][i]) + (lit ? "+" : ""));
            }
            screen.Append("rack " + row + ": " + string.Join(" ", slots) + "\n");
        }
        for (int i = 0; i < manager.line.Count; i++)
        {
            LineBoard line = manager.line[i].GetComponent<LineBoard>();
            if (line.isEmpty())
                continue;
            var slots = new List<string>();
            for (int s = 0; s < line.size; s++)
                slots.Add(Face(line.tileHolder[s]));
            screen.Append("board " + i + ": " + string.Join(" ", slots) + "\n");
        }
        for (int i = 0; i < 4; i++)
        {
            List<GameObject> pile = manager.discard[i];
            screen.Append("pile " + i + ": " + (pile.Count == 0 ? "-" : Face(pile[pile.Count - 1].GetComponent<TileScript>())) + "\n");
        }
        screen.Append("bank: " + manager.bankTile.Count + "\n");
        return screen.ToString();
    }
}
