/*
 * An alien that, on interaction, compares its four-part appearance ID with the current quest. A
 * match plays particles, locks further interaction and makes it follow the player; a mismatch
 * shakes it. GenerateBody sets that ID and the sprites, from a given quest ID or a random one.
 */
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;
using System.Collections;

[RequireComponent(typeof(Rigidbody2D))]
public class InteractiveAlien : Interactive
{
    public float speed = 1;
    public float personalSpace = 1f;

    private Rigidbody2D myRigidbody;
    private string myID;
    [SerializeField]
    private SpriteRenderer head;
    [SerializeField]
    private SpriteRenderer body;
    [SerializeField]
    private SpriteRenderer arm1;
    [SerializeField]
    private SpriteRenderer arm2;
    [SerializeField]
    private ParticleSystem ps;

    private MonsterRandomizer mr;
    public QuestManager qm;

    public UnityEvent onStartFollow;
    public UnityEvent onIncorrectAlien;

    private void Awake()
    {
        myRigidbody = GetComponent<Rigidbody2D>();

        // Starts disabled so the inherited Update does not poll input until the player enters the
        // trigger.
        enabled = false;
        mr = FindObjectOfType<MonsterRandomizer>();
    }

    protected override void Interact()
    {

        if (qm.GetCurrentQuest() == myID)
        {
            //<PARTICLES>

            ps.Play();  
        }
        else
        {
            // Skipped while a tween on this transform runs, so repeated presses do not stack
            // shakes.
            if (!DOTween.IsTweening(transform))
            {
                transform.DOShakePosition(0.5f, 0.5f, 15);
            }

            onIncorrectAlien.Invoke();

            return;
        }

        // Clearing the flag stops the trigger handlers from re-enabling input, so a matched alien
        // answers only once.
        isInteractuable = false;
        enabled = false;

        onInteract.Invoke();

        StartCoroutine(FollowPlayer());

    }

    IEnumerator FollowPlayer()
    {
        onStartFollow.Invoke();

        // Runs for the object's lifetime; inside personalSpace the velocity is zeroed so it halts
        // instead of pushing into the player.
        while (true)
        {
            if (Vector3.Distance(transform.position, player.position) > personalSpace)
            {
                Vector2 direction = (player.position - transform.position).normalized;
                myRigidbody.velocity = direction * speed;
            }
            else
            {
                myRigidbody.velocity = Vector2.zero;
            }

            yield return null;
        }

    }

    
    public void GenerateBody(string questID = "")
    {
        // Each ID character is one digit indexing a part list: "2013" picks head 2, body 0, first
        // arm 1 and second arm 3, both arms from the arms list.
        if (questID != "")
        {
            head.sprite    = mr.GetSprites(0)[int.Parse(questID.Substring(0, 1))];
            body.sprite    = mr.GetSprites(1)[int.Parse(questID.Substring(1, 1))];
            arm1.sprite    = mr.GetSprites(2)[int.Parse(questID.Substring(2, 1))];
            arm2.sprite    = mr.GetSprites(2)[int.Parse(questID.Substring(3, 1))];
            myID = questID;
            return;
        }

        string id = mr.Randomize();
        head.sprite    = mr.GetSprites(0)[int.Parse(id.Substring(0, 1))];
        body.sprite    = mr.GetSprites(1)[int.Parse(id.Substring(1, 1))];
        arm1.sprite    = mr.GetSprites(2)[int.Parse(id.Substring(2, 1))];
        arm2.sprite    = mr.GetSprites(2)[int.Parse(id.Substring(3, 1))];
        myID = id;
    }
    
}
