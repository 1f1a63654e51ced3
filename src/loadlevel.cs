/*
 * Waits three seconds after the scene starts, then loads LoadLevelScene by name.
 */
using System.Collections;
using UnityEngine;

public class loadlevel : MonoBehaviour
{
    private void Start()
    {
        StartCoroutine(this.nextlevel());
    }

    private void Update()
    {
    }

    private IEnumerator nextlevel()
    {
        // This uses scaled time, so a Time.timeScale of zero would stall it indefinitely.
        yield return new WaitForSeconds(3f);
        Application.LoadLevel("LoadLevelScene");
    }
}
