using UnityEngine;

/// <summary>
/// Spawns one Enemy1 every 5 seconds without limit, the first after 5 seconds.
/// </summary>
public class EnemySpawn : MonoBehaviour
{
    public GameObject Enemy1;
    private float Timer = 5;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        Timer -= Time.deltaTime;
        if (Timer <= 0)
        {
            GameObject.Instantiate(Enemy1, transform.position, Quaternion.identity);
            Timer = 5;
        }
    }
}
