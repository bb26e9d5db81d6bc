/*
 * Acts as a checkpoint the player can use only while the enemy counter reads zero. Touching it
 * records its Order in PlayerPrefs as the current save point and, if higher, as the furthest
 * reached; it also shows the interaction button and picks background music by Order range. Leaving
 * the trigger hides the button and the menu.
 */
using UnityEngine;

public class SavePoint : MonoBehaviour
{
    public int Order;

    public AudioSource Save;

    public GameObject Ebutton;

    public GameObject Menu;

    public GameObject EnemyAmount;
    public GameObject BGM;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player") && EnemyAmount.GetComponent<EnemyAmount>().Amount == 0)
        {
            Save.Play();
            Ebutton.SetActive(true);
            // GetInt returns 0 for a missing key, so on the first save any positive Order becomes
            // the maximum.
            if (Order > PlayerPrefs.GetInt("MaxSavePoint"))
            {
                PlayerPrefs.SetInt("MaxSavePoint", Order);
            }
            PlayerPrefs.SetInt("SavePoint", Order);
            // Three disjoint ranges pick the track: Order below 9 uses 1, 9 through 12 uses 4, and
            // 13 and up uses 6. BGMchange is called only when the current track differs.
            if (Order < 9)
            {
                if (BGM.GetComponent<BGMControll>().BGMNumber != 1)
                {
                    BGM.GetComponent<BGMControll>().BGMchange(1);
                }
            }
            if (9 <= Order && Order < 13)
            {
                if (BGM.GetComponent<BGMControll>().BGMNumber != 4)
                {
                    BGM.GetComponent<BGMControll>().BGMchange(4);
                }
            }
            if (Order >= 13)
            {
                if (BGM.GetComponent<BGMControll>().BGMNumber != 6)
                {
                    BGM.GetComponent<BGMControll>().BGMchange(6);
                }
            }
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            Menu.SetActive(false);
            Ebutton.SetActive(false);
        }
    }
}
