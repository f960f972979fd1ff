// Stand-in for the host program's entry (the Unity player's start): boots build index 0 and reads commands.
using System;

namespace Player
{
    /// <summary>Starts the game as the engine would: boots build index 0, then plays the typed commands on
    /// standard input, one a line, until quit or the end of the input.</summary>
    static class Program
    {
        static void Main()
        {
            Host host = new Host(Console.Out);
            host.Boot();
            string line;
            while ((line = Console.ReadLine()) != null && host.Execute(line)) { }
        }
    }
}
