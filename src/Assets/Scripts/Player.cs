/*
 * Shared player behaviour for the menu and game scenes: it shows the skin saved in SkinNo, jumps
 * automatically, handles death and unlocks skins from the score. AutoJump and the Jump coroutine
 * use nextStep so that only one jump runs at a time, and a jump can start again after 0.2 seconds.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Player : MonoBehaviour
{
    public bool isDead;
    public float jumpStrength = 2.5f;
    public bool nextStep = true;

    #region Metode
    public void SetSkin(GameObject[] skins)
    {
        foreach (var t in skins)
        {
            t.SetActive(false);
        }
        skins[PlayerPrefs.GetInt("SkinNo")].SetActive(true);
    }

    public void AutoJump(Rigidbody2D rb)
    {
        // The body clears nextStep, so it runs at most once per call, and it jumps only while the
        // body is below y 0.
        while (nextStep && rb.transform.position.y < 0)
        {
            nextStep = false;
            StartCoroutine(Jump(rb));
        }
    }

    public void Death(AudioSource audio, GameObject deathPanel, Text score)
    {
        isDead = true;
        audio.Play();
        deathPanel.SetActive(true);
        // This freezes physics and scaled waits until SystemGame.Start sets timeScale back to 1
        // when the scene loads again.
        Time.timeScale = 0;
        score.gameObject.SetActive(false);
    }

    private IEnumerator Jump(Rigidbody2D rb)
    {
        rb.velocity = Vector2.up * jumpStrength;
        yield return new WaitForSeconds(0.2f);
        nextStep = true;
    }

    public void Skins(SystemGame canvas, GameObject[] skins)
    {
        // Unlocks at multiples of ten from twenty on: at score 30, with UnlokedSkins at 2 and more
        // than two skins, it stores 3, and that saved count stops the message from repeating while
        // the score stays at 30.
        if (canvas.score % 10 == 0 && canvas.score != 0 && canvas.score != 10
            && skins.Length > PlayerPrefs.GetInt("UnlokedSkins") && PlayerPrefs.GetInt("UnlokedSkins") < canvas.score / 10)
        {
            StartCoroutine(NewSkinMessage(canvas));
            PlayerPrefs.SetInt("UnlokedSkins", (canvas.score / 10));
        }
    }

    private IEnumerator NewSkinMessage(SystemGame canvas)
    {
        canvas.newSkinMassage.SetActive(true);
        yield return new WaitForSeconds(1.5f);
        canvas.newSkinMassage.SetActive(false);
    }
    #endregion
}
