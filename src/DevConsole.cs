/*
 * Copies the static ConsoleLine into a UI Text, appending each new non-empty value.
 */
using UnityEngine;
using UnityEngine.UI;

public class DevConsole : MonoBehaviour
{
    public static string ConsoleLine;
    public Text consoleTXT;

    private string _tempLine = string.Empty;

    private void Awake()
    {
        consoleTXT = GetComponent<Text>();
    }

    private void LateUpdate()
    {
        // Setting the same line twice in a row appends it only once.
        if (_tempLine != ConsoleLine && ConsoleLine != string.Empty)
        {
            consoleTXT.text += ConsoleLine;
            _tempLine = ConsoleLine;
        }
    }
}
