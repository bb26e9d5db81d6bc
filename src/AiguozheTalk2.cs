/*
 * Plays a dialogue after the fight: a click on EB, read through its ButtonExtension flag, moves
 * DialogNumber forward and hides every portrait, and Update then re-applies the portrait and text
 * for that number each frame. Steps 1 to 10 each show one line, and step 11 destroys this object,
 * ending the scene. No line appears before the first click.
 */
using UnityEngine;
using UnityEngine.UI;

public class AiguozheTalk2 : MonoBehaviour
{
    public GameObject AHead;

    public GameObject NengHead;

    public GameObject MostimaHead;

    public GameObject LapplandHead;

    public GameObject TexasHead;

    public Text Dialog;

    private int DialogNumber;

    public Button EB;

    // Start is called before the first frame update
    void Start()
    {
        DialogNumber = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (EB.GetComponent<ButtonExtension>().isClick)
        {
            // Resetting isClick here means a single click advances a single step, not one step per
            // frame.
            EB.GetComponent<ButtonExtension>().isClick = false;
            DialogNumber ++;
            AllHide();
        }
        if (DialogNumber == 1)
        {
            AHead.SetActive(true);
            Dialog.text = "但是，我还是，有些不放心。";
        }
        if (DialogNumber == 2)
        {
            AHead.SetActive(true);
            Dialog.text = "我女儿她....";
        }
        if (DialogNumber == 3)
        {
            AHead.SetActive(true);
            Dialog.text = "可以让我，和我的属下们，也到你们罗德岛，工作一段，时间吗？";
        }
        if (DialogNumber == 4)
        {
            NengHead.SetActive(true);
            Dialog.text = "当然可以啊博士大概会很高兴吧！";
        }
        if (DialogNumber == 5)
        {
            NengHead.SetActive(true);
            Dialog.text = "就是凯尔希医生那边可能需要说服一下...";
        }
        if (DialogNumber == 6)
        {
            AHead.SetActive(true);
            Dialog.text = "那好，我马上，出发！";
        }
        if (DialogNumber == 7)
        {
            NengHead.SetActive(true);
            Dialog.text = "爱国者get daze！终于可以回去休息了！ヽ(￣▽￣)ﾉ";
        }
        if (DialogNumber == 8)
        {
            MostimaHead.SetActive(true);
            Dialog.text = "回去之后吃点什么呢？";
        }
        if (DialogNumber == 9)
        {
            LapplandHead.SetActive(true);
            Dialog.text = "德克萨斯！！！回去之后我们一起去酒吧喝一点吧！你可别在我喝醉之前就先趴下了啊！哈哈哈";
        }
        if (DialogNumber == 10)
        {
            TexasHead.SetActive(true);
            Dialog.text = "......你好烦";
        }
        if (DialogNumber == 11)
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Hides all five portraits, so the next step shows only its speaker.
    /// </summary>
    private void AllHide()
    {
        AHead.SetActive(false);
        LapplandHead.SetActive(false);
        NengHead.SetActive(false);
        MostimaHead.SetActive(false);
        TexasHead.SetActive(false);
    }
}
