/// <summary>
/// Game-wide flags: isPaused holds the cows' clicks, resuming is raised when the rules pages
/// close, testover is 1 once the game is over.
/// </summary>
public class scriptbutton
{
    public static bool isPaused;
    public static bool resuming;
    public static int testover;
}
