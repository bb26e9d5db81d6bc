/*
 * Spawns a wave of enemies once a Player-tagged collider enters its trigger: MaxAmount1 of Enemy,
 * then MaxAmount2 of Enemy2, one every MaxTimer seconds, and then removes itself. The whole wave
 * is added up front to the EnemyAmount counter, which Sniper lowers when each one dies.
 */
using UnityEngine;

public class TwoTypesSpawn : MonoBehaviour
{
    public GameObject Enemy;
    public GameObject Enemy2;
    public GameObject EnemyRecord;
    public int MaxAmount1;
    public int MaxAmount2;
    private int Amount;
    public float MaxTimer;
    private float Timer;
    public float ScaleX;
    public bool Begin;
    private bool Counted;
    // Start is called before the first frame update
    void Start()
    {
        Timer = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (Begin)
        {
            if (!Counted)
            {
                // Counted makes this addition happen only once, even though Begin stays true on
                // every later frame.
                EnemyRecord.GetComponent<EnemyAmount>().Amount = EnemyRecord.GetComponent<EnemyAmount>().Amount + MaxAmount1 + MaxAmount2;
                Counted = true;
            }
            // Timer starts at 0, so the first enemy appears at once. With amounts 2 and 1 and
            // MaxTimer 3, spawns come at 0, 3 and 6 seconds, and the spawner is destroyed at 9.
            Timer -= Time.deltaTime;
            if (Timer <= 0)
            {
                if (Amount < MaxAmount1)
                {
                    GameObject.Instantiate(Enemy, transform.position, Quaternion.identity).transform.localScale = new Vector3(ScaleX,1,1);
                    Timer = MaxTimer;
                    Amount++;
                }
                else if (Amount >= MaxAmount1 && Amount < MaxAmount1 + MaxAmount2)
                {
                    GameObject.Instantiate(Enemy2, transform.position, Quaternion.identity).transform.localScale = new Vector3(ScaleX, 1, 1);
                    Timer = MaxTimer;
                    Amount++;
                }
                else
                {
                    Destroy(gameObject);
                }
                
            }
        }
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.CompareTag("Player"))
        {
            Begin = true;
        }
    }
}
