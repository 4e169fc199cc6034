/*
 * Shows an animated loading label for at least three seconds, then loads the scene named by the
 * static levelname, which other scenes set before switching here.
 */
using UnityEngine;
using System.Collections;

public class LoadingGame : MonoBehaviour
{
    public static string levelname;
    public GUIText _loadingText;
    bool loadGame;

    // Use this for initialization
	void Start ()
    {
        PlayerPrefs.SetString(MyGamePrefs.Is_NewGame, "false"); 

        // Resets time scale so the Invoke and WaitForSeconds delays here run even if the previous
        // scene left time scaled to zero.
        Time.timeScale = 1;
        Invoke("After", 3f);

        StartCoroutine("SetText","...");
	}

    void After()
    {
        loadGame = true;
    }

	// Update is called once per frame
	void Update ()
    {   
        if (levelname == null)
        {
            levelname = "Menu";
        }

        // Loads only after the 3 s delay and once the target level's data is fully streamed; a
        // null name falls back to Menu.
        if (loadGame && Application.GetStreamProgressForLevel(levelname) == 1)
        {
            Application.LoadLevel(levelname);
        }
	}

    IEnumerator SetText(string _text)
    {
        string temp = string.Empty;
        // Appends one character every 0.2 s, showing '.', '..' and '...', then starts itself again
        // to loop.
        for(int i= 0; i<_text.Length; i++)
        {
            temp = temp.Insert(i, _text[i].ToString());
            _loadingText.text = temp;
            yield return new WaitForSeconds(0.2f);
        }
        StartCoroutine("SetText","...");
    }

    public void OnSupportClick()
    {
        Debug.Log("SUPPORT CLICK");
        GameConfigs2015.Instance.sendGmailFeedback("Feedback American Sniper Assassin 3D",string.Empty);
    }
}
