/*
 * Base for usable objects. The component stays disabled, so Update does not poll input, until a
 * "Player"-tagged collider enters the trigger. Pressing interactInput then calls the subclass's
 * Interact. Clearing isInteractuable makes enter and exit ignored.
 */
using UnityEngine;
using UnityEngine.Events;

public abstract class Interactive : MonoBehaviour
{
    public string interactInput = "Jump";

    public UnityEvent onTriggerEnter;
    public UnityEvent onTriggerExit;
    public UnityEvent onInteract;

    protected Transform player;
    protected bool isInteractuable = true;

    private void Awake() {
        enabled = false;    
    }

    private void Update()
    {
        if (Input.GetButtonDown(interactInput))
        {
            Interact();
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player") && isInteractuable)
        {
            enabled = true;

            // Kept for subclasses, which may keep using it after the player leaves.
            player = collision.transform;

            onTriggerEnter.Invoke();
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Player") && isInteractuable)
        {
            enabled = false;

            onTriggerExit.Invoke();
        }
    }

    protected abstract void Interact();

}
