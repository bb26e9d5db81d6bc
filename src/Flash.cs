using UnityEngine;

/// <summary>
/// Sets this sprite to 80% opacity at start and leaves it.
/// </summary>
public class Flash : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Color New = this.transform.GetComponent<SpriteRenderer>().color;
        New.a = 0.8f;
        this.transform.GetComponent<SpriteRenderer>().color = New;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
