using UnityEngine;

public class PR_Feld : MonoBehaviour {

    public int                     Position_X;
    public int                     Position_Z;
    public bool                    Markiert;
    public float                   Spawnzeit;



    void Awake()
    {
        // Records the creation time so other code can read how old the field is.
        Spawnzeit = Time.time;
    }
}
