/*
 * Handles the menu button actions: quitting, wiping save progress, pausing and resuming through
 * Time.timeScale, switching between fullscreen and windowed, and passing a music toggle on to a
 * BGMControll component.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Buttons : MonoBehaviour
{
    public GameObject PauseMenu;
    public GameObject BGMControll;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    //退出游戏
    public void ExitGame()
    {
        Application.Quit();
    }
    //清除存档
    public void ClearSaveData()
    {
        PlayerPrefs.SetInt("SavePoint", 0);
        PlayerPrefs.SetInt("MaxSavePoint", 0);
        PlayerPrefs.SetInt("Dead", 0);
        // Puts time back to normal before reloading, because timeScale stays the same across scene
        // loads, so a reload started while paused would otherwise come back frozen.
        Time.timeScale = 1f;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
    //暂停游戏
    public void PauseGame()
    {
        PauseMenu.SetActive(true);
        Time.timeScale = 0;
    }
    //继续游戏
    public void ResumeGame()
    {
        PauseMenu.SetActive(false);
        Time.timeScale = 1;
    }
    //开关全屏
    public void Full()
    {
        // If fullscreen, this switches to a 960x540 window; otherwise it switches to 1920x1080
        // fullscreen.
        if (Screen.fullScreen == true)
        {
            Screen.SetResolution(960, 540, false);
        }
        else
        {
            Screen.SetResolution(1920, 1080, true);
        }
    }
    public void BGMOn()
    {
        BGMControll.GetComponent<BGMControll>().BGMOff();
    }
}
