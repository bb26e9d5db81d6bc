using UnityEngine;
/// <summary>
/// Removes the explosion half a second after it appears.
/// </summary>
public class ExplodeVanish : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Destroy(this.gameObject, 0.5f);
    }

    // Update is called once per frame
    void Update()
    {

    }


}
