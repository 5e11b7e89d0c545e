/*
 * Lets the level editor place and remove stones by clicking, load a stored level onto the board,
 * and write the whole level list back to its file. Update and the other methods depend on the
 * Logic_Token components fetched in Start.
 */
using UnityEngine;

// Level-Editor: beim Editieren setzt ein Tipp auf ein leeres Feld einen Levelstein, auf einen Stein entfernt ihn
public class PR_Editor_Gamelogic : MonoBehaviour
{
    public bool Editieren;

    private PR_Logic_Spiel Logic_Spiel;
    private PR_Logic_Stein Logic_Stein;
    private PR_Logic_Level Logic_Level;

    void Start()
    {
        GameObject Logic_Token = GameObject.Find("Logic_Token");
        Logic_Spiel = (PR_Logic_Spiel)Logic_Token.GetComponent("PR_Logic_Spiel");
        Logic_Stein = (PR_Logic_Stein)Logic_Token.GetComponent("PR_Logic_Stein");
        Logic_Level = (PR_Logic_Level)Logic_Token.GetComponent("PR_Logic_Level");
    }

    void Update()
    {
        if (!Editieren || Logic_Spiel.Modus != "Editor" || !Input.GetMouseButtonDown(0)) return;
        Logic_Spiel.Maus_Position();
        int x = Logic_Spiel.Maus_x, z = Logic_Spiel.Maus_z;
        // A Maus_x or Maus_z of 0 means the click hit no field.
        if (x == 0 || z == 0) return;
        if (Logic_Stein.Stein_Index[x - 1, z - 1] == -1)
        {
            // Random.Range with ints excludes its upper bound, so the stone is one of the normal
            // IDs 1 to 72. The level mark is set after placing because placing clears it.
            Logic_Stein.Geziehlt_Stein_Setzen(x, z, Random.Range(1, 73));
            Logic_Stein.Start_Steine_Index[x - 1, z - 1] = 1;
        }
        else Logic_Stein.Zuruecksetzen(x, z);
    }

    // Level id zeigen, hinter dem Ende der Liste ein leeres Brett
    public void Level_Laden(int id)
    {
        Logic_Spiel.Feld_Leeren();
        if (id < Logic_Level.Level.Length) Logic_Level.Decodierung_Level(Logic_Level.Level[id]);
    }

    public void Speichern()
    {
        // Joining with newlines writes a trailing line break for an empty last entry. Level_Lesen
        // then splits the file back into the same entries.
        new TextDatei().WriteFile(Logic_Level.Level_Datei, string.Join("\n", Logic_Level.Level));
    }
}
