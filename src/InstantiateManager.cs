using UnityEngine;

/// <summary>
/// The level's car, prize and tickets, and its parking bay: one bay object moved from point to
/// point as each bay is finished.
/// </summary>
public class InstantiateManager : MonoBehaviour
{
    public static InstantiateManager instance;

    public Rigidbody carRigidbody;
    public int levelPrize;
    public int requiredTicket;
    public GameObject finish;
    public Transform[] finishPoints;

    void Awake()
    {
        instance = this;
    }

    public int LevelFinishCount()
    {
        return finishPoints.Length;
    }

    public void GoNextFinish(int index)
    {
        finish.transform.position = finishPoints[index].position;
        finish.transform.rotation = finishPoints[index].rotation;
    }
}
