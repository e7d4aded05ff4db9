/*
 * Sets the Image's alpha hit-test threshold on Awake, so fainter pixels ignore raycasts.
 */
using UnityEngine;
using UnityEngine.UI;

public class AlphaThresholdController : MonoBehaviour
{
    [Range(0f, 1f), SerializeField]
    private float value;
    [SerializeField]
    private Image image;

    void Awake()
    {
        image.alphaHitTestMinimumThreshold = value;
    }
}
