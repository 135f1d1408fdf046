// Small working replacement for the localization asset (SunCubeStudio.Localization): the texts come
// from Localization.csv beside the program, a row per key and a column per language.
using System;
using System.IO;
using UnityEngine;

namespace SunCubeStudio.Localization
{
    public class LocalizationService
    {
        private static LocalizationService instance;
        private string[][] rows;

        public static LocalizationService Instance
        {
            get { return instance ?? (instance = new LocalizationService()); }
        }

        // The current language, kept in PlayerPrefs; English until set.
        public string Localization
        {
            get { return PlayerPrefs.GetString("Localization", "English"); }
            set { PlayerPrefs.SetString("Localization", value); }
        }

        // The key's text in the current language; empty where the language or the key has none.
        public string GetTextByKey(string key)
        {
            if (rows == null)
            {
                rows = Array.ConvertAll(File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Localization.csv")), line => line.Split(','));
            }
            int column = Array.IndexOf(rows[0], Localization);
            foreach (string[] row in rows)
            {
                if (row[0] == key && column > 0 && column < row.Length)
                {
                    return row[column];
                }
            }
            return string.Empty;
        }
    }
}
