/*
 * Unlocks and carries out checkpoint teleports. When the menu object is enabled, it shows
 * destination buttons based on the highest save point stored in PlayerPrefs. Each public method
 * moves the object named EXUSIAI to the position of a scene object whose name is Zidong followed
 * by a number.
 */
using UnityEngine;
using UnityEngine.UI;


public class TeleMenu : MonoBehaviour
{
    public GameObject StartButton;
    public GameObject ShijunButton;
    public GameObject WButton;
    public GameObject FrostButton;
    public GameObject AiButton;
    public GameObject MeButton;

    /// <summary>
    /// Runs every time the menu is activated, so the buttons reflect progress saved since it was
    /// last opened. It only ever shows buttons and never hides them. For example, MaxSavePoint 10
    /// passes the 1, 5 and 9 thresholds, which shows StartButton, ShijunButton and WButton.
    /// </summary>
    private void OnEnable()
    {
        if (PlayerPrefs.GetInt("MaxSavePoint") >= 1)
        {
            StartButton.SetActive(true);
        }
        if (PlayerPrefs.GetInt("MaxSavePoint") >= 5)
        {
            ShijunButton.SetActive(true);
        }
        if (PlayerPrefs.GetInt("MaxSavePoint") >= 9)
        {
            WButton.SetActive(true);
        }
        if (PlayerPrefs.GetInt("MaxSavePoint") >= 13)
        {
            FrostButton.SetActive(true);
        }
        if (PlayerPrefs.GetInt("MaxSavePoint") >= 17)
        {
            AiButton.SetActive(true);
        }
        if (PlayerPrefs.GetInt("MaxSavePoint") >= 17)
        {
            MeButton.SetActive(true);
        }
    }
    public void TeleStart()
    {
        GameObject.Find("EXUSIAI").transform.position = GameObject.Find("Zidong1").transform.position;
    }
    public void TeleShijun()
    {
            GameObject.Find("EXUSIAI").transform.position = GameObject.Find("Zidong5").transform.position;
    }
    public void TeleW()
    {
        GameObject.Find("EXUSIAI").transform.position = GameObject.Find("Zidong9").transform.position;
    }
    public void TeleFarest()
    {
        // Builds the target name from the stored value, so MaxSavePoint 13 finds Zidong13, the
        // furthest point reached.
        GameObject.Find("EXUSIAI").transform.position = GameObject.Find("Zidong" + PlayerPrefs.GetInt("MaxSavePoint")).transform.position;
    }
    public void TeleFrost()
    {
        GameObject.Find("EXUSIAI").transform.position = GameObject.Find("Zidong13").transform.position;
    }
    public void TeleAi()
    {
        GameObject.Find("EXUSIAI").transform.position = GameObject.Find("Zidong17").transform.position;
    }
    public void TeleMe()
    {
        GameObject.Find("EXUSIAI").transform.position = GameObject.Find("Zidong18").transform.position;
    }
}
