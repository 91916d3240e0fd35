/*
 * Sends the app to the title scene once the splash screen is no longer showing, checking in Awake,
 * in Start, every frame and on resume from pause.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EmptyManager : MonoBehaviour
{
    private float reloadDelta;
    private float reloadInterval = 1f;
    // Use this for initialization
    void Start()
    {
        if (!Application.isShowingSplashScreen)
        {
            SceneManager.LoadScene("TitleScene");
        }
    }

    private void Awake()
    {
        if (!Application.isShowingSplashScreen)
        {
            SceneManager.LoadScene("TitleScene");
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!Application.isShowingSplashScreen)
        {
            SceneManager.LoadScene("TitleScene");
        }

        // Apart from the splash check, this timer reloads the title scene whenever more than one
        // second has built up, then resets it to zero.
        reloadDelta += Time.deltaTime;
        if (reloadDelta > reloadInterval)
        {
            SceneManager.LoadScene("TitleScene");
            reloadDelta = 0.0f;
        }

      }
    void OnApplicationPause(bool status)
    {
        if (status)
        {
        }
        else if (!Application.isShowingSplashScreen)
        {
                SceneManager.LoadScene("TitleScene");
        }
    }

}
