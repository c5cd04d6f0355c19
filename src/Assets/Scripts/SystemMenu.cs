using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SystemMenu : System_
{
    public GameObject record;

    public Text recordText;

    private int recordScore;
    // Start is called before the first frame update
    void Start()
    {
        Time.timeScale = 1;
        // Read once when the menu loads, so the shown record does not change while the menu is
        // open.
        recordScore = PlayerPrefs.GetInt("Record");
    }

    // Update is called once per frame
    void Update()
    {
        recordText.text = recordScore.ToString();
    }
    public void Play()
    {
        SceneManager.LoadScene(1);
    }

    public void Record()
    {
        ShowRecord(record);
    }

    public void NextSkin()
    {
        ChangeSkin();
    }
}
