/*
 * Reads, writes and appends whole text files and reads or changes single lines addressed by a
 * one-based number. Each method opens and closes its own stream, so nothing is kept between calls.
 * Reads use Encoding.Default, and a missing file reads as empty.
 */
using UnityEngine;
using System.Text;
using System.IO;

class TextDatei
{
    public string ReadFile(string sFilename)
    {
        string sLines = string.Empty;
        if (File.Exists(sFilename))
        {
            StreamReader Sr = new StreamReader(sFilename, Encoding.Default);
            sLines = Sr.ReadToEnd();
            Sr.Close();
        }
        return (sLines);
    }

    public void WriteFile(string sFilename, string sLines)
    {
        StreamWriter W = new StreamWriter(sFilename);
        W.Write(sLines);
        W.Close();
    }

    public void Append(string sFilename, string sLines)
    {
        StreamWriter W = new StreamWriter(sFilename, true);
        W.Write(sLines);
        W.Close();
    }

    public string ReadLine(string sFilename, int iLine)
    {
        string sLines = string.Empty;
        // Stops once line iLine has been read, so iLine 3 returns the third line. A file with
        // fewer lines gives an empty result, and so does an iLine of 0 or less.
        float Count = 0;
        if (File.Exists(sFilename))
        {
            StreamReader Sr = new StreamReader(sFilename, Encoding.Default);
            while (!Sr.EndOfStream && Count < iLine)
            {
                Count++;
                sLines = Sr.ReadLine();
            }
            Sr.Close();
            if (Count < iLine) sLines = string.Empty;
        }
        return (sLines);
    }

    public void WriteLine(string sFilename, int iLine, string sLines, bool bReplace)
    {
        string sDaten = string.Empty;
        // Lines are split on \r\n only, so bare \n line ends do not separate lines.
        string[] TrennZeichen = { "\r\n" };
        if (File.Exists(sFilename))
        {
            StreamReader Sr = new StreamReader(sFilename, Encoding.Default);
            sDaten = Sr.ReadToEnd();
            Sr.Close();
        }
        string[] Zeilen = sDaten.Split(TrennZeichen, System.StringSplitOptions.None);
        // Within range, bReplace false inserts sLines as a new line before line iLine, while true
        // overwrites that line; the lines are then rejoined with \r\n. An iLine of 0 or less
        // throws.
        if (Zeilen.Length >= iLine)
        {
            if (!bReplace)
                Zeilen[iLine - 1] = sLines + "\r\n" + Zeilen[iLine - 1];
            else
                Zeilen[iLine - 1] = sLines;
            sDaten = string.Empty;
            for (int i = 0; i < Zeilen.Length - 1; i++)
                sDaten = sDaten + Zeilen[i] + "\r\n";
            sDaten += Zeilen[Zeilen.Length - 1];
        }
        else
        {
            for (int i = 0; i < iLine - Zeilen.Length; i++)
                sDaten += "\r\n";
            sDaten += sLines;
        }
        StreamWriter W = new StreamWriter(sFilename);
        W.Write(sDaten);
        W.Close();
    }
}
