/*
 * Plays one background track at a time from eight AudioSources assigned in the scene, choosing the
 * track by number. Start reads the saved progress to pick the first track, BGMchange switches
 * tracks, and BGMOff toggles music while keeping the chosen number so the same track comes back.
 * The on/off choice is kept in PlayerPrefs under "BGMOff".
 */
using UnityEngine;

public class BGMControll : MonoBehaviour
{
    public AudioSource chasing;       //1
    public AudioSource shijunzhe;      //2
    public AudioSource W;     //3
    public AudioSource shuangxing;    //5
    public AudioSource xueguai;   //4
    public AudioSource youjidui;  //6
    public AudioSource RedSowrd;
    public AudioSource AiGuoZhe;
    public int BGMNumber = 1;
    bool BGMOn;



    // Start is called before the first frame update
    void Start()
    {
        // GetInt returns 0 for a missing key, so music starts on unless it was switched off
        // earlier.
        if (PlayerPrefs.GetInt("BGMOff") == 0)
        {
            BGMOn = true;
        }

        // SavePoint picks the opening track: a save point of 5 gives track 1, 10 gives track 4,
        // and 13 or more gives track 6.
        if (PlayerPrefs.GetInt("SavePoint") < 9)
        {
            BGMchange(1);
        }
        if (PlayerPrefs.GetInt("SavePoint") >= 9 && PlayerPrefs.GetInt("SavePoint") < 13)
        {
            BGMchange(4);
        }
        if (PlayerPrefs.GetInt("SavePoint") >= 13)
        {
            BGMchange(6);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void BGMchange(int number)
    {
        // The number is stored even when music is off, so BGMOff can replay it later; a number
        // outside 1 to 8 just stops every track.
        BGMNumber = number;
        if (BGMOn)
        {
            StopAllBGM();
            if (number == 1)
            {
                chasing.Play();
            }
            if (number == 2)
            {
                shijunzhe.Play();
            }
            if (number == 3)
            {
                W.Play();
            }
            if (number == 4)
            {
                xueguai.Play();
            }
            if (number == 5)
            {
                shuangxing.Play();
            }
            if (number == 6)
            {
                youjidui.Play();
            }
            if (number == 7)
            {
                RedSowrd.Play();
            }
            if (number == 8)
            {
                AiGuoZhe.Play();
            }
        }
    }

    void StopAllBGM()
    {
        chasing.Stop();
        shijunzhe.Stop();
        W.Stop();
        xueguai.Stop();
        shuangxing.Stop();
        youjidui.Stop();
        RedSowrd.Stop();
        AiGuoZhe.Stop();
    }

    public void BGMOff()
    {
        if (BGMOn)
        {
            StopAllBGM();
            PlayerPrefs.SetInt("BGMOff", 1);
            BGMOn = false;
        }
        else
        {
            PlayerPrefs.SetInt("BGMOff", 0);
            BGMOn = true;
            BGMchange(BGMNumber);
        }
    }
}
