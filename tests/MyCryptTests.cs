using System;
using UnityEngine;
using Vellabex;
using Xunit;

// No key is generated or computed here: activation and the re-check are tried up to their refusal
public class MyCryptTests
{
    const string m_Table = "abcdfghjkmpqrtuvwxyz23456789";
    const string m_DeviceID = "3f2a9c0b7d1e4a55";
    const string m_WrongKey = "aaaaaaaaaaaaaaaaaa";
    static Int32 m_Quits;

    static MyCryptTests()
    {
        // Subscribed once in the static constructor; the instance constructor zeroes the count for
        // each test.
        Application.quitting += () => m_Quits++;
    }

    public MyCryptTests()
    {
        // xUnit makes a new instance per test, so each test starts with no stored prefs and at
        // level 0.
        PlayerPrefs.DeleteAll();
        Application.LoadLevel(0);
        m_Quits = 0;
    }

    [Fact]
    public void RequestCodeHasThreeGroupsAndKeepsTheGameIdDigits()
    {
        MyCrypt.SetStringTable(23, m_Table);
        string code = MyCrypt.CryptLoad(m_DeviceID, "abcd234", 23);

        Assert.Matches("^[" + m_Table + "]{6}(-[" + m_Table + "]{6}){2}$", code);
        // Index 8 is the second character of group two and index 15 that of group three; game id
        // 23 puts '3' in group two and '2' in group three.
        Assert.Equal('3', code[8]);
        Assert.Equal('2', code[15]);
        Assert.Equal(code, MyCrypt.CryptLoad(m_DeviceID, "abcd234", 23));
        Assert.NotEqual(code, MyCrypt.CryptLoad("3f2a9c0b7d1e4a56", "abcd234", 23));
    }

    [Fact]
    public void KeyFormAcceptsTheAlphabetAndRefusesEachBreach()
    {
        Assert.Equal(1, MyCrypt.CheckAlphaBeta("abcdfghjkmpqrt2345", 18));
        // The first key is 17 characters long; each of the others is 18 with one character outside
        // the table.
        foreach (string key in new[] { "abcdfghjkmpqrt234", "abcdfghjkmpqrt2341", "abcdfghjkmpqrt234A",
            "abcdfghjkmpqrt234{", "abcdfghjkmpqrt234e", "abcdfghjkmpqrt234i", "abcdfghjkmpqrt234l",
            "abcdfghjkmpqrt234o", "abcdfghjkmpqrt234n", "abcdfghjkmpqrt234s" })
        {
            Assert.Equal(-1, MyCrypt.CheckAlphaBeta(key, 18));
        }
    }

    [Fact]
    public void WrongKeyIsRefusedAndNothingIsStored()
    {
        MyCrypt.SetStringTable(23, m_Table);
        MyCrypt.CryptLoad(m_DeviceID, "abcd234", 23);

        Assert.Equal(2, MyCrypt.Setting(MyCrypt.DecryptID(m_WrongKey, 23)));
        Assert.Equal(0, Application.loadedLevel);
        Assert.Equal(-1, PlayerPrefs.GetInt("_GameUniqID", -1));
        Assert.Null(PlayerPrefs.GetString("_GameAuthenID", null));
        Assert.Null(PlayerPrefs.GetString("_DevSpecID", null));
        Assert.Equal(2, PlayerPrefs.GetInt("_DebugCode", 0));

        // A refusal leaves _DebugCode at 2; IsDebugging clears it without leaving level 0.
        Assert.Equal(0, MyCrypt.IsDebugging());
        Assert.Equal(0, PlayerPrefs.GetInt("_DebugCode", -1));
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void GameRecheckQuitsWithoutActivation()
    {
        MyCryptAuthen.IsDebugging();
        Assert.Equal(-1, MyCryptAuthen.GetGameID());
        MyCryptAuthen.GetKey();
        MyCryptAuthen.GetDevSpecID();
        // With nothing stored, each of the four reads quits once.
        Assert.Equal(4, m_Quits);
    }

    [Fact]
    public void GameRecheckRefusesForgedValues()
    {
        PlayerPrefs.SetInt("_DebugCode", 3);
        PlayerPrefs.SetInt("_GameUniqID", 23);
        PlayerPrefs.SetString("_GameAuthenID", m_WrongKey);
        PlayerPrefs.SetString("_DevSpecID", "123456789");

        MyCryptAuthen.IsDebugging();
        MyCryptAuthen.SetStringTable(MyCryptAuthen.GetGameID(), m_Table);
        // The forged values get through the reads; only IsAuthen refuses, quitting once and
        // clearing _DebugCode.
        Assert.Equal(0, m_Quits);
        Assert.Equal(-1, MyCryptAuthen.IsAuthen(MyCryptAuthen.GetKey(), MyCryptAuthen.GetDevSpecID()));
        Assert.Equal(1, m_Quits);
        Assert.Equal(0, PlayerPrefs.GetInt("_DebugCode", -1));
    }
}
