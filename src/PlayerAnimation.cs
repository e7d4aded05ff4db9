/*
 * Feeds the player's Animator a facing direction from the raw movement axes, each reduced to -1, 0
 * or 1, with vertical winning on diagonals.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class PlayerAnimation : MonoBehaviour
{
    [SerializeField]
    private PlayerMovement playerMovement;

    private Animator myAnimator;

    private void Awake()
    {
        myAnimator = GetComponent<Animator>();
    }

    private void Update()
    {
        if (!playerMovement)
        {
            Debug.LogError(string.Format("{0} Script: missing component type of PlayerMovement (Player Movement) in \"{1}\" GameObject.", GetType(), gameObject.name));
            return;
        }

        float x = Input.GetAxisRaw(playerMovement.horizontalAxis);
        float y = Input.GetAxisRaw(playerMovement.verticalAxis);

        if (x != 0)
        {
            x = Mathf.Sign(x);
        }

        if (y != 0)
        {
            y = Mathf.Sign(y);
        }

        // E.g. raw input (0.7, -0.3) becomes (1, -1) and then (0, -1), so the animator never gets
        // both axes set.
        if(x != 0 && y != 0)
        {
            x = 0;
        }

        myAnimator.SetFloat("xSpeed", x);
        myAnimator.SetFloat("ySpeed", y);

    }

}
