/*
 * Gives each UI text and button sprite by key for the current language, set elsewhere through
 * activeLanguage. An unknown key is logged with its stack trace and gives an empty string for text
 * or null for a sprite, so callers never get an exception.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public enum Language
{
    En,
    Ru
}

public class Localizator
{
    /// <summary>
    /// Starts as En, the first enum value, until some script assigns it.
    /// </summary>
    public static Language activeLanguage;

    /// <summary>
    /// Both languages need the same keys; a key missing from one of them gives an empty string
    /// while that language is active.
    /// </summary>
    private static Dictionary<Language, Dictionary<string, string>> _localizedTexts = new Dictionary<Language, Dictionary<string, string>>()
    {
        {
            Language.Ru, new Dictionary<string, string>()
            {
                {"start", "СТАРТ"},
                {"more", "БОЛЬШЕ ИГР"},
                {"watch_ad", "Хотите посмотреть видео рекламу чтобы открыть?"},
                {"yes", "ДА"},
                {"no", "НЕТ"},
                {"tutorial", "Нажми на шарик и проведи его до финиша!"},
            }
        },
        {
            Language.En, new Dictionary<string, string>()
            {
                {"start", "START"},
                {"more", "MORE GAMES"},
                {"watch_ad", "Want to watch video ads to open?"},
                {"yes", "YES"},
                {"no", "NO"},
                {"tutorial", "Push on the ball and escort him to the finish line!"},
            }
        },
    };

    /// <summary>
    /// These sprites are loaded from Resources when the class is first used, for both languages,
    /// rather than on each request; a missing asset is stored as null.
    /// </summary>
    private static Dictionary<Language, Dictionary<string, Sprite>> _localizedSprites =
        new Dictionary<Language, Dictionary<string, Sprite>>()
    {
        {
            Language.Ru, new Dictionary<string, Sprite>()
            {
                {"play_btn", Resources.Load<Sprite>("Image/btn_start_ru")},
                {"more_games_btn", Resources.Load<Sprite>("Image/btn_more_games_ru")}
            }
        },
        {
            Language.En, new Dictionary<string, Sprite>()
            {
                {"play_btn", Resources.Load<Sprite>("Image/btn_start")},
                {"more_games_btn", Resources.Load<Sprite>("Image/btn_more_games")}
            }
        }
    };

    public static string GetTextValue(string key)
    {
        string result = String.Empty;
        
        try
        {
            // An unknown language or key throws KeyNotFoundException, which is caught, so
            // GetTextValue("exit") logs and returns String.Empty.
            result = _localizedTexts[activeLanguage][key];
        }
        catch (Exception e)
        {
            Debug.Log(e.StackTrace);
        }

        return result;
    }

    public static Sprite GetSpriteValue(string key)
    {
        try
        {
            // Returns the stored sprite, which may itself be null when the asset failed to load.
            return _localizedSprites[activeLanguage][key];
        }
        catch (Exception e)
        {
            Debug.Log(e.StackTrace);
        }

        return null;
    }
}
