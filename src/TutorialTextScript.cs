/*
 * Shows a tutorial text object at the start of Level01 or Level10, chosen by scene name; other
 * scenes show nothing.
 */
using UnityEngine;
using System.Collections;

public class TutorialTextScript : MonoBehaviour {

    public GameObject level1, level10;

    void Start()
    {
        if (Application.loadedLevelName == "Level01")
        {
            print("level 1 cour called");
            StartCoroutine(level1Coroutine());
        }
        if (Application.loadedLevelName == "Level10")
        {
            StartCoroutine(level10Coroutine());
        }
    }
    IEnumerator level1Coroutine()
    {
        print("in level 1 cour called");
        level1.SetActive(true);
        // The text stays active for two seconds of scaled time, then is hidden again.
        yield return new WaitForSeconds(2);
        level1.SetActive(false);
        
    }

    IEnumerator level10Coroutine()
    {
        level10.SetActive(true);
        yield return new WaitForSeconds(2);
        level10.SetActive(false);

    }
     
}
