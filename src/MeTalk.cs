/*
 * Steps through a short dialogue, one line for each click of EB. Update polls the click flag on
 * the button's ButtonExtension, advances DialogNumber and then shows the portrait and text for
 * that step. Steps 1 to 8 each show DoctorHead with a line of text, and step 9 destroys this
 * dialogue object.
 */
using UnityEngine;
using UnityEngine.UI;

public class MeTalk : MonoBehaviour
{
    public GameObject AHead;
    public GameObject DoctorHead;
    public GameObject NengHead;
    public GameObject MostimaHead;
    public GameObject TexasHead;
    public GameObject Doctor;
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
        // The flag is reset at once, so a single click advances exactly one step.
        if(EB.GetComponent<ButtonExtension>().isClick == true)
        {
            EB.GetComponent<ButtonExtension>().isClick = false;
            DialogNumber++;
            // Hides other portraits before the step's own portrait is shown below.
            AllHide();
        }
        // Step 0 sets nothing here, so whatever the scene shows stays until the first click.
        if (DialogNumber == 1)
        {
            DoctorHead.SetActive(true);
            Dialog.text = "你们是怎么进到这个空间来的....";
        }
        if (DialogNumber == 2)
        {
            DoctorHead.SetActive(true);
            Dialog.text = "啊！我忘了把这个地方的传送关上了(╯‵□′)╯︵┻━┻";
        }
        if (DialogNumber == 3)
        {
            DoctorHead.SetActive(true);
            Dialog.text = "BUG马上就修，马上修，不会咕，不会咕（）";
        }
        if (DialogNumber == 4)
        {
            DoctorHead.SetActive(true);
            Dialog.text = "手机版的话在做了.jpg 但是可能做出来效果不会很好_(:з」∠)_";
        }
        if (DialogNumber == 5)
        {
            DoctorHead.SetActive(true);
            Dialog.text = "鸽了这么久真的十分抱歉！";
        }
        if (DialogNumber == 6)
        {
            DoctorHead.SetActive(true);
            Dialog.text = "敬请期待我的下一个作品_(:з」∠)_";
        }
        if (DialogNumber == 7)
        {
            DoctorHead.SetActive(true);
            Dialog.text = "我还就内个....";
        }
        if (DialogNumber == 8)
        {
            DoctorHead.SetActive(true);
            Dialog.text = "我还就内个突然闪现逃走！";
        }
        // The ninth click ends the dialogue by removing this object.
        if (DialogNumber == 9)
        {
            Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// Hides only AHead and NengHead.
    /// </summary>
    void AllHide()
    {
        AHead.SetActive(false);
        NengHead.SetActive(false);
    }
}
