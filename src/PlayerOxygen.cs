/*
 * Tracks the player's oxygen. While regeneration is off it drains at lossRate per second, and
 * Regenerate starts a coroutine that refills at regenerationRate. Each change goes out through
 * onOxygenValueChanged. Reaching zero hides the arm if shown and raises onOxygenOut.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

public class PlayerOxygen : MonoBehaviour
{
    [System.Serializable]
    public class FloatEvent : UnityEvent<float> { }

    [Space]
    public float totalOxygen = 100;

    [SerializeField]
    private float currentOxygen = 100;
    [SerializeField]
    private float regenerationRate = 1;
    [SerializeField]
    private float lossRate = 1;

    [Space]
    public FloatEvent onOxygenValueChanged;
    public UnityEvent onOxygenOut;

    /// <summary>
    /// Starts true, so nothing drains and no refill runs until StopRegeneration is called.
    /// </summary>
    bool regenerationActive = true;

    private QuestManager qm;

    private void Awake() {
        qm = FindObjectOfType<QuestManager>();
    }

    private void Update()
    {
        if (!regenerationActive)
        {
            if(currentOxygen > 0)
            {
                currentOxygen -= Time.deltaTime * lossRate;

                // The value is pinned at zero, so the outer check fails on later frames and
                // onOxygenOut fires once per emptying.
                if(currentOxygen <= 0)
                {
                    if (qm.showingArm)
                    {
                        qm.ShowArm(false);
                    }
                    
                    //<PLAYER DIES>

                    currentOxygen = 0;
                    onOxygenOut.Invoke();
                }

                onOxygenValueChanged.Invoke(currentOxygen);

            }

        }

    }

    public void Regenerate()
    {
        if (!regenerationActive)
        {
            regenerationActive = true;
            StartCoroutine(Regeneration());
        }
    }

    public void StopRegeneration()
    {
        StopAllCoroutines();
        regenerationActive = false;
    }

    IEnumerator Regeneration()
    {
        
        while (true)
        {
            // A step that would pass totalOxygen is skipped, so the value stops just below it;
            // e.g. total 100 at 99.99 with a 0.02 step stays 99.99.
            if(currentOxygen + Time.deltaTime * regenerationRate <= totalOxygen)
            {
                var last = currentOxygen;

                currentOxygen = currentOxygen + Time.deltaTime * regenerationRate;
                
                if(last != currentOxygen)
                    onOxygenValueChanged.Invoke(currentOxygen);
            }

            yield return null;
        }
    }
}
