/*
 * Loads the scene named by level when the cross-platform button named buttonName is pressed.
 */
using UnityEngine;

public class StartGame : MonoBehaviour
{

    public string level = "Level1";
    public string buttonName = "Start";

    void Update()
    {
        if (CrossPlatformInput.GetButtonDown(buttonName))
        {
            Application.LoadLevel(level);
        }
    }
}
