/*
 * Each frame, tints a post-processing ColorGrading filter by the player's distance from the ship.
 * It desaturates the image as the player's oxygen falls, and on request fades the filter to black
 * and back. Awake hooks the saturation handler to PlayerOxygen's change event only when the player
 * carries that component and colorOverOxygen is set. Update writes the filter color every frame
 * from the distance gradient.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Rendering.PostProcessing;

[RequireComponent(typeof(PostProcessVolume))]
public class ColorController : MonoBehaviour
{
    [Space]
    [SerializeField]
    private Transform player;
    [SerializeField]
    private Transform ship;
    [Header("Color Over Distance")]
    [SerializeField]
    private float maxDistance = 20f;
    [SerializeField]
    private float distance;
    [SerializeField]
    private Gradient colorOverDistance;

    [Header("Color Over Oxygen")]
    [SerializeField]
    private bool colorOverOxygen = true;

    [Space]
    public UnityEvent onBlackOut;

    private PostProcessVolume postProVolume;
    private PlayerOxygen playerOxygen;

    private void Awake()
    {
        postProVolume = GetComponent<PostProcessVolume>();

        playerOxygen = player.GetComponent<PlayerOxygen>();

        if (playerOxygen && colorOverOxygen)
        {
            playerOxygen.onOxygenValueChanged.AddListener(ChangeSaturationOverOxygen);
        }

    }

    private void Update()
    {
        if (!player)
        {
            Debug.LogError(string.Format("{0} Script: missing component type of Transform (Player) in \"{1}\" GameObject.", GetType(), gameObject.name));
            return;
        }

        if (!ship)
        {
            Debug.LogError(string.Format("{0} Script: missing component type of Transform (Ship) in \"{1}\" GameObject.", GetType(), gameObject.name));
            return;
        }

        distance = Vector3.Distance(player.position, ship.position);

        // Clamped so the gradient key stays within 0..1; e.g. 30 units away with maxDistance 20
        // becomes 20, reading the gradient's end at 20 / 20 = 1.
        if (distance > maxDistance)
        {
            distance = maxDistance;
        }

        postProVolume.profile.GetSetting<ColorGrading>().colorFilter.value = colorOverDistance.Evaluate(distance / maxDistance);

    }

    public void BlackOut(float time)
    {
        StartCoroutine(BlackOutProcess(time));

    }

    IEnumerator BlackOutProcess(float time)
    {
        float t = 0;

        ColorGrading colorGrading = postProVolume.profile.GetSetting<ColorGrading>();
        // The starting filter color is kept so the second loop fades back to it.
        Color lastColor = colorGrading.colorFilter.value;

        while (t < time)
        {
            t += Time.deltaTime;

            // Clamping t makes the last frame land exactly on black (t / time = 1); a time of zero
            // skips both loops and raises onBlackOut at once.
            if(t > time)
            {
                t = time;
            }

            colorGrading.colorFilter.value = Color.Lerp(lastColor, Color.black, t / time);

            yield return null;
        }

        onBlackOut.Invoke();
        t = 0;

        while (t < time)
        {
            t += Time.deltaTime;

            if(t > time)
            {
                t = time;
            }

            colorGrading.colorFilter.value = Color.Lerp(Color.black, lastColor, t / time);

            yield return null;
        }

    }

    private void ChangeSaturationOverOxygen(float oxygen)
    {
        // Full oxygen gives saturation 0 and none gives -100; e.g. 25 of 100 gives -(1 - 0.25) *
        // 100 = -75.
        postProVolume.profile.GetSetting<ColorGrading>().saturation.value = -(1 - (oxygen / playerOxygen.totalOxygen)) * 100;
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.cyan;
        Gizmos.DrawWireSphere(ship.position, maxDistance);
    }

}
