/// <summary>
/// Holds no state and has only an empty public constructor.
/// </summary>
public class Reachability
{
    public Reachability()
    {
    }
}
