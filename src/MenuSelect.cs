/*
 * Moves a selection through the child menu items with a vertical axis, wrapping at both ends. On
 * submit it runs the event matching the selected item. Each change sets a deselect trigger on the
 * old item's Animator and a select trigger on the new one.
 */
using UnityEngine;
using UnityEngine.Events;

public class MenuSelect : MonoBehaviour
{
    [Space]
    public string changeMenuInput = "Vertical";
    public string enterMenuInput = "Submit";

    public string selectedMenuTrigger = "On";
    public string deselectedMenuTrigger = "Off";

    public UnityEvent[] onMenuEntered = new UnityEvent[1];

    private Animator[] menuAnimators;
    private int selectedMenu = 0;

    void Awake()
    {
        // Includes inactive children; the order found sets the selection index and which
        // onMenuEntered entry runs, so the array needs one entry per Animator.
        menuAnimators = GetComponentsInChildren<Animator>(true);    
    }

    private void Update()
    {
        if (Input.GetButtonDown(changeMenuInput))
        {
            if(Input.GetAxisRaw(changeMenuInput) > 0)
            {
                ChangeMenu(0, menuAnimators.Length - 1);
            }
            else
            {
                ChangeMenu(menuAnimators.Length - 1, 0);
            }
        }
        else if (Input.GetButtonDown(enterMenuInput))
        {
            onMenuEntered[selectedMenu].Invoke();
        }
    }

    void ChangeMenu(int wrapFrom, int wrapTo)
    {
        // Axis up (wrapFrom 0) moves the index down and wraps from 0 to the last item; axis down
        // moves it up and wraps from the last item to 0.
        var step = wrapFrom == 0? -1 : 1;

        menuAnimators[selectedMenu].SetTrigger(deselectedMenuTrigger);

        if(selectedMenu == wrapFrom)
        {
            selectedMenu = wrapTo;
        }
        else
        {
            selectedMenu += step;
        }

        menuAnimators[selectedMenu].SetTrigger(selectedMenuTrigger);
    }

}
