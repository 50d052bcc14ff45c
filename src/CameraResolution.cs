using UnityEngine;
using System.Collections;

public class CameraResolution : MonoBehaviour {

    IEnumerator Start()
    {
        Screen.SetResolution(1280, 720, true);
        // The new size takes effect when the frame ends, so the aspect is read in the next frame.
        yield return null;
        // The target aspect is 3:2, which is 1.5.
        float targetaspect = 3.0f / 2.0f;
        float windowaspect = (float)Screen.width / Screen.height;
        float scaleheight = windowaspect / targetaspect;
        Camera camera = GetComponent<Camera>();

        // For 4:3 (1.333), scaleheight is 0.889, so the height is 0.889 and y is 0.056.
        if (scaleheight < 1.0f)
        {
            Rect rect = camera.rect;

            rect.width = 1.0f;
            rect.height = scaleheight;
            rect.x = 0;
            rect.y = (1.0f - scaleheight) / 2.0f;

            camera.rect = rect;
        }
        else // add pillarbox
        {
            // For 16:9 (1.778), scaleheight is 1.185, so the width is 0.844 and x is 0.078.
            float scalewidth = 1.0f / scaleheight;

            Rect rect = camera.rect;

            rect.width = scalewidth;
            rect.height = 1.0f;
            rect.x = (1.0f - scalewidth) / 2.0f;
            rect.y = 0;

            camera.rect = rect;
        }
    }
}
