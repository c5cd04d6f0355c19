/*
 * Game-scene UI controller: it holds the run score, which Checker triggers raise, and each frame
 * it copies that score into the live and final score texts and into the saved record. It also
 * handles restart, going to the menu, pause and resume. The player scripts use its panels and
 * texts to show death and new-skin messages.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SystemGame : System_
{
    [HideInInspector]
    public int score;
    public GameObject touchImage;
    public GameObject deathPanel;
    public GameObject pausePanel;
    public GameObject newSkinMassage;
    public Text scoreText;
    public Text finalScore;
    public Text bestScore;
    private int skinNo;

    // Start is called before the first frame update
    void Start()
    {
        scoreText.gameObject.SetActive(true);
        // Clears the timeScale of 0 that Death or Pause leaves behind before a scene reload.
        Time.timeScale = 1;
    }

    // Update is called once per frame
    void Update()
    {
        finalScore.text = score.ToString();
        scoreText.text = score.ToString();
        // Saves the record every frame, so bestScore already shows a new high score on the death
        // panel.
        UpdateRecord(score);
        bestScore.text = PlayerPrefs.GetInt("Record").ToString();
    }

    public void Restart()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void GoToMenu()
    {
        SceneManager.LoadScene(0);
    }

    public void Pause()
    {
        pausePanel.SetActive(true);
        Time.timeScale = 0;
    }

    public void Resume()
    {
        // Keeps time frozen when the game is resumed from pause after the player has died.
        if(!GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>().isDead)
        {
            Time.timeScale = 1;
        }
        pausePanel.SetActive(false);
    }
}
