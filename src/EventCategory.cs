/// <summary>
/// Splits events into two categories, pinned to the integer values 0 and 1.
/// </summary>
public enum EventCategory
{
    GameBehaviour = 0,
    Monetisation = 1
}
