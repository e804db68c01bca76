/*
 * Declares an empty component, which HealthIndicator references through its public botc field.
 */
using UnityEngine;

public class BotController : MonoBehaviour {

    
}
