/*
 * At start, fills three localized texts with the completion percentage, donuts out of 25 and
 * collectables out of 18.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Rewired;
using UnityEngine.UI;
using SunCubeStudio.Localization;

public class Statistics : MonoBehaviour
{
    public Text donuts;
    public Text collectables;
    public Text progress;

    /// <summary>
    /// The percentage uses integer math: (openLevel − 1 + donuts + collectables) × 100 / 93. For
    /// example, 10 + 12 + 6 = 28 gives 2800 / 93 = 30%.
    /// </summary>
    void Start()
    {
        //GET STATISTIC
        progress.text = LocalizationService.Instance.GetTextByKey("completed") + ": " + (SaveLoadManager.Instance.openLevel - 1 + SaveLoadManager.Instance.donuts + SaveLoadManager.Instance.colllectables) * 100 / 93 + "%";
        donuts.text = LocalizationService.Instance.GetTextByKey("donuts") + ": " + SaveLoadManager.Instance.donuts + "/25";
        collectables.text = LocalizationService.Instance.GetTextByKey("collectables") + ": " + SaveLoadManager.Instance.colllectables + "/18";
    }
}
