// Reads the player's commands from standard input, one a line, until "quit" or the end of input.
using System;

static class Program
{
    static void Main()
    {
        Host.Boot();
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            Console.Write(Host.Run(line));
    }
}
