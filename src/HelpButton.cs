using UnityEngine;

/// <summary>
/// Show and Hide are button targets for the help panel.
/// </summary>
public class HelpButton : MonoBehaviour
{
    public GameObject Help;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void Show()
    {
        Help.SetActive(true);
    }
    public void Hide()
    {
        Help.SetActive(false);
    }
}
