/*
 * Counts "Alien"-tagged objects that enter this trigger. It destroys each one and reports the new
 * count through onAlienCollected. LossAlien lowers the count without going below zero. Reaching
 * the required number fires onWin and loads the "win" scene two seconds later.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

[RequireComponent(typeof(CircleCollider2D))]
public class AlienCollector : MonoBehaviour
{
    [System.Serializable]
    public class IntEvent : UnityEvent<int> { }

    [Space, SerializeField]
    private string alienTag = "Alien";
    [SerializeField]
    private int aliensAcquired;
    public int aliensRequired = 5;

    public IntEvent onAlienCollected;
    public IntEvent onAlienLost;

    public UnityEvent onWin;

    public void LossAlien()
    {
        if (aliensAcquired > 0)
        {
            aliensAcquired--;

            onAlienLost.Invoke(aliensAcquired);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag(alienTag))
        {
            aliensAcquired++;

            Destroy(collision.gameObject);

            onAlienCollected.Invoke(aliensAcquired);

            // Equality, not >=, so onWin fires only on the pickup that reaches the target; if a
            // loss drops the count and a later pickup reaches it again, it fires again.
            if (aliensAcquired == aliensRequired)
            {
                onWin.Invoke();

                StartCoroutine(LoadWin());
            }
        }
    }
    IEnumerator LoadWin()
    {
        yield return new WaitForSeconds(2);
        SceneManager.LoadScene("win");

    }

}
