using UnityEngine;

/// <summary>
/// Flies along its up axis with no contact handler, so only the Destory timer removes it.
/// </summary>
public class BulletCantDes : MonoBehaviour
{
    public float Speed;
    public float Destory;
    // Start is called before the first frame update
    void Start()
    {
        Destroy(this.gameObject, Destory);
    }

    // Update is called once per frame
    void Update()
    {
        transform.position += transform.up * Speed*Time.deltaTime;
    }
}
