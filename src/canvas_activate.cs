using UnityEngine;

public class canvas_activate : MonoBehaviour
{
    public GameObject Canvas_Slots;
    // Start is called before the first frame update
    void OnEnable()
    {
        Debug.Log("currentTheme.key ----- :"+ SlotMachine.currentThemeKey);
        // Turns the slot canvas on each time this object is enabled.
        Canvas_Slots.SetActive(true);

    }
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
