using UnityEngine;
using UnityEngine.UI;

public class Ebutton : MonoBehaviour
{
    public GameObject menu;
    public Button EB;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Toggles the menu once per click. The flag is cleared on each branch so the same click
        // does not flip it again next frame.
        if (EB.GetComponent<ButtonExtension>().isClick == true && menu.activeInHierarchy == false)
        {
            EB.GetComponent<ButtonExtension>().isClick = false;
            menu.SetActive(true);
        }
        else if (EB.GetComponent<ButtonExtension>().isClick == true && menu.activeInHierarchy == true)
        {
            EB.GetComponent<ButtonExtension>().isClick = false;
            menu.SetActive(false);
        }
    }
}
