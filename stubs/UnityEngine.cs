// Stand-in for the Unity engine, which no registry serves: only the members that
// src/MyCrypt.cs and the example call, enough to run the module outside the game.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // Values kept in memory for the process; empty at start (not activated)
    public static class PlayerPrefs
    {
        static Dictionary<string, Int32> m_Ints = new Dictionary<string, Int32>();
        static Dictionary<string, string> m_Strings = new Dictionary<string, string>();

        public static Int32 GetInt(string key, Int32 defaultValue)
        {
            return m_Ints.TryGetValue(key, out Int32 val) ? val : defaultValue;
        }

        public static void SetInt(string key, Int32 val)
        {
            m_Ints[key] = val;
        }

        public static string GetString(string key, string defaultValue)
        {
            return m_Strings.TryGetValue(key, out string val) ? val : defaultValue;
        }

        public static void SetString(string key, string val)
        {
            m_Strings[key] = val;
        }

        public static void DeleteAll()
        {
            m_Ints.Clear();
            m_Strings.Clear();
        }
    }

    public static class Application
    {
        // Raised by Quit; the process is not ended here
        public static event Action quitting;

        // Index of the current level, 0 at start
        public static Int32 loadedLevel { get; private set; }

        public static void LoadLevel(Int32 index)
        {
            loadedLevel = index;
        }

        public static void Quit()
        {
            quitting?.Invoke();
        }
    }

    public static class Mathf
    {
        public static Int32 Clamp(Int32 value, Int32 min, Int32 max)
        {
            return Math.Clamp(value, min, max);
        }
    }
}
