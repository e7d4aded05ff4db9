/*
 * Shows a "collected/required" text, e.g. "2/5". It keeps its own tally, which changes only
 * through MonsterCollected and MonsterLost.
 */
using TMPro;
using UnityEngine;

public class MonsterCounterGUI : MonoBehaviour
{
    [SerializeField]
    private TMP_Text text;
    [SerializeField] 
    private AlienCollector alienCollector;

    int collected = 0;

    private void Start()
    {
        UpdateNum();
    }

    public void MonsterCollected()
    {
        collected++;
        UpdateNum();
    }

    public void MonsterLost()
    {
        collected--;
        UpdateNum();
    }

    void UpdateNum()
    {
        text.text = collected + "/" + alienCollector.aliensRequired;
    }

}
