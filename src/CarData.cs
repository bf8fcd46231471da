/*
 * Serializable car list: one slot per car, holding whether it is unlocked.
 */
using System;

[Serializable]
public class CarData
{
    public CarDataSlot[] carDataSlots;
}

[Serializable]
public class CarDataSlot
{
    public bool isCarUnlocked;
}
