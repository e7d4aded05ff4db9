using UnityEngine;

[CreateAssetMenu(menuName = "ScriptableObjects/Messages", fileName = "Messages")]
public class MessagesList : ScriptableObject
{
    /// <summary>
    /// Lines of one kind, such as death lines or hint openings; one is picked at random each time.
    /// </summary>
    public string[] messages;
}
