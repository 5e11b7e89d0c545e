/*
 * Formats integers with dots as thousand separators. Also encodes text for the highscore protocol
 * as URL-safe Base64 without padding, with Entschl reversing Verschl.
 */
using System;
using System.Text;

public static class Hilfsfunktionen
{
    // Zahl mit Tausenderpunkten, z.B. 1234567 -> 1.234.567
    public static string FormatGTZ(int Zahl, int Nachkomma)
    {
        return FormatGTZ(Zahl.ToString(), Nachkomma, false);
    }

    public static string FormatGTZ(string Zahl, int Nachkomma, bool Vorzeichen)
    {
        long Wert;
        if (!long.TryParse(Zahl, out Wert)) return Zahl;
        // Example: "-1234567" with Nachkomma 2 gives "-1.234.567,00". Text that is not a whole
        // number comes back unchanged, and zero never gets a "+".
        string Text = Math.Abs(Wert).ToString("#,0", System.Globalization.CultureInfo.InvariantCulture).Replace(',', '.');
        if (Nachkomma > 0) Text += "," + new string('0', Nachkomma);
        if (Wert < 0) return "-" + Text;
        return (Vorzeichen && Wert > 0 ? "+" : string.Empty) + Text;
    }

    // Verschluesselung fuer das Highscore-Protokoll: Base64 ohne '=' mit '-' und '_', damit URL-tauglich
    public static string Verschl(string Text)
    {
        return Convert.ToBase64String(Encoding.UTF8.GetBytes(Text)).TrimEnd('=').Replace('+', '-').Replace('/', '_');
    }

    public static string Entschl(string Text)
    {
        string B64 = Text.Trim().Replace('-', '+').Replace('_', '/');
        // Restores the stripped padding: a length of 3 gets one '=', a length of 2 gets two, and a
        // multiple of 4 gets none.
        B64 = B64.PadRight(B64.Length + (4 - B64.Length % 4) % 4, '=');
        return Encoding.UTF8.GetString(Convert.FromBase64String(B64));
    }
}
