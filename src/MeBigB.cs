/*
 * Drives a large projectile that travels along its local up axis at 3 units per second. After 2
 * seconds it bursts into a ring of bullets and removes itself; if it touches a player, the ground
 * or a melee hit first, it is destroyed without bursting.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MeBigB : MonoBehaviour
{
    private float Speed;
    private float Destory;
    public GameObject Bullet;
    // Start is called before the first frame update
    void Start()
    {
        Speed = 3;
        Destory = 2;
        StartCoroutine(Bang());
    }

    // Update is called once per frame
    void Update()
    {
        transform.position = transform.position + transform.up * Speed * Time.deltaTime;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // Destroying the object here also stops the pending Bang coroutine, so no burst follows.
        if(other.gameObject.CompareTag("Player")|| other.gameObject.CompareTag("Ground") || other.gameObject.CompareTag("Melee"))
        {
            Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// After Destory seconds (2) it spawns 12 Bullets at 0, 30, …, 330 degrees, a full ring.
    /// </summary>
    IEnumerator Bang()
    {
        yield return new WaitForSeconds(Destory);
        for(int i = 0; i < 12; i++)
        {
            Quaternion Rt = Quaternion.Euler(0, 0, 30 * i);
            Instantiate(Bullet, this.transform.position, Rt);
        }
        Destroy(this.gameObject);
    }
}
