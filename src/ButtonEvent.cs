using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// UI button targets that only set flags to true. Whatever reads them has to clear them, or a press
/// stays set. GoLeft and GoRight are not set here.
/// </summary>
public class ButtonEvent : MonoBehaviour
{
    public bool Fire;
    public bool Jump;
    public bool Skill1;
    public bool Skill2;
    public bool Reload;

    public bool GoLeft;
    public bool GoRight;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void shoot()
    {
        Fire = true;
    }
    public void Ju()
    {
        Jump = true;
    }
    public void  Skill1Active()
    {
        Skill1 = true;
    }
    public void Skill2Active()
    {
        Skill2 = true;
    }
    public void Relo()
    {
        Reload = true;
    }
    
}
