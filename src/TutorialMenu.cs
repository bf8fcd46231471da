/*
 * Runs a step-by-step tutorial overlay on the menu. Start schedules step 1; each Show_ method sets
 * tutorialIndex, moves or resizes a cut-out mask and swaps which outer mask is shown. While
 * canTouchToContinue is true, Update checks only the trigger for the current step: a mouse press
 * or a UIManager object becoming active or inactive. The TypeSentence coroutine types speech text
 * and then turns on the blinking touch-to-continue prompt. The last step hides the canvas once the
 * loading object is active.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TutorialMenu : MonoBehaviour
{
    public Text menText;
    public string contentText;
    public Text touchToContinue;
    public RectTransform backgroundImage;
    public RectTransform menRect;
    public RectTransform[] rectPositions;
    public GameObject[] outerMasks;
    public GameObject mask;
    private Canvas tutorialCanvas;
    /// <summary>
    /// Gates every check in Update. TypeSentence sets it true through ShowTouchToContinue when
    /// typing ends, and Show_2 to Show_5 set it directly.
    /// </summary>
    private bool canTouchToContinue;
    /// <summary>
    /// Holds the current step. It stays 0 until Show_1 runs, so Update ignores input during the
    /// first half second.
    /// </summary>
    private int tutorialIndex;
    public float letterPause = 0.1f;
    private float scaleTime =0.5f;
    // Start is called before the first frame update
    void Start()
    {
        tutorialIndex = 0;
        canTouchToContinue = false;
        tutorialCanvas = GetComponent<Canvas>();
        // Show_1 is found by its name string, so renaming that method also means changing this
        // string.
        Invoke("Show_1", 0.5f);
    }

    // Update is called once per frame
    void Update()
    {
        if(canTouchToContinue)
        {
            if(tutorialIndex==1)
            {
                // GetMouseButtonDown needs a fresh press, while step 6 uses GetMouseButton, which
                // is true on every frame the button is held.
                if (Input.GetMouseButtonDown(0))
                {
                    Show_2();
                }
            }else if (tutorialIndex==2)
            {
                if(UIManager.instance.mainButtons[1].gameObject.activeInHierarchy)
                {
                    Show_3();
                }
            }else if (tutorialIndex == 3)
            {
                if(!UIManager.instance.garageBuy.gameObject.activeInHierarchy)
                {
                    Show_4();
                }
            }else if (tutorialIndex == 4)
            {
                if (UIManager.instance.mainButtons[0].gameObject.activeInHierarchy)
                {
                    Show_5();
                }
            }else if (tutorialIndex == 5)
            {
                if(UIManager.instance.levelSelectIndustrial.activeInHierarchy)
                {
                    Show_6();
                }
            }
            else if (tutorialIndex == 6)
            {
                if (Input.GetMouseButton(0))
                {
                    Show_7();
                }
            }
            else if (tutorialIndex == 7)
            {
                if (UIManager.instance.loading.activeInHierarchy)
                {
                    // Clearing the flag stops all further Update checks, so the canvas is not
                    // hidden again.
                    tutorialCanvas.gameObject.SetActive(false);
                    canTouchToContinue = false;
                }
            }
        }
    }
    private void Show_1()
    {
        Utils.MoveXIn(menRect);
        contentText =  LocalizationService.Instance.GetTextByKey("helloDriver");
        // TypeSentence appends to whatever menText already holds.
        StartCoroutine(TypeSentence(contentText));
        tutorialIndex = 1;
    }
    private void Show_2()
    {
        Utils.MoveXOut(menRect, 600);

        // Turns on the cut-out and grows it to full size. The flag stays true, so the step 2 check
        // starts on the next frame.
        mask.GetComponent<ToJ.Mask>().IsMaskingEnabled = true;
        LeanTween.scale(mask, new Vector3(1, 1,1), scaleTime);
        canTouchToContinue = true;
        tutorialIndex = 2;
        outerMasks[0].SetActive(true);
        // Stops the alpha ping-pong loop started in ShowTouchToContinue.
        LeanTween.cancel(touchToContinue.gameObject);
    }
    private void Show_3()
    {
        void onComplete()
        {
            RectTransform rectMask = mask.GetComponent<RectTransform>();
            Utils.SwapRectTransform(rectMask, rectPositions[0]);
            LeanTween.scale(mask, new Vector3(1, 1, 1), scaleTime);
        }
        // Grows the mask to 6 first. Only when that tween completes is it moved to
        // rectPositions[0] and shrunk back to 1.
        LeanTween.scale(mask, new Vector3(6, 6, 6), scaleTime).setOnComplete(onComplete);
        
        canTouchToContinue = true;
        tutorialIndex = 3;
        outerMasks[0].SetActive(false);
        outerMasks[1].SetActive(true);
    }
    private void Show_4()
    {
        void onComplete()
        {
            RectTransform rectMask = mask.GetComponent<RectTransform>();
            Utils.SwapRectTransform(rectMask, rectPositions[1]);
            LeanTween.scale(mask, new Vector3(1, 1, 1), scaleTime);
        }
        LeanTween.scale(mask, new Vector3(6, 6, 6), scaleTime).setOnComplete(onComplete);

        canTouchToContinue = true;
        tutorialIndex = 4;
        outerMasks[1].SetActive(false);
        outerMasks[2].SetActive(true);
    }
    private void Show_5()
    {
        void onComplete()
        {
            RectTransform rectMask = mask.GetComponent<RectTransform>();
            Utils.SwapRectTransform(rectMask, rectPositions[2]);
            // Unlike steps 3 and 4, the mask ends at (2,2,1), which keeps the cut-out twice as
            // wide around the third target.
            LeanTween.scale(mask, new Vector3(2,2, 1), scaleTime);
        }
        LeanTween.scale(mask, new Vector3(6, 6, 6), scaleTime).setOnComplete(onComplete);

        canTouchToContinue = true;
        tutorialIndex = 5;
        outerMasks[2].SetActive(false);
        outerMasks[3].SetActive(true);
    }
    private void Show_6()
    {
        // Masking and input are off while the second sentence types. Input comes back through
        // WaitMen, TypeSentence and ShowTouchToContinue.
        canTouchToContinue = false;
        mask.GetComponent<ToJ.Mask>().IsMaskingEnabled = false;

        touchToContinue.gameObject.SetActive(false);
        // Clears the first sentence so the next one is not appended to it.
        menText.text = string.Empty;
        StartCoroutine(WaitMen());
        tutorialIndex = 6;
    }
    private void Show_7()
    {
        Utils.MoveXOut(menRect, 600);
        mask.GetComponent<ToJ.Mask>().IsMaskingEnabled = true;

        RectTransform rectMask = mask.GetComponent<RectTransform>(); 
        // Reuses the step 4 position and outer mask, but moves the mask at once with no scale-up
        // tween.
        Utils.SwapRectTransform(rectMask, rectPositions[1]); 

        outerMasks[3].SetActive(false);
        outerMasks[2].SetActive(true);

        LeanTween.cancel(touchToContinue.gameObject);
        
        tutorialIndex = 7;
        LeanTween.scale(mask, new Vector3(1, 1, 1), scaleTime);
        // Stores tutorial_menu as 1 as soon as step 7 starts, before the loading check hides the
        // canvas.
        PlayerPrefs.SetInt("tutorial_menu", 1);
    }
    private void ShowTouchToContinue()
    {
        touchToContinue.gameObject.SetActive(true);
        RectTransform rect = touchToContinue.GetComponent<RectTransform>();
        // Starts the prompt at alpha 60/255 and ping-pongs it to full alpha over 1 s until a
        // LeanTween.cancel call.
        touchToContinue.color = new Color32(255, 255, 255, 60);

        LeanTween.textAlpha(rect, 1, 1).setLoopPingPong();
        canTouchToContinue = true;
    }
    IEnumerator WaitMen()
    {
        yield return new WaitForSeconds(0.5f);
        Utils.MoveXIn(menRect);
        contentText = LocalizationService.Instance.GetTextByKey("toEarnMoney");
        StartCoroutine(TypeSentence(contentText));
    }
    IEnumerator TypeSentence(string sentence)
    {
        foreach (char letter in sentence.ToCharArray())
        {
            // Shows one character every letterPause seconds; for example, 40 characters at 0.1 s
            // take about 4 s before the prompt appears.
            menText.text += letter;
            yield return new WaitForSeconds(letterPause);
        }
        ShowTouchToContinue();
    }
}
