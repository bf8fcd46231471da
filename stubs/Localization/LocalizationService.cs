// Stand-in for the localization library, not its code: texts by key from the game's
// Resources/Localization.csv (header Key and the language names, one row per key).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

public class LocalizationService
{
    static LocalizationService instance;
    readonly string[] languages;
    readonly Dictionary<string, string[]> rows = new Dictionary<string, string[]>();

    public static LocalizationService Instance => instance ??= new LocalizationService();

    // The current language's name; the first language of the file until one is set.
    public string Localization { get; set; }

    LocalizationService()
    {
        string[] lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", "Localization.csv"));
        languages = lines[0].Split(',');
        Localization = languages[1];
        foreach (string[] cells in lines.Skip(1).Where(l => l.Length > 0).Select(l => l.Split(','))) rows[cells[0]] = cells;
    }

    // An unknown key, or a language with no text for it, gives the key back.
    public string GetTextByKey(string key)
    {
        int column = Array.IndexOf(languages, Localization);
        return rows.TryGetValue(key, out string[] cells) && column > 0 && column < cells.Length ? cells[column] : key;
    }
}
