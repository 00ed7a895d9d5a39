/// <summary>
/// The swipe directions that ListingE reads from a touch or a mouse drag; None is a swipe shorter
/// than its MinSwipeLength, or no swipe at all.
/// </summary>
public enum Swiped
{
    None,
    Up,
    Down,
    Left,
    Right,
    UpLeft,
    UpRight,
    DownLeft,
    DownRight
}
