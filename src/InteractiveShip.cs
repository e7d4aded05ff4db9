using UnityEngine;

public class InteractiveShip : Interactive
{
    [SerializeField]
    private GameObject newQuestIcon;
    [SerializeField]
    private GameObject Ekey;
    private MonsterRandomizer randomizer;
    private QuestManager qm;

    /// <summary>
    /// Hides the base Awake, so this component starts enabled and reads input before the player
    /// enters its trigger.
    /// </summary>
    private void Awake() {
        randomizer = FindObjectOfType<MonsterRandomizer>();
        qm = FindObjectOfType<QuestManager>();
    }

    protected override void Interact()
    {
        // An empty quest id means no quest is active; otherwise pressing gives a location hint.
        if (qm.GetCurrentQuest() == "")
        {
            GenerateNewQuest();
        }
        else
        {
            qm.MonsterLocationHint();
        }

    }

    void GenerateNewQuest(){

        //<REMOVE ICON>

        newQuestIcon.SetActive(false);
        Ekey.SetActive(false);

        //<GENERATE QUEST>

        qm.SetCurrentQuest(randomizer.Randomize());

        //<PLAY TRANSITIONS>

        qm.ShowCurrentQuest();

    }

    public void CompleteCurrentQuest(){

        //<RESTORE ICON>
        newQuestIcon.SetActive(true);
        Ekey.SetActive(true);

        //<CLEAR QUEST>

        qm.EndCurrentQuest();
    }



}
