using UnityEngine;

/// <summary>
/// One swimming fish: turns toward the shared GlobalFlock.goalPos and swims forward at its speed.
/// </summary>
public class Flock : MonoBehaviour
{
    public float speed = 1f;
    public float rotationSpeed = 2f;
    public GlobalFlock flockManager;

    void Update()
    {
        Vector3 direction = GlobalFlock.goalPos - transform.position;
        if (direction != Vector3.zero)
        {
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(direction), rotationSpeed * Time.deltaTime);
        }
        transform.Translate(new Vector3(0, 0, speed * Time.deltaTime));
    }
}
