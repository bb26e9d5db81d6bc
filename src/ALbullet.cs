using UnityEngine;

public class ALbullet : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Destroy(gameObject,5f);//子弹5秒后销毁
    }

    // Update is called once per frame
    void Update()
    {
        //子弹飞行
        transform.position += transform.up * 24 * Time.deltaTime;
    }

    //碰撞到地面、近战攻击或玩家之后被销毁
    private void OnTriggerEnter2D(Collider2D other) {
        // Unlike AshSlash, these bullets are also stopped by the ground.
        if (other.gameObject.CompareTag("Ground") || other.gameObject.CompareTag("Melee") || other.gameObject.CompareTag("Player"))
        {
            Destroy(gameObject);
        }
    }
}
