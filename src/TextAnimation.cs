/*
 * Types a string into a UI text one character every 0.03 seconds, with a sound per character while
 * the stored audio preference is 0 or unset. Level 1 reveals the controls panel only after the
 * text is typed, then types the constant option text and shows the cursor and joystick choices;
 * other levels show the panel and buttons first and hide the option text.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class TextAnimation : MonoBehaviour {
    public Text MyText;
    public Text optionText;
    public GameObject controlsDifficulty;
    public GameObject cursorControl;
    public GameObject joystickControl;
    public GameObject okButton;
    public GameObject reloadButton;
    public GameObject doubleHealth;
    
    public GameManager gameManagerHandler;

    /// <summary>
    /// Characters are appended, never cleared, so overlapping calls interleave their output in
    /// MyText.
    /// </summary>
    public void startPrinting(string str) {
        StartCoroutine(StartTextAnimation(str));
    }

    IEnumerator StartTextAnimation(string str) {
        if (gameManagerHandler.level != 1) {
            controlsDifficulty.SetActive(true);
            optionText.gameObject.SetActive(false);
            okButton.SetActive(true);
            reloadButton.SetActive(true);
            doubleHealth.SetActive(true);
        }
        for (int i = 0; i < str.Length; i++) {
            MyText.text = MyText.text + str[i];
            if (PlayerPrefs.GetInt(myPlayerPrefs.isAudio, 0) == 0) {
                audio.Play();
            }
            // For example, a 100-character string finishes after about 3 seconds.
            yield return new WaitForSeconds(0.03f);
        }
        if (gameManagerHandler.level == 1) {
            controlsDifficulty.SetActive(true);
            yield return new WaitForSeconds(0.03f);
            // Appends to whatever optionText already holds.
            for (int i = 0; i < myGameConstants.optionText.Length; i++) {
                optionText.text = optionText.text + myGameConstants.optionText[i];
                if (PlayerPrefs.GetInt(myPlayerPrefs.isAudio, 0) == 0) {
                    audio.Play();
                }
                yield return new WaitForSeconds(0.03f);
            }
            cursorControl.SetActive(true);
            joystickControl.SetActive(true);
            yield return new WaitForSeconds(0.25f);
        }
    }
}
