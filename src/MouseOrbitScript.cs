/*
 * Orbits the camera around a target. Each frame, yaw in x and pitch in y turn a point distance
 * behind the target, plus offset, into the camera position. Dragging on the eventTrigger's area
 * turns the view with mouse movement, and SetTarget switches between a draggable orbit and a fixed
 * high view.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class MouseOrbitScript : MonoBehaviour
{
    public Transform target;
    public float distance = 10.0f;
    public float minDistance = 4.0f;
    public float maxDistance = 12.0f;
    public bool isDrag;
    bool canDrag = true;
    float x;
    float y;

    public float xSpeed = 250.0f;
    public float ySpeed = 120.0f;

    public float yMinLimit = -20f;
    public float yMaxLimit = 80f;


    public Quaternion rotation;
    public Vector3 position;
    public Vector3 offset;
    public EventTrigger eventTrigger;

    Camera cam;
    Event mouseEvent;

    void Start()
    {
        var angles = transform.eulerAngles;
        x = angles.y;
        y = angles.x;
        // The drag entries are added once here, so eventTrigger must be assigned before Start.
        HandleDragEvent();
        cam = gameObject.GetComponent<Camera>();
        Time.timeScale = 1;
    }


    public void SetTarget(bool canDrag, Transform t, float yOffset)
    {
        target = t;
        this.canDrag = canDrag;
        offset = new Vector3(offset.x, yOffset, offset.z);
       
        if (canDrag)
        {
            
            x = t.eulerAngles.y;
            // A draggable view starts behind the target's facing at 30 degrees pitch and the far
            // distance; the fixed view looks down at 70 degrees and keeps the current distance.
            y = 30f;
            distance = maxDistance;
           
        }
        else
        {
            
            x = 0f;
            y = 70f;
        }
        rotation = Quaternion.Euler(y, x, 0);
        // The next Update replaces this position, placing the camera from the rotation and target.
        transform.position = Vector3.zero;
    }

    void Update()
    {
       
        if (isDrag)
        {
            // The axis delta is scaled by speed and 0.02, e.g. 1 unit of Mouse X with xSpeed 250
            // adds 5 degrees of yaw.
            x += Input.GetAxis("Mouse X") * xSpeed * 0.02f;
            y -= Input.GetAxis("Mouse Y") * ySpeed * 0.02f;
            y = ClampAngle(y, yMinLimit, yMaxLimit);
        }
        rotation = Quaternion.Euler(y, x, 0);

        // E.g. zero angles, distance 10, a target at the origin and offset (0, 2, 0) give a
        // position of (0, 2, -10).
        position = rotation * new Vector3(0.0f, 0.0f, -distance) + target.position + offset;

        transform.rotation = rotation;
        transform.position = position;
    }

    static float ClampAngle(float angle, float min, float max)
    {
        // At most one wrap by 360, then the clamp; e.g. 370 becomes 10 before clamping to the
        // pitch limits.
        if (angle < -360F)
            angle += 360F;
        if (angle > 360F)
            angle -= 360F;
        return Mathf.Clamp(angle, min, max);
    }

    #region Mouse Drag Methods

    public void HandleDragEvent()
    {
        EventTrigger.Entry entryOnDrag = new EventTrigger.Entry();
        EventTrigger.Entry entryOnEndDrag = new EventTrigger.Entry();

        entryOnDrag.eventID = EventTriggerType.Drag;
        entryOnEndDrag.eventID = EventTriggerType.EndDrag;

        entryOnDrag.callback.AddListener((data) => { OnPointerDrag((PointerEventData)data); });
        entryOnEndDrag.callback.AddListener((data) => { OnEndDrag((PointerEventData)data); });

        eventTrigger.triggers.Add(entryOnDrag);
        eventTrigger.triggers.Add(entryOnEndDrag);

    }

    public void OnPointerDrag(PointerEventData eventData)
    {

        // A fixed view set by SetTarget does not turn.
        isDrag = canDrag;

    }

    public void OnEndDrag(PointerEventData eventData)
    {
        isDrag = false;
    }


    #endregion
}
