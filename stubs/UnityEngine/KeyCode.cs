// Stand-in for Unity's KeyCode: Escape, the letters and the gamepad buttons the scripts name, with Unity's values.
namespace UnityEngine
{
    public enum KeyCode
    {
        Escape = 27,
        A = 97,
        E = 101,
        Q = 113,
        W = 119,
        JoystickButton0 = 330,
        JoystickButton1 = 331,
        JoystickButton2 = 332,
        JoystickButton3 = 333,
        JoystickButton6 = 336,
        JoystickButton7 = 337
    }
}
