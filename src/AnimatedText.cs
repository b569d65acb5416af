/*
 * Types out the attached TextMeshProUGUI text one character at a time: Start takes the current
 * text, clears it and starts a coroutine that appends one character per delayBetweenCharacters, so
 * 20 characters at 0.1 take about 2 seconds.
 */
using System.Collections;
using UnityEngine;
using TMPro;

public class AnimatedText : MonoBehaviour
{
    public TextMeshProUGUI textComponent;
    public float delayBetweenCharacters = 0.1f;

    private string originalText;

    void Start()
    {
        textComponent = GetComponent<TextMeshProUGUI>();
        originalText = textComponent.text;
        textComponent.text = string.Empty;

        StartCoroutine(AnimateText());
    }

    IEnumerator AnimateText()
    {
        for (int i = 0; i < originalText.Length; i++)
        {
            textComponent.text += originalText[i];
            yield return new WaitForSeconds(delayBetweenCharacters);
        }
    }
}
