/*
 * Returns the text of a Localization table row by id from the column named after
 * Application.systemLanguage. When that column is missing or empty, it falls back to English; for
 * example, an empty French cell on a French device returns the English text.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Texts of the Localization table, in the column of the system language, else English.
/// </summary>
public class Localization
{
    private static Localization _instance = null;
    const string defaultLanguage = "English";

    private Localization()
    {
    }

    public static Localization GetInstance()
    {
        if (_instance == null)
        {
            _instance = new Localization();
        }
        return _instance;
    }

    public string GetLocalizationLanguage(int id)
    {
        Dictionary<string, string> record = GameData.getRecord("Localization", id.ToString());
        string language = Application.systemLanguage.ToString();
        if (record.ContainsKey(language) && !string.IsNullOrEmpty(record[language]))
        {
            return record[language];
        }
        return record[defaultLanguage];
    }
}
