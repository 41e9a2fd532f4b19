/*
 * Sets the text to a randomly picked entry.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerBubble : MonoBehaviour 
{
    public Text text;
    public string[] strings;

    public void RandomText()
    {
        // The strings array must not be empty; Random.Range(0, 0) returns 0, which is then an
        // invalid index.
        text.text = strings[Random.Range(0, strings.Length)];
    }
}
