// Working replacement for the gesture plug-in's IT_Gesture: a component that reads the touches every
// frame and raises one-finger drags, two-finger drags and pinches to its static listeners.
using UnityEngine;

public class DragInfo
{
    public Vector2 delta;
    public DragInfo(Vector2 delta) { this.delta = delta; }
}

public class PinchInfo
{
    /// <summary>How much the distance between the two fingers changed; positive when they spread.</summary>
    public float magnitude;
    public PinchInfo(float magnitude) { this.magnitude = magnitude; }
}

public class IT_Gesture : MonoBehaviour
{
    public delegate void DraggingHandler(DragInfo dragInfo);
    public delegate void PinchHandler(PinchInfo pinchInfo);

    public static event DraggingHandler onDraggingE;
    public static event DraggingHandler onMFDraggingE;
    public static event PinchHandler onPinchE;

    /// <summary>Scales screen distances to a 160 dpi screen.</summary>
    public static float GetDPIFactor() => Screen.dpi / 160f;

    void Update()
    {
        if (Input.touchCount == 1)
        {
            Touch t = Input.GetTouch(0);
            if (t.phase == TouchPhase.Moved) onDraggingE?.Invoke(new DragInfo(t.deltaPosition));
        }
        else if (Input.touchCount == 2)
        {
            Touch a = Input.GetTouch(0), b = Input.GetTouch(1);
            if (a.phase != TouchPhase.Moved && b.phase != TouchPhase.Moved) return;
            float distance = (a.position - b.position).magnitude;
            float before = (a.position - a.deltaPosition - (b.position - b.deltaPosition)).magnitude;
            if (distance != before) onPinchE?.Invoke(new PinchInfo(distance - before));
            bool together = a.deltaPosition.x * b.deltaPosition.x + a.deltaPosition.y * b.deltaPosition.y > 0;
            if (together) onMFDraggingE?.Invoke(new DragInfo((a.deltaPosition + b.deltaPosition) / 2));
        }
    }
}
