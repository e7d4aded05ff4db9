/*
 * Writes an int or float into a TextMeshPro UI label using its default string form.
 */
using UnityEngine;
using TMPro;

public class NumberToText : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI text;

    public void IntToText(int number)
    {
        text.text = number.ToString();
    }

    public void FloatToText(float number)
    {
        text.text = number.ToString();
    }
}
