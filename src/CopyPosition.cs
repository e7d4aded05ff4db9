/*
 * Moves this object onto a Transform's position, defaulting to the serialized target.
 */
using UnityEngine;

public class CopyPosition : MonoBehaviour
{
    public Transform target;

    public void Copy()
    {
        Copy(target);
    }

    public void Copy(Transform target)
    {
        transform.position = target.position;
    }
}
