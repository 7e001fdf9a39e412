/*
 * Plays a splash animation on one image while the Loading scene loads in the background. Scene
 * activation is held until a 2.2-second timer flips a shared flag, so the scene switch waits for
 * the splash to finish.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class GameSplush : MonoBehaviour
{
    public Image Splush;
    AsyncOperation async;
    private bool isShowOver = false;
    // Use this for initialization
    void Start()
    {
        isShowOver = false;
        var showMove = Splush.rectTransform.DOScale(1f, 1f);
        var showFade = Splush.DOFade(1f, 1f);
        var hideFade = Splush.DOFade(0f, 0.5f);
        hideFade.SetEase(Ease.InCubic);
        var seq = DOTween.Sequence();
        seq.Append(showMove);
        seq.Join(showFade);
        // Scale and fade-in run together for 1s, then a 0.5s hold and a 0.5s fade-out end the
        // splash at 2.0s, just before the 2.2s flag.
        seq.AppendInterval(0.5f);
        seq.Append(hideFade);
        StartCoroutine(GoLoading());
        StartCoroutine(GoToSenceSync());
    }

    IEnumerator GoLoading()
    {
        yield return new WaitForSeconds(2.2f);
        isShowOver = true;
    }

    protected IEnumerator GoToSenceSync()
    {
        async = SceneManager.LoadSceneAsync("Loading");
        async.allowSceneActivation = false;
        while (true)
        {
            if(!async.isDone && isShowOver == true)
            {
                async.allowSceneActivation = true;
                yield return async;
            }
            else
            {
                yield return null;
            }
        }
    }
}
