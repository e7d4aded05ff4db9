/*
 * Runs the quest loop. At start it scatters sixty aliens across four map regions and hides the
 * monster object. SetCurrentQuest shows the monster object, hides o2, spawns one quest alien in a
 * random region and announces that region as a compass hint. EndCurrentQuest reverses those
 * toggles and destroys that alien. RandomPositionOnMap writes lastRegionSelected and
 * MonsterLocationHint reads it, so the hint must follow the spawn. Input slides the arm in or out
 * and, only while a quest is set, swaps between monster and o2.
 */
using UnityEngine;
using DG.Tweening;

public class QuestManager : MonoBehaviour
{
    private string currentQuest = "";
    private int lastRegionSelected;
    /// <summary>
    /// North uses wide X and wide Y. South negates wide Y. East uses long X and long Y. West
    /// negates long X.
    /// </summary>
    [SerializeField]
    private Vector2 wideXbounds = new Vector2(-50, 50);
    [SerializeField]
    private Vector2 wideYbounds = new Vector2(30, 70);
    [SerializeField]
    private Vector2 longXbounds = new Vector2(50, 100);
    [SerializeField]
    private Vector2 longYbounds = new Vector2(-50, 50);
    /// <summary>
    /// Flips as soon as the tween starts, not when it finishes.
    /// </summary>
    public bool showingArm;
    private Messages msg;
    [SerializeField]
    private GameObject Alien;
    [SerializeField]
    private GameObject theArm;
    [SerializeField]
    private GameObject o2;
    [SerializeField]
    private GameObject monster;
    private GameObject theChosenAlien;
    private void Awake()
    {
        msg = FindObjectOfType<Messages>();
    }
    void Start()
    {
        SpawnAlienNPCs();
        monster.SetActive(false);
    }
    public void ShowCurrentQuest()
    {
        ShowArm(true);
    }
    public void EndCurrentQuest()
    {
        ShowArm(false);
        currentQuest = "";
        monster.SetActive(false);
        o2.SetActive(true);
        if(theChosenAlien != null)
        {
            Destroy(theChosenAlien);
        }
    }
    public void ShowArm(bool b)
    {
        // Returning early keeps a repeated request from restarting the tween and from flipping
        // showingArm out of step with the arm.
        if(showingArm == b)
        {
            return;
        }
        if (b)
        {
            theArm.transform.DOLocalMoveX(-250, 0.5f).SetEase(Ease.OutBack);
        }
        else
        {
            theArm.transform.DOLocalMoveX(-600, 0.5f).SetEase(Ease.InBack);
        }
        // Here b always differs from showingArm, so toggling sets it to b.
        showingArm = !showingArm;
    }
    public void SetCurrentQuest(string quest)
    {
        monster.SetActive(true);
        o2.SetActive(false);
        currentQuest = quest;
        SpawnAlienOnMap();
    }
    private void SpawnAlienNPCs() // spawn 60 aliens NPCs
    {
        // 4 regions times 15 gives 60, and j is passed straight in as the region, so each region
        // gets 15 aliens.
        for (int j  = 0; j < 4; j++)
        {
            for (int i = 0; i < 15; i++)
            {
                GameObject alien = Instantiate(Alien);
                alien.GetComponent<InteractiveAlien>().GenerateBody("");
                alien.GetComponent<InteractiveAlien>().qm = this;
                alien.transform.position = RandomPositionOnMap(j);
            }
        }
    }
    [SerializeField] private MessagesList messagesNewQuest;
    private void SpawnAlienOnMap()
    {
        theChosenAlien = Instantiate(Alien);
        theChosenAlien.GetComponent<InteractiveAlien>().GenerateBody(currentQuest);
        theChosenAlien.GetComponent<InteractiveAlien>().qm = this;
        // 8 asks RandomPositionOnMap to pick a random region, and that choice is stored for the
        // hint that follows.
        theChosenAlien.transform.position = RandomPositionOnMap(8);
        MonsterLocationHint();
    }
    public void MonsterLocationHint()
    {
        // The int overload excludes its upper bound, so any index from 0 to Length - 1 can be
        // picked.
        string sentence = messagesNewQuest.messages[Random.Range(0, messagesNewQuest.messages.Length)];// get a ranom message
        // The direction word is appended with no separator, so each message supplies its own
        // spacing.
        switch(lastRegionSelected)
        {
            case 0:
                msg.Say(sentence + "north");
                break;
            case 1:
                msg.Say(sentence + "south");
                break;
            case 2:
                msg.Say(sentence + "east");
                break;
            default:
                msg.Say(sentence + "west");
                break;
        }
    }
    private Vector2 RandomPositionOnMap(int region)
    {// generate spawn position according to a region
        // Region 8 picks 0 to 3. Any other value is used as given, and values above 3 fall through
        // to west.
        if(region == 8)
        {
            lastRegionSelected = Random.Range(0, 4);
        }
        else { lastRegionSelected = region; }

        Vector2 temp;
        if (lastRegionSelected == 0) // if the region is north
        {
            temp =
                new Vector2(Random.Range(wideXbounds.x, wideXbounds.y), Random.Range(wideYbounds.x, wideYbounds.y));
        }
        else if (lastRegionSelected == 1) // if the region is south
        {
            // With the defaults, y lands between -70 and -30.
            temp = new Vector2(Random.Range(wideXbounds.x, wideXbounds.y), Random.Range(-wideYbounds.x, -wideYbounds.y));
        }
        else if (lastRegionSelected == 2) // if the region is east
        {
            temp = new Vector2(Random.Range(longXbounds.x, longXbounds.y), Random.Range(longYbounds.x, longYbounds.y));
        }
        else // if the region is west
        {
            // With the defaults, x lands between -100 and -50.
            temp = new Vector2(Random.Range(-longXbounds.x, -longXbounds.y), Random.Range(longYbounds.x, longYbounds.y));
        }
        return temp;
    }
    public string GetCurrentQuest()
    {
        return currentQuest;
    }
    private void Update()
    {
        // Returning here means pressing both buttons in one frame only toggles the arm.
        if (Input.GetButtonDown("PipBoy"))
        {
            ShowArm(!showingArm);
            return;
        }
        if(Input.GetButtonDown("PipBoyMode"))
        {
            if(currentQuest != "")
            {
                SwitchMode();
            }
        }
    }
    private void SwitchMode()
    {
        // Each call leaves exactly one of monster and o2 active.
        if (monster.activeSelf)
        {
            monster.SetActive(false);
            o2.SetActive(true);
        }
        else
        {
            monster.SetActive(true);
            o2.SetActive(false);
        }
    }
}
