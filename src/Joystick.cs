/*
 * The on-screen stick of the "Single Joystick" object. EnableL shows its texture at a screen point
 * and makes that point the stick's centre; Disable hides it and lets go. While it is shown, a
 * finger that comes down within reach of the centre holds the stick, and the finger's offset from
 * the centre, scaled to at most 1, is the direction the ship steers; it falls back to zero when
 * the finger lifts.
 */
using UnityEngine;

public class Joystick : MonoBehaviour
{

    /// <summary>
    /// Centre of the stick in screen pixels, as given to EnableL.
    /// </summary>
    private Vector3 center;
    private bool shown;
    /// <summary>
    /// True from a press within reach of the centre until the finger lifts.
    /// </summary>
    private bool held;
    /// <summary>
    /// Offset of the finger from the centre divided by the reach, clamped to length 1; zero while
    /// the stick is not held.
    /// </summary>
    private Vector2 direction;

    /// <summary>
    /// The direction the ship steers by, read by PlayerScript.
    /// </summary>
    public Vector2 Direction
    {
        get { return direction; }
    }

    /// <summary>
    /// Hides the stick and drops any hold, so the ship stops steering by it.
    /// </summary>
    public void Disable()
    {
        shown = false;
        held = false;
        direction = new Vector2(0f, 0f);
        GetComponent<GUITexture>().enabled = false;
    }

    /// <summary>
    /// Shows the stick centred on screenPosition, given in pixels; a GUITexture is placed in
    /// viewport coordinates, hence the division by the screen size.
    /// </summary>
    public void EnableL(Vector3 screenPosition)
    {
        center = screenPosition;
        shown = true;
        held = false;
        direction = new Vector2(0f, 0f);
        transform.position = new Vector3(screenPosition.x / Screen.width, screenPosition.y / Screen.height, transform.position.z);
        GetComponent<GUITexture>().enabled = true;
    }

    void Update()
    {
        if (!shown)
        {
            return;
        }
        // The reach is 15% of the screen height, the same fraction the pause menu uses to place
        // the stick, so a stick in the corner can be pushed fully without leaving the screen.
        float reach = Screen.height * 0.15f;
        float dx = Input.mousePosition.x - center.x;
        float dy = Input.mousePosition.y - center.y;
        float length = Mathf.Sqrt(dx * dx + dy * dy);
        if (Input.GetMouseButtonDown(0) && length <= reach)
        {
            held = true;
        }
        if (!Input.GetMouseButton(0))
        {
            held = false;
        }
        if (held)
        {
            // Dividing by the larger of length and reach keeps the direction at most 1 long.
            float scale = 1f / Mathf.Max(length, reach);
            direction = new Vector2(dx * scale, dy * scale);
        }
        else
        {
            direction = new Vector2(0f, 0f);
        }
    }
}
