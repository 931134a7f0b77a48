/// <summary>
/// Counts the floors generated so far, and holds the floors from safeLandStartFloor up to but not
/// including safeLandEndFloor that are kept plain for a landing after a flight.
/// </summary>
public class FloorCount
{
    public int globalFloorCount = 0;
    public int safeLandStartFloor = 0;
    public int safeLandEndFloor = 0;

    /// <summary>
    /// Generation starts again from floor 0 with an empty safe range.
    /// </summary>
    public void Reset()
    {
        globalFloorCount = 0;
        safeLandStartFloor = 0;
        safeLandEndFloor = 0;
    }
}
