using UnityEngine;

/// <summary>
/// Arena lock counter: the walls stay up while any counted enemy remains. Code elsewhere must
/// decrement Amount when an enemy dies.
/// </summary>
public class EnemyAmount : MonoBehaviour
{
    public int Amount = 0;
    public GameObject WallGroup;
    // Start is called before the first frame update
    void Start()
    {
        Amount = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (Amount > 0)
        {
            WallGroup.SetActive(true);
        }
        else
        {
            WallGroup.SetActive(false);
        }
    }
}
