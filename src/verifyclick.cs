/// <summary>
/// Click state shared by the two sides' cows: the next reserve slot to place from (actualpos,
/// actualpos1), the selected cow's Plane.pos or -1 (intialpos for player 2, intialpos1 for player
/// 1), and testbouff, 1 while a capture is pending.
/// </summary>
public class verifyclick
{
    public static int actualpos;
    public static int actualpos1;
    public static int intialpos = -1;
    public static int intialpos1 = -1;
    public static int testbouff;
}
