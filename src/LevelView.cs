/*
 * Level data component holding foods, button sprites and per-skin client settings that other code
 * reads.
 */
using UnityEngine;

public class LevelView : MonoBehaviour
{
    public string id;
    public string description;
    public string title;
    public Food[] foods;
    public string [] foodNames;

    public Sprite[] buttons;

    public LevelClientsPrefs[] clientPrefs;

    private void Start()
    {
       
    }

    private void Update()
    {

  	}    

    /// <summary>
    /// Returns the first entry whose skin matches, so later duplicates are ignored; with no match
    /// the result is 1.
    /// </summary>
    public int GetClientMultiplier( string skin)
    {
        for( int i=0; i<clientPrefs.Length; i++)
        {
            if( clientPrefs[i].skin != skin)
                continue;

            return clientPrefs[i].multiplier;
        }

        return 1;
    }
}
