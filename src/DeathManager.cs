using UnityEngine;

/// <summary>
/// Holds whether the ninja died in the current run.
/// </summary>
public class DeathManager : MonoBehaviour
{

    public bool died;

}
