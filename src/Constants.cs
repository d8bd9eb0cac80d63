/// <summary>
/// Game-wide settings held in mutable static fields: the game mode, the seconds allowed for three
/// episodes of five levels each, the HUD's feedback messages and the XP amounts.
/// </summary>
public static class Constants
{
    public enum GAME_MODE
    {
        EASY,
        NINJA,
        FUN
    }

    /// <summary>
    /// Starts at EASY and can be changed at run time.
    /// </summary>
    public static GAME_MODE GameMode = GAME_MODE.EASY;

    // Seconds allowed for each level, by episode and level.
    public static float[,] timePerLevel =
    {
        { 120, 120, 150, 150, 180 },
        { 150, 150, 180, 180, 210 },
        { 180, 180, 210, 210, 240 }
    };

    /// <summary>
    /// Most messages come in pairs, with Error for a mistake and Cor for the correct action. The
    /// speed and collision messages have only the error form.
    /// </summary>
    public static string msgBeltError = "Fasten your seatbelt!";
    public static string msgBeltCor = "Seatbelt on!";
    public static string msgIndiError = "Wrong indicator!";
    public static string msgnoIndiError = "Use your indicator!";
    public static string msgIndiCor = "Good indicating!";
    public static string msgNoCrossingError = "Don't cross the line!";
    public static string msgSignalError = "You ran a red light!";
    public static string msgSignalCor = "Stopped at the signal!";
    public static string msgSpeedError = "Too fast!";
    public static string msgCollision = "Collision!";

    /// <summary>
    /// XP amounts, matched by name to the messages. A collision carries the most, at 25.
    /// </summary>
    public static int beltXP = 10;
    public static int indiXP = 10;
    public static int nocrossingXP = 15;
    public static int signalXP = 20;
    public static int speedXP = 15;
    public static int collisionXP = 25;
    public static string xp = "xp";
}
