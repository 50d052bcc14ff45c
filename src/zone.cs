using UnityEngine;

//This class was created to make an array of an array so I can properly store data to be used by the fishingManager
[System.Serializable]
public class zone
{
    /// <summary>
    /// Each zone holds its own list of fish, making an array of zones a nested array that the
    /// inspector can show and serialize.
    /// </summary>
    public fish[] fishes;
}
