/*
 * Reveals a string one character at a time into a UI text after a one-second delay, then shows the
 * OK button, pauses gameplay sound and freezes time; skipping stops the reveal and shows the whole
 * string.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

public class LetterTyping : MonoBehaviour
{
    public Text MyText;
    public UIHandler uiHandlerScript;
    public SoundManager soundManager;
    private Coroutine printingCoroutine;

    public void StartPrinting(string str)
    {
        printingCoroutine = StartCoroutine(StartTextAnimation(str));
    }

    private IEnumerator StartTextAnimation(string str)
    {
        yield return new WaitForSeconds(1f);

        for(int i = 0; i < str.Length; i++)
        {
            // Appends to whatever text is already shown, so a 10-character string takes about 0.2
            // seconds after the delay.
            MyText.text += str[i];
            yield return new WaitForSeconds(0.02f);
        }
        uiHandlerScript.okButton.SetActive(true);
        soundManager.PauseGP();
        Time.timeScale = 0;
    }

    public void SkipPrinting(string str)
    {
        StopCoroutine(printingCoroutine);
        // Assigns rather than appends, so characters already revealed are not repeated.
        MyText.text = str;
    }

}
