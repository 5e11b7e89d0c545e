// Einstellungen der Spielversion (Edition, Shop, Schrift, Zeitlimit)
public static class PR_Settings
{
    public enum Art { Normal, Ostern, Weihnachten }

    public static Art VersArt = Art.Normal;
    // 0 = Vollversion, 1 = Vollversion mit Bewertung, 2 = unbezahlte Version mit Werbung und Zeitlimit
    public static int Premium = 2;
    public static bool Amazon = false;
    public static bool AmazonSonderDreh = false;
    public static bool SlideMe = false;
    public static bool PC = false;
    public static int FontVergr = 0;
    // Spielzeit der unbezahlten Version in Sekunden
    public static int Timelimit = 1800;
}
