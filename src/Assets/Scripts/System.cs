/*
 * Base for the menu and game systems: it cycles skins and keeps the best score in PlayerPrefs, and
 * shows a record object for a short time.
 */
using System.Collections;
using UnityEngine;

public class System_ : MonoBehaviour
{
    public void ChangeSkin()
    {
        // Cycles SkinNo through 0 to UnlokedSkins-1: with 3 unlocked, 1 becomes 2, and then 2
        // wraps to 0.
        if (PlayerPrefs.GetInt("UnlokedSkins") > PlayerPrefs.GetInt("SkinNo") + 1)
        {
            PlayerPrefs.SetInt("SkinNo", PlayerPrefs.GetInt("SkinNo") + 1);
        }
        else
        {
            PlayerPrefs.SetInt("SkinNo", 0);
        }
    }

    public void ShowRecord(GameObject record)
    {
        StartCoroutine(ShowWithDelay(record));
    }

    public void UpdateRecord(int score)
    {
        if (score > PlayerPrefs.GetInt("Record"))
        {
            PlayerPrefs.SetInt("Record", score);
        }
    }

    /// <summary>
    /// The wait runs on scaled time, so the record stays hidden no longer than 1.5 seconds of
    /// unpaused time.
    /// </summary>
    private IEnumerator ShowWithDelay(GameObject record)
    {
        record.SetActive(true);
        yield return new WaitForSeconds(1.5f);
        record.SetActive(false);
    }
}
