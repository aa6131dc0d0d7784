// Stand-in for the gamepad SDK (Moga_Input and Moga_ControllerManager). There is no gamepad: the
// host says whether one is connected, and its buttons and stick are the keys and axes the host
// presses through UnityEngine.Input.
using UnityEngine;

public static class Moga_Input
{
    public static bool isConnected;

    public static float GetAxis(string axisName)
    {
        return isConnected ? Input.GetAxis(axisName) : 0;
    }

    public static bool GetKeyDown(KeyCode key)
    {
        return isConnected && Input.GetKeyDown(key);
    }

    public static bool GetKeyUp(KeyCode key)
    {
        return isConnected && Input.GetKeyUp(key);
    }

    public static bool GetKey(KeyCode key)
    {
        return isConnected && Input.GetKey(key);
    }
}

/// <summary>
/// The button and axis names of the first controller.
/// </summary>
public class Moga_ControllerManager : MonoBehaviour
{
    public KeyCode p1ButtonA = KeyCode.JoystickButton0;
    public KeyCode p1ButtonB = KeyCode.JoystickButton1;
    public KeyCode p1ButtonX = KeyCode.JoystickButton2;
    public KeyCode p1ButtonY = KeyCode.JoystickButton3;
    public KeyCode p1ButtonSelect = KeyCode.JoystickButton6;
    public KeyCode p1ButtonStart = KeyCode.JoystickButton7;
    public string p1AxisHorizontal = "Horizontal";
    public string p1AxisVertical = "Vertical";
}
