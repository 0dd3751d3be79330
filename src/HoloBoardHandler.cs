/*
 * Cycles the child boards under HoloBoardHolder, showing only the one at the current index. Boards
 * change through next/previous buttons or a timer that also fills a row of lights as the wait
 * runs. After each step, CheckIfIndexIsTaken compares the index with every other handler found in
 * Start and keeps stepping while another handler shows it. Each button press restarts the timer
 * coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

[AddComponentMenu("Scripts/GUI/Misc/Holo Board Handler")]
public class HoloBoardHandler : MonoBehaviour {
    public float AutomaticSwitchTime;
    public int StartIndex;

    public Transform HoloBoardHolder;
    /// <summary>
    /// Index into HoloBoardHolder's children. Next and previous steps wrap it into the range 0 to
    /// childCount - 1 before SwitchBoards uses it.
    /// </summary>
    int _CurrentHoloBoard;

    List<HoloBoardHandler> _OtherHandlers;
    /// <summary>
    /// Nesting depth of the stepping in CheckIfIndexIsTaken, which caps the chain at childCount
    /// steps.
    /// </summary>
    int _TakenSteps;

    public RectTransform LightHolder;

	// Use this for initialization
	void Start () {
        _CurrentHoloBoard = StartIndex;

        SwitchBoards();
        if (AutomaticSwitchTime > 0)
        {
            // Started by name so the button handlers can stop it with StopCoroutine(string), which
            // only stops coroutines started the same way.
            StartCoroutine("AutoSwitchTimer");
        }

        // This is a snapshot of the handlers present at Start; handlers created later are not
        // checked.
        _OtherHandlers = new List<HoloBoardHandler>();
        foreach (HoloBoardHandler handler in FindObjectsOfType<HoloBoardHandler>())
        {
            if(handler != this)
            {
                _OtherHandlers.Add(handler);
            }
        }
	}
	
    void SwitchBoards()
    {
        foreach(Transform childTransform in HoloBoardHolder)
        {

            // The current index must be a valid child index, or GetChild throws.
            bool active = childTransform == HoloBoardHolder.GetChild(_CurrentHoloBoard);
            childTransform.gameObject.SetActive(active);

            CanvasGroup group = childTransform.GetComponent<CanvasGroup>();
            if(group != null)
            {
                // Hidden boards that carry a CanvasGroup also stop taking input.
                group.interactable = active;
            }
        }
    }

    /// <summary>
    /// Steps one more board in the same direction when another handler shows the same index; the
    /// button handlers restart the timer in that case. When every board is taken, it stops once
    /// each has been tried.
    /// </summary>
    void CheckIfIndexIsTaken(bool increment)
    {
        if(_TakenSteps >= HoloBoardHolder.childCount)
        {
            return;
        }
        foreach(HoloBoardHandler otherHandler in _OtherHandlers)
        {
            if(_CurrentHoloBoard == otherHandler._CurrentHoloBoard)
            {
                // Recursion continues until a free index is found or every board was tried.
                _TakenSteps++;
                if(increment)
                {
                    OnNextButtonPressed();
                }
                else
                {
                    OnPrevButtonPressed();
                }
                _TakenSteps--;
                break;
            }
        }
    }

    IEnumerator AutoSwitchTimer()
    {
        // As in Start, a switch time of 0 or less means no automatic switching.
        if (AutomaticSwitchTime <= 0)
        {
            yield break;
        }
        while(enabled)
        {
            float time = 0;
            while (time < AutomaticSwitchTime)
            {
                if (LightHolder != null)
                {

                    // The number of lit lights grows with elapsed time. With 5 lights and a 4
                    // second switch time, at 1.6 seconds 5 × 0.4 = 2, so lights 0 and 1 are lit.
                    int lightCount = Mathf.RoundToInt(LightHolder.childCount * (time / AutomaticSwitchTime));

                    for (int i = 0; i < LightHolder.childCount; i++)
                    {
                        Transform light = LightHolder.GetChild(i);

                        Image lightImage = light.GetChild(0).GetComponent<Image>();
                        lightImage.enabled = i + 1 <= lightCount;
                    }
                }
                
                time += Time.deltaTime;
                yield return new WaitForEndOfFrame();
            }
            _CurrentHoloBoard++;
            if(_CurrentHoloBoard >= HoloBoardHolder.childCount)
            {
                _CurrentHoloBoard = 0;
            }

            CheckIfIndexIsTaken(true);

            SwitchBoards();
        }

    }

    public void OnNextButtonPressed()
    {
        _CurrentHoloBoard++;
        if(_CurrentHoloBoard >= HoloBoardHolder.childCount)
        {
            _CurrentHoloBoard = 0;
        }

        // A taken index re-enters this method through CheckIfIndexIsTaken, so SwitchBoards and the
        // timer restart run once for each nested step.
        CheckIfIndexIsTaken(true);

        SwitchBoards();

        StopCoroutine("AutoSwitchTimer");
        StartCoroutine("AutoSwitchTimer");
    }
    public void OnPrevButtonPressed()
    {
        _CurrentHoloBoard--;
        if (_CurrentHoloBoard < 0)
        {
            _CurrentHoloBoard = HoloBoardHolder.childCount - 1;
        }

        CheckIfIndexIsTaken(false);

        SwitchBoards();

        StopCoroutine("AutoSwitchTimer");
        StartCoroutine("AutoSwitchTimer");
    }
}
