/*
 * One second after start, moves the best-value and most-popular badges onto two of five slot
 * parents.
 */
using UnityEngine;
using UnityEngine.UI;

public class RemoteControlMenu : MonoBehaviour
{
    public Transform[] uiParents;

    public GameObject bestValueObject;
    public GameObject mostPopularObject;

    public int bestValue = 1;
    public int mostPopular = 4;

    void Start()
    {
        Invoke("SetPositions", 1f);
    }

    private void SetPositions()
    {
        // Slots run from 1 to 5 and must differ; otherwise slots 1 and 4 are used.
        if(bestValue > 0 && bestValue < 6 && mostPopular > 0 && mostPopular < 6 && bestValue != mostPopular)
        {
            SetParent(bestValueObject, bestValue);
            SetParent(mostPopularObject, mostPopular);
        }
        else
        {
            SetParent(bestValueObject, 1);
            SetParent(mostPopularObject, 4);
        }
    }

    private void SetParent(GameObject obj, int i)
    {
        // Slot numbers are 1-based, so slot 1 is uiParents[0]; each badge then sits at the same
        // offset in its slot.
        obj.transform.SetParent(uiParents[i - 1]);
        var rect = obj.GetComponent<RectTransform>();
        rect.anchoredPosition = new Vector2(-55f, 75f);
    }
}
