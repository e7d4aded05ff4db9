/*
 * Slides a dialogue box in with the given text and a random portrait, then slides it out. While
 * one is showing, further Say calls are dropped. CallOnDeath waits two seconds and shows a random
 * line from the death list.
 */
using DG;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Messages : MonoBehaviour
{

    [SerializeField]
    private TMP_Text text;
    [SerializeField]
    private MessagesList messagesOnDeath;
    [SerializeField]
    private List<Sprite> images;
    [SerializeField]
    private Image theSprite;
    private bool isActiveMessage = false;

    
        

    public void Say(string msg)
    {
        if (isActiveMessage)
        {
            return;
        }

        text.text = msg;
        theSprite.sprite = images[Random.Range(0, images.Count)];
        StartCoroutine(ShowDiaglogueBox());

        isActiveMessage = true;
    }

    public void CallOnDeath()
    {
        StartCoroutine(OnDeath());
    }

    IEnumerator OnDeath()
    {
        yield return new WaitForSeconds(2);
        string m = messagesOnDeath.messages[Random.Range(0, messagesOnDeath.messages.Length)];

        Say(m);

    }

    /// <summary>
    /// The box stays in for two seconds, then takes one second to leave before a new message is
    /// accepted, three seconds in all.
    /// </summary>
    IEnumerator ShowDiaglogueBox()
    {
        transform.DOLocalMoveX(-350f, 1f).SetEase(Ease.OutBack);

        yield return new WaitForSeconds(2);

        HideDialogueBox();

        yield return new WaitForSeconds(1);
        isActiveMessage = false;
    }

    void HideDialogueBox()
    {
        transform.DOLocalMoveX(-800f, 1f).SetEase(Ease.InBack);
        
    }

}
