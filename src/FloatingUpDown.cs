using UnityEngine;

public class FloatingUpDown : MonoBehaviour
{
    public float amplitude;
    public float speed;

    float startY;
    Vector3 tempPos;

    // Start is called before the first frame update
    void Start()
    {
        startY = transform.localPosition.y;
        tempPos.x = transform.localPosition.x;
        tempPos.z = transform.localPosition.z;
    }

    // Update is called once per frame
    void Update()
    {
        // Bobs around the starting local y. For example, amplitude 0.5 keeps y within ±0.5 with a
        // period of 2π/speed seconds.
        tempPos.y = startY + amplitude * Mathf.Sin(speed * Time.time);
        transform.localPosition = tempPos;
    }
}
