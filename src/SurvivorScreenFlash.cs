/*
 * Flashes a UI image in startColor. The alpha starts at startThickness and falls by one per second
 * until it drops below zero, and Flash restarts the fade.
 */
using UnityEngine;
using UnityEngine.UI;

public class SurvivorScreenFlash : MonoBehaviour
{
    public static SurvivorScreenFlash instance;
    private Image image;

    public float startThickness;
    public Color startColor;

    private float flashTimer = 0f;

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        image = GetComponent<Image>();
    }

    public void Flash()
    {
        flashTimer = startThickness;
        UpdateColor();
    }

    private void Update()
    {
        // Once the timer goes negative, the image is no longer updated.
        if (flashTimer < 0f)
            return;

        flashTimer -= Time.deltaTime;
        UpdateColor();
    }

    private void UpdateColor()
    {
        image.color = new Color(startColor.r, startColor.g, startColor.b, flashTimer);
    }
}
