/*
 * Animates caustics by stepping through a texture array at a fixed rate and looping forever. Each
 * frame goes either to the Light's cookie or to the Projector material's _ShadowTex.
 */
using UnityEngine;
using System.Collections;

public class CausticsLight : MonoBehaviour
{
    public Texture[] causticsTextures;
    public float fps = 30f;
    public bool useLight = false;
    private Projector proj = null;
    private Light directionalLight = null;
    private int textureIndex = 0;
    /// <summary>
    /// The branch is chosen only once, here, so changing useLight later leaves the other component
    /// unfetched.
    /// </summary>
    void Awake()
    {
        if (useLight)
        {
            directionalLight = GetComponent<Light>();
        }
        else
        {
            proj = GetComponent<Projector>();
        }
    }

    void Start()
    {
        StartCoroutine(NextFrame());
    }

    private IEnumerator NextFrame()
    {
        while (true)
        {
            // The real-time wait ignores Time.timeScale; at fps 30 each frame lasts about 0.033 s.
            yield return new WaitForSecondsRealtime(1f / fps);
            if (useLight)
            {
                directionalLight.cookie = causticsTextures[textureIndex];
            }
            else
            {
                proj.material.SetTexture("_ShadowTex", causticsTextures[textureIndex]);
            }
            // Wraps the index, so four textures play in the order 0, 1, 2, 3, 0.
            textureIndex = (textureIndex + 1) % causticsTextures.Length;
        }
    }
}
