using UnityEngine;

public class PR_Ecke : MonoBehaviour {

    /// <summary>
    /// Set when a camera renders this object; nothing here resets it to false.
    /// </summary>
    public bool                 Camera_Bick;



    void Update () {
		
	}



    void OnWillRenderObject()
    {
        Camera_Bick = true;        
    }
}
