/*
 * Runs the dialogue after this character's defeat. Awake starts Doc, which after one second brings
 * in the Doctor object beside this one. Meanwhile each click on EB advances DialogNumber and hides
 * the portraits, and Update shows the matching portrait and line every frame. Step 9 also switches
 * the animator to State 5, and step 14 lowers the shared enemy count, then removes the Doctor and
 * this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FrostStarDefeat : MonoBehaviour
{
    public GameObject FrostHead;

    public GameObject DoctorHead;

    public GameObject NengHead;

    public GameObject MostimaHead;

    public GameObject TexasHead;
    
    public GameObject Doctor;

    public Text Dialog;

    private int DialogNumber;

    private Animator myanim;

    public Button EB;

    // Start is called before the first frame update
    void Start()
    {
        myanim = GetComponent<Animator>();
        DialogNumber = 0;
    }

    /// <summary>
    /// Awake runs before Start, so the one-second wait for the Doctor begins as soon as the object
    /// is active.
    /// </summary>
    private void Awake()
    {
        StartCoroutine(Doc());
    }

    // Update is called once per frame
    void Update()
    {
        if (EB.GetComponent<ButtonExtension>().isClick)
        {
            EB.GetComponent<ButtonExtension>().isClick = false;
            DialogNumber ++;
            AllHide();
        }
        if (DialogNumber == 1)
        {
            NengHead.SetActive(true);
            Dialog.text = "Leader！你是从哪里冒出来的?!";
        }
        if (DialogNumber == 2)
        {
            DoctorHead.SetActive(true);
            Dialog.text = "先不要在意这些细节！";
        }
        if (DialogNumber == 3)
        {
            DoctorHead.SetActive(true);
            Dialog.text = "咳咳。";
        }
        if (DialogNumber == 4)
        {
            FrostHead.SetActive(true);
            Dialog.text = "...........博士";
        }
        if (DialogNumber == 5)
        {
            DoctorHead.SetActive(true);
            Dialog.text = "霜星，自从你擅自离开之后我穿过了好多世界线，这次终于找到你了。";
        }
        if (DialogNumber == 6)
        {
            DoctorHead.SetActive(true);
            Dialog.text = "这次我不会再重复之前的错误了！是时候兑现你的承诺了，霜星。";
        }
        if (DialogNumber == 7)
        {
            FrostHead.SetActive(true);
            Dialog.text = "...........";
        }
        if (DialogNumber == 8)
        {
            DoctorHead.SetActive(true);
            Dialog.text = "加入罗德岛吧，叶莲娜！";
        }
        if (DialogNumber == 9)
        {
            FrostHead.SetActive(true);
            Dialog.text = ".....我";
            // Re-set every frame while on step 9; the animator keeps State 5 afterwards because no
            // later step changes it.
            myanim.SetInteger("State", 5);
        }
        if (DialogNumber == 10)
        {
            FrostHead.SetActive(true);
            Dialog.text = ".....我愿意加入罗德岛！";
        }
        if (DialogNumber == 11)
        {
            NengHead.SetActive(true);
            Dialog.text = "哦哦哦！完美解决！这次可以趁机让Leader给我涨点工资了(*^▽^*)";
        }
        if (DialogNumber == 12)
        {
            MostimaHead.SetActive(true);
            Dialog.text = "博士，还真是个不得了的家伙呀。";
        }
        if (DialogNumber == 13)
        {
            TexasHead.SetActive(true);
            Dialog.text = "哼。";
        }
        if (DialogNumber == 14)
        {
            // Runs only once, since this object is gone by the next frame; the shared count drops
            // by exactly one.
            GameObject.Find("EnemyAmountRecord").GetComponent<EnemyAmount>().Amount -- ;
            Destroy(Doctor);
            Destroy(gameObject);
        }
    }

    private IEnumerator Doc()
    {
        yield return new WaitForSeconds(1);
        Doctor.SetActive(true);
        // The Doctor faces opposite to this object; with a scale x of 1 it lands 3 units to the
        // right and 15 above, facing left.
        Doctor.transform.localScale = new Vector3(-transform.localScale.x, 1, 1);
        Doctor.transform.position = new Vector2(transform.position.x + 3 * transform.localScale.x, transform.position.y + 15);
    }

    /// <summary>
    /// Hides all five portraits before the next step shows one.
    /// </summary>
    private void AllHide()
    {
        FrostHead.SetActive(false);
        DoctorHead.SetActive(false);
        NengHead.SetActive(false);
        MostimaHead.SetActive(false);
        TexasHead.SetActive(false);
    }
}
