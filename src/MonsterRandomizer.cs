/*
 * Picks a random alien, one head, one body and two arms, and shows it on four UI Images. It
 * returns the chosen indices as a string that indexes back into the lists GetSprites returns.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MonsterRandomizer : MonoBehaviour
{
    [SerializeField]
    private List<Sprite> heads;
    [SerializeField]
    private List<Sprite> bodies;
    [SerializeField]
    private List<Sprite> arms;

    [SerializeField]
    private Image head;
    [SerializeField]
    private Image body;
    [SerializeField]
    private Image arm1;
    [SerializeField]
    private Image arm2;

    public string Randomize()
    {
        int id0 = Random.Range(0, heads.Count);
        int id1 = Random.Range(0, bodies.Count);
        int id2 = Random.Range(0, arms.Count);
        // Both arms draw from the same list independently, so they may match.
        int id3 = Random.Range(0, arms.Count);

        head.sprite = heads[id0];
        body.sprite = bodies[id1];
        arm1.sprite = arms[id2];
        arm2.sprite = arms[id3];

        // Indices are joined as decimal text, e.g. 2, 0, 1, 3 becomes "2013".
        return id0.ToString() + id1.ToString() + id2.ToString() + id3.ToString();
    }

    //0 = heads
    //1 = bodies
    //2 = arms

    public List<Sprite> GetSprites(int id)
    {
        switch (id)
        {
            case 0:
                return heads;
            case 1:
                return bodies;
            case 2:
                return arms;
            default:
                return null;
        }
    }
}
