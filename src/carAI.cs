/*
 * Steers a NavMeshAgent toward target's current position every frame, so target must be assigned.
 */
using UnityEngine;

public class carAI : MonoBehaviour {

    public Transform target;
    NavMeshAgent agent;

    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
    }
    void Update()
    {
        agent.SetDestination(target.position);
    }
}
