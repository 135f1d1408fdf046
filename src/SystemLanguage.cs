/*
 * Runs only while the FirstLaunch PlayerPrefs key is absent. It sets the localization from the
 * system language and then writes that key, so later launches skip the choice. English, Russian,
 * German, Spanish, Czech, Ukrainian, Bulgarian and Belarusian each map to the localization of the
 * same name, and any other language gets English.
 */
using UnityEngine;
using SunCubeStudio.Localization;

public class SystemLanguage : MonoBehaviour
{
    void Awake()
    {
        if (!PlayerPrefs.HasKey("FirstLaunch"))
        {
            // Compares the enum value's name as a string. For example, SystemLanguage.Russian
            // becomes "Russian", which selects the Russian localization.
            if (Application.systemLanguage.ToString() == "English")
            {
                LocalizationService.Instance.Localization = "English";
                PlayerPrefs.SetInt("FirstLaunch", 1);
            }
            else if (Application.systemLanguage.ToString() == "Russian")
            {
                LocalizationService.Instance.Localization = "Russian";
                PlayerPrefs.SetInt("FirstLaunch", 1);
            }
            else if (Application.systemLanguage.ToString() == "German")
            {
                LocalizationService.Instance.Localization = "German";
                PlayerPrefs.SetInt("FirstLaunch", 1);
            }
            else if (Application.systemLanguage.ToString() == "Spanish")
            {
                LocalizationService.Instance.Localization = "Spanish";
                PlayerPrefs.SetInt("FirstLaunch", 1);
            }
            else if (Application.systemLanguage.ToString() == "Czech")
            {
                LocalizationService.Instance.Localization = "Czech";
                PlayerPrefs.SetInt("FirstLaunch", 1);
            }
            else if (Application.systemLanguage.ToString() == "Ukrainian")
            {
                LocalizationService.Instance.Localization = "Ukrainian";
                PlayerPrefs.SetInt("FirstLaunch", 1);
            }
            else if (Application.systemLanguage.ToString() == "Bulgarian")
            {
                LocalizationService.Instance.Localization = "Bulgarian";
                PlayerPrefs.SetInt("FirstLaunch", 1);
            }
            else if (Application.systemLanguage.ToString() == "Belarusian")
            {
                LocalizationService.Instance.Localization = "Belarusian";
                PlayerPrefs.SetInt("FirstLaunch", 1);
            }
            else
            {
                // This fallback covers every language not listed, including one Unity reports as
                // Unknown. It also sets FirstLaunch, so every first launch records the key.
                LocalizationService.Instance.Localization = "English";
                PlayerPrefs.SetInt("FirstLaunch", 1);
            }
        }
    }
}
