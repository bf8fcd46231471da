/*
 * Plays the end-of-level menu entrance. The panel fades to full alpha; then either all three items
 * slide in (game over) or items 1 and 2 slide in and item 0 bounces up with a punch sound
 * (completed). Each item gets a sound effect, with 0.4 s between items. menuObjectRects needs at
 * least three entries.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameEndAnim : MonoBehaviour
{
    RectTransform fadeRect;
    public RectTransform[] menuObjectRects;

    public bool menuType; // true completed, false game over
    void Start()
    {
        fadeRect = GetComponent<RectTransform>();
        LeanTween.alpha(fadeRect, 1, .3f);
        if(menuType)
        StartCoroutine(MoveCompleted());
        else
        StartCoroutine(MoveGameOver());
    }
    IEnumerator MoveGameOver()
    {
        for (int i = 0; i < 3; i++)
        {
            menuObjectRects[i].gameObject.SetActive(true);
            LeanTween.moveX(menuObjectRects[i], 0, .4f).setEaseInOutBack();
            SoundManager.instance.PlaySoundEffect();
            yield return new WaitForSeconds(.4f);
        }
    }
    IEnumerator MoveCompleted()
    {
        for (int i = 1; i < 3; i++)
        {
            menuObjectRects[i].gameObject.SetActive(true);
            LeanTween.moveX(menuObjectRects[i], 0, .5f).setEaseInOutBack();
            SoundManager.instance.PlaySoundEffect();
            yield return new WaitForSeconds(.4f);
        }
        // The scale tween starts before the object is activated, so the item appears already
        // animating.
        LeanTween.scale(menuObjectRects[0], Vector3.one, .5f).setEaseOutBounce();
        menuObjectRects[0].gameObject.SetActive(true);
        yield return new WaitForSeconds(.1f);
        SoundManager.instance.PlayPunchSound();
    }
}
