/*
 * Swaps the texture on the second material of each screen object to show a population count, with
 * a brief glitch flicker. SetPopulation picks the target texture and remembers the current one.
 * Sequence then alternates the glitch and old textures before settling on the new one. Start sets
 * population0 as the current texture, so the first change flickers from it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ScreensControl : MonoBehaviour
{
    public GameObject[] screens;
    Renderer ren;
    Material[] mat;
    Texture newTexture;

    public Texture population0;
    public Texture population1;
    public Texture population2;
    public Texture populationGlitch;
    Texture oldTexture;

    AudioSource audioData;

    void Start()
    {
        newTexture = population0;
        audioData = gameObject.GetComponent<AudioSource>();
    }

    void SetPopulation(int whichTexture)
    {
        oldTexture = newTexture;

        // -1, not 0, selects population0. Any value other than -1, 1 or 2 leaves newTexture as it
        // was, so the flicker ends on the current texture.
        if(whichTexture == -1)
        {
            newTexture = population0;
        }
        else if(whichTexture == 1)
        {
            newTexture = population1;
        }
        else if (whichTexture == 2)
        {
            newTexture = population2;
        }

        // A call arriving within the flicker's span starts a second coroutine, which reads the
        // same oldTexture and newTexture fields.
        StartCoroutine(Sequence());
    }

    IEnumerator Sequence()
    {
        audioData.Play();

        for (int i = 0; i < screens.Length; i++)
        {
            ren = screens[i].GetComponent<Renderer>();
            // Renderer.materials returns the renderer's own material instances, so only these
            // screens change. Each screen needs at least two materials for index 1.
            mat = ren.materials;
            mat[1].SetTexture("_MainTex", populationGlitch);
        }

        // Seven 0.02 s waits give glitch, old, glitch, old, glitch, old, glitch and then the new
        // texture, about 0.14 s in total.
        yield return new WaitForSeconds(0.02f);

        for (int i = 0; i < screens.Length; i++)
        {
            ren = screens[i].GetComponent<Renderer>();
            mat = ren.materials;
            mat[1].SetTexture("_MainTex", oldTexture);
        }

        yield return new WaitForSeconds(0.02f);

        for (int i = 0; i < screens.Length; i++)
        {
            ren = screens[i].GetComponent<Renderer>();
            mat = ren.materials;
            mat[1].SetTexture("_MainTex", populationGlitch);
        }

        yield return new WaitForSeconds(0.02f);

        for (int i = 0; i < screens.Length; i++)
        {
            ren = screens[i].GetComponent<Renderer>();
            mat = ren.materials;
            mat[1].SetTexture("_MainTex", oldTexture);
        }

        yield return new WaitForSeconds(0.02f);

        for (int i = 0; i < screens.Length; i++)
        {
            ren = screens[i].GetComponent<Renderer>();
            mat = ren.materials;
            mat[1].SetTexture("_MainTex", populationGlitch);
        }

        yield return new WaitForSeconds(0.02f);

        for (int i = 0; i < screens.Length; i++)
        {
            ren = screens[i].GetComponent<Renderer>();
            mat = ren.materials;
            mat[1].SetTexture("_MainTex", oldTexture);
        }

        yield return new WaitForSeconds(0.02f);

        for (int i = 0; i < screens.Length; i++)
        {
            ren = screens[i].GetComponent<Renderer>();
            mat = ren.materials;
            mat[1].SetTexture("_MainTex", populationGlitch);
        }

        yield return new WaitForSeconds(0.02f);

        for (int i = 0; i < screens.Length; i++)
        {
            ren = screens[i].GetComponent<Renderer>();
            mat = ren.materials;
            mat[1].SetTexture("_MainTex", newTexture);
        }
    }
}
