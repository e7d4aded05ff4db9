/*
 * Drives the player's Rigidbody2D from the movement axes every frame and caps the speed. Movement
 * freezes while QuestManager shows the arm, and pressing a direction then shakes the ctrl object
 * instead.
 */
using DG.Tweening;
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class PlayerMovement : MonoBehaviour
{
    public string horizontalAxis = "Horizontal";
    public string verticalAxis = "Vertical";

    public float speed = 1;

    private Rigidbody2D myRigidbody;

    private QuestManager qm;

    [SerializeField]
    private GameObject ctrl;

    private void Awake()
    {
        myRigidbody = GetComponent<Rigidbody2D>();
        qm = FindObjectOfType<QuestManager>();
    }

    private void Update()
    {
        if (!myRigidbody)
        {
            Debug.LogError(string.Format("{0} Script: missing component type of Rigidbody2D in \"{1}\" GameObject.", GetType(), gameObject.name));
        }

        Move();

        if (Input.GetAxisRaw(horizontalAxis) != 0 || Input.GetAxisRaw(verticalAxis) != 0)
        {
            if (qm.showingArm)
            {
                // Skipped while a shake tween runs, so held keys do not start a new one each
                // frame.
                if (!DOTween.IsTweening(ctrl.transform))
                {
                    ctrl.transform.DOShakePosition(0.5f, 10);
                }
            }
        }

    }

    void Move()
    {
        // GetAxis is smoothed, unlike the raw values Update checks, so the body eases in and out.
        float x = Input.GetAxis(horizontalAxis);
        float y = Input.GetAxis(verticalAxis);

        Vector2 direction = Vector2.zero;

        if (qm.showingArm)
        {
            x = y = 0;
        }

        direction.x += x * speed;
        direction.y += y * speed;

        // Caps diagonal speed: input (1, 1) with speed 2 gives (2, 2), length 2.83, rescaled to
        // about (1.41, 1.41).
        if (direction.magnitude > speed)
        {
            direction = direction.normalized * speed;
        }

        // With no input, or while the arm is shown, the velocity is zero, so the body stops.
        if (direction.magnitude > 0)
        {
            myRigidbody.velocity = direction;
        }
        else
        {
            myRigidbody.velocity = Vector2.zero;
        }

    }

}
