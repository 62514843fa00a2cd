using System;
using System.Collections.Generic;
using System.IO;
using GooglePlayGames;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives the start program as a player would: typed commands in, what the screen and the
/// stand-ins print back. Each start has its own empty saved preferences and play-services store.
/// </summary>
static class Play
{
    public static string Start(params string[] commands)
    {
        PlayerPrefs.path = Path.GetTempFileName();
        PlayGamesPlatform.storePath = Path.GetTempFileName();
        return Capture(Host.Boot) + Do(commands);
    }

    /// <summary>Starts again on the same saved preferences, as a later run of the program.</summary>
    public static string Restart(params string[] commands)
    {
        PlayerPrefs.path = PlayerPrefs.path;
        return Capture(Host.Boot) + Do(commands);
    }

    public static string Do(params string[] commands)
    {
        string output = "";
        foreach (string command in commands)
            output += Capture(() => Console.Out.Write(Host.Run(command)));
        return output;
    }

    static string Capture(Action action)
    {
        TextWriter console = Console.Out;
        var writer = new StringWriter();
        Console.SetOut(writer);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return writer.ToString();
    }

    public static GameManager Manager { get { return GameObject.FindGameObjectWithTag("manager").GetComponent<GameManager>(); } }

    /// <summary>
    /// Starts a series in room 1 with the given rounds and settings ("time", "Kat", "difficulty"),
    /// from the Menu as a player does.
    /// </summary>
    public static GameManager Game(int seed, params string[] settings)
    {
        UnityEngine.Random.InitState(seed);
        Start("click GiftOk", "click Settings");
        Do(settings);
        Do("click SettingsBack", "click Play", "click Room1");
        return Manager;
    }

    /// <summary>
    /// Lays out the player's rack: one face a slot from slot 0 ("5R", "J*" the joker, "." empty),
    /// as many faces as the rack holds tiles. The deal is random; this is how a test arranges it.
    /// </summary>
    public static void Rack(string slots)
    {
        List<GameObject> holders = Manager.handTileHolder[0];
        var tiles = new List<GameObject>();
        foreach (GameObject holder in holders)
        {
            if (holder.GetComponent<TileHolder>().tile != null)
                tiles.Add(holder.GetComponent<TileHolder>().tile);
            holder.GetComponent<TileHolder>().tile = null;
        }
        string[] faces = slots.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        int next = 0;
        for (int i = 0; i < faces.Length; i++)
        {
            if (faces[i] == ".")
                continue;
            TileScript tile = tiles[next++].GetComponent<TileScript>();
            tile.isJoker = faces[i] == "J*";
            tile.isFalseJoker = false;
            if (!tile.isJoker)
            {
                tile.number = int.Parse(faces[i].Substring(0, faces[i].Length - 1));
                tile.color = "BYRK".IndexOf(faces[i][faces[i].Length - 1]) + 1;
            }
            holders[i].GetComponent<TileHolder>().tile = tile.gameObject;
            tile.tileHolder = holders[i];
            tile.transform.position = holders[i].transform.position;
        }
        Assert.Equal(tiles.Count, next);
    }

    /// <summary>Waits, as the player does, until it is the player's turn to draw.</summary>
    public static void UntilMyDraw()
    {
        for (int i = 0; i < 60 && !(Manager.currentPlayerID == 0 && Manager.STATE == GameManager.DRAW); i++)
            Do("wait 0.5");
        Assert.Equal(GameManager.DRAW, Manager.STATE);
    }
}
