using UnityEngine;

[CreateAssetMenu(menuName = "ScriptableObjects/Messages", fileName = "Messages")]
public class MessagesList : ScriptableObject
{
    /// <summary>
    /// Death lines; one is picked at random each time.
    /// </summary>
    public string[] messages;
}
