using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fades the Image on this object by the alpha of its colour. FadeOut covers the scene and FadeIn
/// clears it again; a full fade takes 0.8 seconds.
/// </summary>
public class FadeControl : MonoBehaviour
{
    Image image;
    float targetAlpha;
    float fadeSpeed = 1.25f;

    void Awake()
    {
        image = GetComponent<Image>();
        targetAlpha = image.color.a;
    }

    void Update()
    {
        Color color = image.color;
        color.a = Mathf.MoveTowards(color.a, targetAlpha, fadeSpeed * Time.deltaTime);
        image.color = color;
    }

    void FadeOut()
    {
        targetAlpha = 1f;
    }

    void FadeIn()
    {
        targetAlpha = 0f;
    }

    void InstantAppear()
    {
        SetAlpha(1f);
    }

    void InstantDissapear()
    {
        SetAlpha(0f);
    }

    // Sent to the menu's border, which fades away as the screen does on FadeIn.
    void StartFading()
    {
        FadeIn();
    }

    void SetAlpha(float alpha)
    {
        targetAlpha = alpha;
        Color color = image.color;
        color.a = alpha;
        image.color = color;
    }
}
