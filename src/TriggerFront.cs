/// <summary>
/// On the car's front point.
/// </summary>
public class TriggerFront : ParkTrigger<TriggerFront>
{
}
