using UnityEngine;

public class MissionCounter : MonoBehaviour {
    public string typeName;

    /// <summary>
    /// Empty body. Calling it has no effect.
    /// </summary>
    public void GoatButt()
    {
    }
}
