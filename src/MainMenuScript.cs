/*
 * Plays the intro after the start button. Two seconds later it hides the menu, then shows three
 * story panels in turn between fades, and finally loads scene index 1.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenuScript : MonoBehaviour
{
    [SerializeField]
    private GameObject story1;
    [SerializeField]
    private GameObject story2;
    [SerializeField]
    private GameObject story3;
    [SerializeField]
    private GameObject background;
    [SerializeField]
    private GameObject button;
    [SerializeField]
    private GameObject creditsButton;
    [SerializeField]
    private Animator fade;
    public void StartButton()
    {
        StartCoroutine(ShowStory());
    }

    IEnumerator ShowStory()
    {
        yield return new WaitForSeconds(2);
        button.SetActive(false);
        creditsButton.SetActive(false);
        background.SetActive(false);

        // Each panel stays through a fade in, five seconds, a fade out and two seconds before
        // being hidden to reveal the next; from click to scene load takes 2 + 3 × 7 + 5 + 2 = 30
        // seconds.
        fade.SetTrigger("FadeIn");
        yield return new WaitForSeconds(5);
        fade.SetTrigger("FadeOut");
        yield return new WaitForSeconds(2);

        story1.SetActive(false);

        fade.SetTrigger("FadeIn");
        yield return new WaitForSeconds(5);
        fade.SetTrigger("FadeOut");
        yield return new WaitForSeconds(2);

        story2.SetActive(false);


        fade.SetTrigger("FadeIn");
        yield return new WaitForSeconds(5);
        fade.SetTrigger("FadeOut");
        yield return new WaitForSeconds(2);

        story3.SetActive(false);


        fade.SetTrigger("FadeIn");
        yield return new WaitForSeconds(5);
        fade.SetTrigger("FadeOut");

        StartCoroutine(LoadMainLevel());
    }

    public IEnumerator LoadMainLevel()
    {
        yield return new WaitForSeconds(2);
        SceneManager.LoadScene(1);
    }
}
