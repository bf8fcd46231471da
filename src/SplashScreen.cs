/*
 * Plays an intro logo animation, then loads scene 1 asynchronously behind a fill bar.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SplashScreen : MonoBehaviour
{
    public float endNeutrino;
    public float endPs;
    public GameObject psLogo;
    public GameObject loading;
    public Image loadingImg;
    public RectTransform rectNeutrinoSpec;
    public RectTransform rectNeutrinoLogo;
    WaitForEndOfFrame wait = new WaitForEndOfFrame();

    void Start()
    {
        // One ping-pong loop moves the panel out to endNeutrino and back, and only then does the
        // logo fade start.
        LeanTween.moveX(rectNeutrinoSpec, endNeutrino, .8f).setLoopPingPong(1).setOnComplete(() =>
        {
            ShowPsLogo();
        });
    }    

    private void ShowPsLogo()
    {
        LeanTween.alpha(rectNeutrinoLogo, 0f, .3f).setOnComplete(() =>
        {
            psLogo.gameObject.SetActive(true);

            // Loading starts only after the logo has faded out over 0.3 seconds.
            StartCoroutine(LoadScene());
        });
    }

    private IEnumerator LoadScene()
    {
        loading.SetActive(true);
        var result = SceneManager.LoadSceneAsync(1);

        while(!result.isDone)
        {
            // The bar follows the load's progress once per frame until it is done.
            loadingImg.fillAmount = result.progress;
            yield return wait;
        }
    }
}
