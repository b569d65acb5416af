using UnityEngine;

public class Constants : MonoBehaviour
{
    /// <summary>
    /// PlayerPrefs-style keys; renaming one orphans the saved value under the old name.
    /// </summary>
    public const string roosterHitCount = "RoosterHitCount";//Saves the number of hits of Rooster to reposition it always in its previous crow reaction position.
    public const string radioPlaying = "RadioPlaying";//Check if radio is playing and enables it to appear on the scene always after rooster hit count reaches 3.
    public const string firstTime = "FirstTime";//Check if  game is starting for first time and enables Tuto inscriptions have enabled before the begining .
}
