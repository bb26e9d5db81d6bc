using UnityEngine;

/// <summary>
/// Entering the room activates the boss and counts it as one enemy, which raises the arena walls.
/// The trigger destroys itself so this happens only once.
/// </summary>
public class BossRoom : MonoBehaviour
{
    
    public GameObject BOSS;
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
        if (other.gameObject.CompareTag("Player"))
        {
            BOSS.SetActive(true);
            GameObject.Find("EnemyAmountRecord").GetComponent<EnemyAmount>().Amount += 1;
            Destroy(gameObject);
        }
    }

}
