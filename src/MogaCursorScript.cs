/*
 * Moves an on-screen cursor with the first-player stick of a Moga controller and copies its A and
 * B buttons into static flags that other scripts can poll as mouse-button and escape states. Each
 * frame it first needs the manager object, which it looks up by name; until that is found it keeps
 * searching and keeps the cursor's child renderer hidden. While the controller is connected, the
 * stick input is scaled to one eighth and moves the transform, clamped to the main orthographic
 * camera's visible half-extents.
 */
using UnityEngine;

public class MogaCursorScript : MonoBehaviour
{
    /// <summary>
    /// Renderer of the first child; enabled only while a manager is found and the controller is
    /// connected.
    /// </summary>
    private Renderer childRenderer;
    /// <summary>
    /// Set in Start, or by the retry in Update while still null; supplies the p1 axis and button
    /// identifiers.
    /// </summary>
    private Moga_ControllerManager mControllerManager;
    private float deltaX = 0.0f;
    private float deltaY = 0.0f;
    /// <summary>
    /// After each connected Update, at most one of the three mouse flags (Down, held, Up) is true,
    /// matching button A's press phase.
    /// </summary>
    public  static bool simulateMouseButtonDown;
    public static bool simulateMouseButton;
    public static bool simulateMouseButtonUp =false;
    /// <summary>
    /// The three escape flags follow the same one-at-a-time rule for button B.
    /// </summary>
    public static bool simulateEscape;
    public static bool simulateEscapeUp;
    public static bool simulateEscapeDown;
    void Awake()
    {
        // The cursor object must have at least one child with a Renderer, or GetChild(0) throws
        // here.
        childRenderer = transform.GetChild(0).GetComponent<Renderer>();
    }
    void Start()
    {
        // If no object of that name exists yet, the field stays null and Update keeps searching.
        if (GameObject.Find("MogaControllerManager(Clone)") != null)
        {
            mControllerManager = GameObject.Find("MogaControllerManager(Clone)").GetComponent<Moga_ControllerManager>();
        }
    }

    void Update()
    {
        if (mControllerManager != null)
        {
            if (Moga_Input.isConnected)
            {
                childRenderer.enabled = true;
                // The step is per frame, not scaled by Time.deltaTime; full deflection 1.0 gives
                // 0.125 units per frame.
                float horAx = Moga_Input.GetAxis(mControllerManager.p1AxisHorizontal)/8;
                // The sign is flipped, so a positive vertical reading moves the cursor toward
                // negative y.
                float verAx = -Moga_Input.GetAxis(mControllerManager.p1AxisVertical)/8;


                // GetKeyDown is tested before GetKeyUp and GetKey, so on the press frame only the
                // Down flag is set even though GetKey is also true.
                if (Moga_Input.GetKeyDown(mControllerManager.p1ButtonA))
                {
                    simulateMouseButton = simulateMouseButtonUp = false;
                    simulateMouseButtonDown = true;
                }
                else if (Moga_Input.GetKeyUp(mControllerManager.p1ButtonA))
                {
                    simulateMouseButton = simulateMouseButtonDown = false;
                    simulateMouseButtonUp = true;
                }
                else if (Moga_Input.GetKey(mControllerManager.p1ButtonA))
                {
                    simulateMouseButtonUp = simulateMouseButtonDown = false;
                    simulateMouseButton = true;
                }
                else
                {
                    // Button idle: all three flags are cleared, so Up stays true for just the
                    // single release frame.
                    simulateMouseButton = simulateMouseButtonDown = false;
                    simulateMouseButtonUp = false;
                }

                if (Moga_Input.GetKeyDown(mControllerManager.p1ButtonB))
                {
                    simulateEscape = simulateEscapeUp = false;
                    simulateEscapeDown = true;
                }
                else if (Moga_Input.GetKeyUp(mControllerManager.p1ButtonB))
                {
                    simulateEscape = simulateEscapeDown = false;
                    simulateEscapeUp = true;
                }
                else if (Moga_Input.GetKey(mControllerManager.p1ButtonB))
                {
                    simulateEscapeUp = simulateEscapeDown = false;
                    simulateEscape = true;
                }
                else
                {
                    simulateEscape = simulateEscapeDown = false;
                    simulateEscapeUp = false;
                }

                // The horizontal limit is orthographicSize * aspect, the half-width of the view;
                // with size 5 and aspect 1.6 the limit is 8, so from x = 7.9 a step of 0.125 would
                // reach 8.025 and is cut to 0.1.
                if (horAx > 0)
                {
                    if ((transform.localPosition.x + horAx) > ((Camera.main.orthographicSize * Camera.main.aspect)))
                    {
                        horAx = (Camera.main.orthographicSize * Camera.main.aspect) -  transform.localPosition.x;
                    }
                }
                else
                {
                    // A zero step also takes this branch, so a cursor already left of the edge is
                    // pulled back onto it.
                    if ((transform.localPosition.x + horAx)  < ((-(Camera.main.orthographicSize * Camera.main.aspect))))
                    {
                        horAx = -(Camera.main.orthographicSize * Camera.main.aspect) - transform.localPosition.x;
                    }
                }

                // The vertical limit is orthographicSize alone, the half-height of the view.
                if (verAx > 0)
                {
                    if ((transform.localPosition.y + verAx) > ((Camera.main.orthographicSize )))
                    {
                        verAx = (Camera.main.orthographicSize ) - transform.localPosition.y;
                    }
                }
                else
                {
                    if ((transform.localPosition.y + verAx)  < ((-(Camera.main.orthographicSize))))
                    {
                        verAx = -(Camera.main.orthographicSize) - transform.localPosition.y;
                    }
                }

                transform.Translate(horAx, verAx, 0);


            }
            else
            {
                // Disconnected: the cursor is hidden and all six flags keep whatever values they
                // last had.
                childRenderer.enabled = false;
            }
        }
        else
        {
            // No manager yet: the cursor stays hidden and the lookup is retried every frame.
            childRenderer.enabled = false;
            if (GameObject.Find("MogaControllerManager(Clone)") != null)
            {
                mControllerManager = GameObject.Find("MogaControllerManager(Clone)").GetComponent<Moga_ControllerManager>();
            }
        }
    }
}
