/*
 * On start, sets this renderer's lightmap index and its lightmap scale (x, y) and offset (tx, ty),
 * in the order Unity reads the four components.
 */
using UnityEngine;

public class GenerateLight : MonoBehaviour {
    public int index;
    public float x;
    public float y;
    public float tx;
    public float ty;

    void Start()
    {

        Renderer rend = GetComponent<Renderer>();
        rend.lightmapIndex = index;
        rend.lightmapScaleOffset = new Vector4(x, y, tx, ty);
    }
    void Update()
    {

    }
}
