/*
 * Steps a pre-fight dialogue: each click on EB advances DialogNumber and hides the portraits, then
 * every frame shows the portrait and line for the current number. Nothing is shown before the
 * first click, and step 5 activates the boss and removes this object.
 */
using UnityEngine;
using UnityEngine.UI;

public class AiguozheTalk1 : MonoBehaviour
{
    public GameObject AHead;

    public GameObject DoctorHead;

    public GameObject NengHead;

    public GameObject MostimaHead;

    public GameObject TexasHead;
    
    public GameObject Doctor;

    public GameObject AiguozheBOSS;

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
            // Clearing the flag consumes the click, so one press advances exactly one line.
            EB.GetComponent<ButtonExtension>().isClick = false;
            DialogNumber ++;
            AllHide();
        }
        if (DialogNumber == 1)
        {
            AHead.SetActive(true);
            Dialog.text = "我听说，我的女儿，加入了，罗德岛。";
        }
        if (DialogNumber == 2)
        {
            AHead.SetActive(true);
            Dialog.text = "我还，没有同意。";
        }
        if (DialogNumber == 3)
        {
            AHead.SetActive(true);
            Dialog.text = "打败我，证明你们，公司的实力吧！";
        }
        if (DialogNumber == 4)
        {
            NengHead.SetActive(true);
            Dialog.text = "父女俩都不能好好听人说话吗_(:з」∠)_";
        }
        if (DialogNumber == 5)
        {
            AiguozheBOSS.SetActive(true);
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Only the two portraits this dialogue shows are hidden.
    /// </summary>
    private void AllHide()
    {
        AHead.SetActive(false);
        NengHead.SetActive(false);
    }
}
