/*
 * Shows the error title and message that the code loading the Error scene left in
 * Config.Runtime.Values.
 */
using UnityEngine;
using UnityEngine.UI;
using static Config;

public class ErrorDisplay : MonoBehaviour
{
    public Text title;
    public Text content;

    private void Start()
    {
        title.text = Runtime.Values.ErrorTitle;
        content.text = Runtime.Values.ErrorContent;
    }
}
