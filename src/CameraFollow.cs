/*
 * Each frame, keeps the camera on the player's x, 4 units above the player, at z -10, and writes
 * the Amount from EnemyAmount after a label. While Shaking is true, it adds up to 0.05 of random
 * offset on each axis.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraFollow : MonoBehaviour
{
    public GameObject Player;
    public GameObject EnemyRecorde;
    public bool Shaking;
    public Text amount;
    // Start is called before the first frame update
    void Start()
    {

    }
    // Update is called once per frame
    void Update()
    {
        amount.text = "当前房间剩余敌人：" + EnemyRecorde.GetComponent<EnemyAmount>().Amount;

        if (Shaking == false)
        {
            transform.position = new Vector3(Player.transform.position.x, Player.transform.position.y + 4, -10);
        }
        else
        {
            transform.position = new Vector3(Player.transform.position.x + Random.Range(-0.05f, 0.05f), Player.transform.position.y + 4f + Random.Range(-0.05f, 0.05f), -10);
        }
    }
}
