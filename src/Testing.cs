/*
 * Grows a length linearly with time: each frame adds the frame time to CurrentTime, clamped to
 * 0..maxtime, and maps it onto minLength..maxLength.
 */
using UnityEngine;

public class Testing : MonoBehaviour
{
    public float minLength;
    public float maxLength;
    public float maxtime;
    float growthRate;
    [SerializeField]
    float currentLength;
    [SerializeField]
    float currentTime;



    public float CurrentTime
    {
        get { return currentTime; }
        set { currentTime = Mathf.Clamp(value, 0, maxtime); }
    }
    public float CurrentLength
    {
        get { return currentLength; }
        set
        {
            // The assigned value is ignored; the length is recomputed from CurrentTime.
            currentLength = MapValue(0, maxtime, minLength, maxLength, CurrentTime);

        }
    }


    public float MapValue(float a0, float a1, float b0, float b1, float a)
    {
        // E.g. min 2, max 10, maxtime 4 and time 1 give 2 + 8 * 0.25 = 4; a maxtime of 0 gives 0/0
        // and a NaN length.
        return b0 + (b1 - b0) * ((a - a0) / (a1 - a0));
    }


    private void Update()
    {
        CurrentTime += Time.deltaTime;
        CurrentLength =MapValue(0, maxtime, minLength, maxLength, CurrentTime);
    }


}
