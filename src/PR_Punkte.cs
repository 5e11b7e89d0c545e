using UnityEngine;

public class PR_Punkte : MonoBehaviour {

    private float               Spawnzeit;

    

	// Use this for initialization
	void Awake ()
    {
        Spawnzeit = Time.time;
        Rotation();
	}



	// Update is called once per frame
	void Update ()
    {
        // Removes itself 0.8 seconds after it was created.
        if (Spawnzeit + 0.8f < Time.time)
        {
            Destroy(gameObject);
        }       	    
	}

    private void Rotation()
    {
        // Set die Rotation
        transform.eulerAngles = new Vector3(90, 90, 0);
    }
}
