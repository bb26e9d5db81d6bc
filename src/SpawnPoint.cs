/*
 * Enemy spawner woken when the player enters its trigger. On its first active frame it adds
 * MaxAmount to the shared EnemyAmount count, then spawns one enemy at once and another every
 * MaxTimer seconds, facing by ScaleX. With MaxAmount 3 and MaxTimer 2, spawns come at 0, 2 and 4 s
 * and the spawner destroys itself at 6 s.
 */
using UnityEngine;

public class SpawnPoint : MonoBehaviour
{
    public GameObject Enemy;
    public GameObject EnemyRecord;
    public int MaxAmount;
    public float MaxTimer;
    public float ScaleX;
    public bool Begin;
    int Amount;
    float Timer;
    bool Counted;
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
            // Counted makes the total register only once.
            if (!Counted)
            {
                EnemyRecord.GetComponent<EnemyAmount>().Amount += MaxAmount;
                Counted = true;
            }

            Timer -= Time.deltaTime;
            
            if (Timer <= 0)
            {
                if (Amount < MaxAmount)
                {
                    GameObject spawned = Instantiate(Enemy, transform.position, Quaternion.identity);
                    spawned.transform.localScale = new Vector3(ScaleX, 1, 1);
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
        if (other.gameObject.CompareTag("Player"))
        {
            Begin = true;
        }
    }
}
