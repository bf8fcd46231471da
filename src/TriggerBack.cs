/// <summary>
/// On the car's back point.
/// </summary>
public class TriggerBack : ParkTrigger<TriggerBack>
{
}
