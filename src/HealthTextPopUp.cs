/*
 * Floating text that drifts toward a random point just above where it spawned and destroys itself
 * after lifeTime seconds.
 */
using UnityEngine;

public class HealthTextPopUp : MonoBehaviour
{
    public float lifeTime = 1;
    Vector3 destination;
    float speed;
    TextMesh txt;
    Transform cam;
    Color temp;

    /// <summary>
    /// Reads the TextMesh directly, so it works when called right after instantiation, before Start
    /// has cached the component.
    /// </summary>
    public void setText(string stext)
    {
        GetComponent<TextMesh>().text = stext;
    }

    void Start()
    {
        txt = GetComponent<TextMesh>();
        temp = txt.color;
        // The target lies up to 0.5 units sideways on x and z, and 0.5 to 1 unit higher.
        destination = new Vector3(transform.position.x + Random.Range(-0.5f, 0.5f), transform.position.y + Random.Range(0.5f, 1f), transform.position.z + Random.Range(-0.5f, 0.5f));
        speed = Random.Range(1f, 5);
    }

    void Update()
    {
        lifeTime = lifeTime - Time.deltaTime;
        // Each frame covers the fraction deltaTime × speed of the remaining distance, so the text
        // slows as it nears the target.
        transform.position = Vector3.Lerp(transform.position, destination, Time.deltaTime * speed);
        if (lifeTime<=0)
        {
            Destroy(gameObject);
        }
    }
}
