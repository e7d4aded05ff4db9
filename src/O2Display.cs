/*
 * Fills the oxygen bar as amount / 100, so 40 fills 0.4.
 */
using UnityEngine;
using UnityEngine.UI;

public class O2Display : MonoBehaviour
{
    [SerializeField]
    private Image o2display;
    
    public void UpdateO2(float amnt){
        o2display.fillAmount = amnt / 100;
    }
    
}
