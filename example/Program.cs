using System;
using UnityEngine;
using Vellabex;

// The game's part: its activation screen (level 0), then the game scene (level 1)
class Program
{
    const string m_Table = "abcdfghjkmpqrtuvwxyz23456789";

    static Int32 Main(string[] args)
    {
        if (args.Length != 3)
        {
            Console.WriteLine("usage: example <deviceId> <pinKey> <gameId>");
            return 1;
        }
        string deviceId = args[0], pinKey = args[1];
        Int32 gameId = Int32.Parse(args[2]);
        // The checks signal refusal by quitting the application, so exiting the process here keeps
        // Main from running on past a failed check.
        Application.quitting += () =>
        {
            Console.WriteLine("The game quits.");
            Environment.Exit(0);
        };

        // Activation screen
        MyCrypt.IsDebugging();
        MyCrypt.SetStringTable(gameId, m_Table);
        if (MyCrypt.CheckAlphaBeta(pinKey, 7) == -1)
        {
            Console.WriteLine("The pin key is wrong.");
            return 1;
        }
        Console.WriteLine("Request code: " + MyCrypt.CryptLoad(deviceId, pinKey, gameId));
        // A refused key leaves the level at 0, so the prompt repeats until a key is accepted.
        while (Application.loadedLevel == 0)
        {
            Console.Write("Activation key: ");
            string key = Console.ReadLine();
            // ReadLine gives null at end of input, which ends the program without activating.
            if (key == null)
            {
                Console.WriteLine();
                return 0;
            }
            if (MyCrypt.CheckAlphaBeta(key, 18) == -1)
            {
                Console.WriteLine("The key's form is wrong: 18 characters of " + m_Table + ".");
            }
            else if (MyCrypt.Setting(MyCrypt.DecryptID(key, gameId)) == 2)
            {
                Console.WriteLine("The key is wrong.");
            }
        }

        // Game scene
        MyCryptAuthen.IsDebugging();
        // The game scene reads the game id back from the library rather than from the arguments.
        MyCryptAuthen.SetStringTable(MyCryptAuthen.GetGameID(), m_Table);
        if (MyCryptAuthen.IsAuthen(MyCryptAuthen.GetKey(), MyCryptAuthen.GetDevSpecID()) == 0)
        {
            Console.WriteLine("The game runs.");
        }
        return 0;
    }
}
