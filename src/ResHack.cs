using System.Collections;
using UnityEngine;

public class ResHack : MonoBehaviour
{
    float deltaTimes = 0;

    /// <summary>
    /// Measures the frame rate over ten frames after a one-second settle and lowers the resolution
    /// when the device runs below 60 fps.
    /// </summary>
    IEnumerator Start()
    {
        // Set an inital target frame rate of 60 fps.
        Application.targetFrameRate = 60;

        // Wait a little bit to make sure that everything is loaded.
        yield return new WaitForSeconds(1);

        // Meassure the average reciprocal delta time for 10 frames.
        for (int i = 0; i < 10; i++)
        {
            deltaTimes += Time.deltaTime;
            yield return null;
        }

        // Calculate the average frame rate.
        float factor = 1 / (deltaTimes / 10);
        // Debug the value.
        print(factor);
        // Only do the screen resizing if the value is valid (i.e. if it's in the right range).
        if (factor > 0 && factor < 60)
        {
            // Clamp the value and interpret it as a percentage between 75% and 100%.
            factor = Mathf.Clamp(factor / 60, .75f, 1);
            print(factor);
            // Resize the screen.
            Screen.SetResolution((int)(Screen.width * factor), (int)(Screen.height * factor), true);
        }
    }
}
