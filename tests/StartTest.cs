/*
 * Starts once through splash and checks that the main scene replaced the splash object, the level
 * count is 4 and the Classic button is drawn.
 */
using UnityEngine;
using Xunit;

public class StartTest
{
    [Fact]
    public void Splash_laedt_das_Spiel_und_PR_Main_passt_es_an()
    {
        Spielstart.Starten();
        Assert.NotNull(GameObject.Find("_Main"));
        Assert.Null(GameObject.Find("Splash"));
        Assert.Equal(4, Spielstart.Komponente<PR_Logic_Level>("Logic_Token").Level_Anzahl);
        Assert.True(Spielstart.Komponente<PR_GUI_Token>("GUI_Token").GU > 0);
        Assert.True(Spielstart.Gezeigt("Classic"));
    }
}
