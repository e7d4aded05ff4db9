/*
 * When no quest is active, the ship's interaction starts one; an empty ID means none. Otherwise it
 * asks QuestManager for a location hint. Starting a quest hides the icon and key prompt and stores
 * a random alien ID. CompleteCurrentQuest shows them again and ends the quest.
 */
using UnityEngine;

public class InteractiveShip : Interactive
{
    [SerializeField]
    private GameObject newQuestIcon;
    [SerializeField]
    private GameObject Ekey;
    private MonsterRandomizer randomizer;
    private QuestManager qm;

    private void Awake() {
        enabled = false;
        randomizer = FindObjectOfType<MonsterRandomizer>();
        qm = FindObjectOfType<QuestManager>();
    }

    protected override void Interact()
    {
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
