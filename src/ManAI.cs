/*
 * Runs a pedestrian, police or dog NPC on a NavMeshAgent through an integer state. State 0 walks a
 * waypoint chain, 1 flees to random points, 2 chases the object named Player and attacks in reach,
 * and 3 holds still during an attack. Each awake frame, Update picks the target for the current
 * state and hands it to the agent, while SetState changes speed, animation and sounds. NPCs fall
 * asleep when the player is over 75 units away and wake within 70.
 */
using UnityEngine;
using System.Collections;

public class ManAI : MonoBehaviour
{
    /// <summary>
    /// Death is checked against this only for types other than police and dog.
    /// </summary>
    public int healthCurrent = 10;
    NavMeshAgent agent;
    public Vector3 target;
    public GameObject curNode;
    public int state;
    private bool canAttack = true;
    public Animation anim;

    private Transform player;

    /// <summary>
    /// While true, Update skips all state logic and only polls for the player's return every 30
    /// frames.
    /// </summary>
    private bool sleep;

    public string typeName;


    public int headButted;

    public int butterNum;

    /// <summary>
    /// Cleared on death. Being private and never set back here, it stops all Update logic for this
    /// NPC for good.
    /// </summary>
    private bool isOn = true;

    void Start()
    {
        // Needs an object named Player in the scene. Without curNode the target keeps its
        // inspector value.
        player = GameObject.Find("Player").transform;
        agent = GetComponent<NavMeshAgent>();
        if (curNode != null)
        {
            target = curNode.transform.position;
        }
        if (typeName == "dog")
        {
            anim.Play("Run");
            Debug.LogWarning("wwwww");
        }
        else
        {
            anim.Play("Walk");
        }
    }

    /// <summary>
    /// Runs one attack lasting 1 second in all. canAttack is false for the whole time, so Update
    /// never starts a second Attack over it. The agent and animation are stopped and the state is
    /// frozen at 3.
    /// </summary>
    IEnumerator Attack()
    {
        canAttack = false;

        // Integer Random.Range excludes the upper bound, so rnd is 0 or 1.
        int rnd = Random.Range(0, 2);

        Debug.Log("atttaaaakaaa");
        Debug.Log(rnd);

        anim.Stop();
        agent.Stop();
        SetState(3);
        transform.LookAt(player.position);
        // Keeps only the yaw, so the body stays upright when the player stands higher or lower.
        transform.rotation = Quaternion.Euler(new Vector3(0f, transform.rotation.eulerAngles.y, 0f));

        if (typeName == "police")
        {
            if (rnd == 0)
            { anim.CrossFade("kick"); }
            else if (rnd == 1)
            { anim.CrossFade("pinch"); }
        }
        else if (typeName == "dog")
        {
            if (rnd.Equals(0))
            {
                anim.CrossFade("Atack");
            }
        }
        
            yield return new WaitForSeconds(0.3f);

            // Range is checked again after the 0.3 s wind-up because the player may have stepped
            // away. Only a sound is played here.
            if (Vector3.Distance(player.position, transform.position) < 2.5f)
            {
            if (typeName == "police")
            { GameObject.Find("soundKick").GetComponent<AudioSource>().Play(); }

            if (typeName == "dog")
            { GameObject.Find("soundBeat").GetComponent<AudioSource>().Play(); }

            }

            yield return new WaitForSeconds(0.7f);
            
            canAttack = true;
        // Returning through SetState(2) means an NPC with headButted above 2 flees instead of
        // resuming the chase.
        SetState(2);
        agent.Resume();
    }

   

     void Update()
    {
        if (isOn)
        {
            if (!sleep)
            {

                if (state == 0) //NPC 
                {
                    // Within 2 units of the current node it moves on to the next node in the
                    // chain.
                    if (Vector3.Distance(transform.position, target) < 2.0f)
                    {
                        FindNewNode();
                    }

                    // Runs every 120th frame, which is every 2 seconds at 60 frames per second.
                    // Only dogs within 15 units switch to chasing.
                    if (Time.frameCount % 120 == 0)
                    {
                        if (typeName == "dog")
                        {
                            if (Vector3.Distance(transform.position, player.position) < 15.0f)
                            {
                                SetState(2);
                            }
                        }
                    }
                }

                else if (state == 1) // SCREAM
                {
                    // About one frame in 160 picks a new point up to 80 units away on x and z, so
                    // a fleeing NPC changes direction now and then.
                    if (Random.Range(0, 160) == 1)
                    {
                        target = transform.position + new Vector3(Random.Range(-80, 80), 0, Random.Range(-80, 80));
                    }
                }
                else if (state == 2) //ATTACKING
                {
                    target = player.position;

                    // Attack range and barking are tested on every 10th frame, not every frame.
                    if (Time.frameCount % 10 == 0)
                    {
                        if (canAttack && Vector3.Distance(player.position, transform.position) < 2.5f)
                        {
                            //Attck
                            StartCoroutine("Attack");
                        }

                        //FOR DOG
                        if (typeName == "dog")
                        {
                            if (Random.Range(0, 25) == 1)
                            {
                                GameObject.Find("soundDog").GetComponent<AudioSource>().Play();
                            }
                        }

                    }
                }
                else if (state == 3) //FREEZE
                {

                }


                agent.SetDestination(target);

                // Sleeping starts beyond 75 units but waking needs under 70. The 5-unit gap keeps
                // an NPC near the edge from flipping between the two.
                if (Time.frameCount % 200 == 0)
                {
                    if (Vector3.Distance(transform.position, player.position) > 75)
                    {
                        sleep = true;
                        anim.Stop();
                        agent.Stop();
                    }
                }


                // Police and dogs skip this check, so they never die here however low
                // healthCurrent goes.
                if ((healthCurrent <= 0) && (typeName!= "police") && (typeName!= "dog"))
                {
                    Debug.Log("smeeeert!");
                    isOn = false;

                    anim.Play("Death_01");

                    agent.Stop();

                }
            }
            else
            {
                if (Time.frameCount % 30 == 0)
                {
                    if (Vector3.Distance(transform.position, player.position) < 70)
                    {
                        sleep = false;
                        // Waking returns the NPC to state 0, even if it was chasing or fleeing
                        // before it slept.
                        SetState(0);
                        agent.Resume();
                        if (typeName == "dog")
                        {
                            if (!anim.IsPlaying("Run"))
                            { anim.Play("Run"); }
                        }
                        else
                        {
                            Debug.Log(typeName);
                            if (!anim.IsPlaying("Walk"))
                            { anim.Play("Walk"); }
                        }
                    }
                }
            }

        }
    }

    /// <summary>
    /// Follows the first link of the current node every time, so NPCs walk a fixed chain. curNode
    /// must hold a Waypoint with at least one entry.
    /// </summary>
    void FindNewNode()
    {
        curNode = curNode.GetComponent<Waypoint>().possibleNodes[0];
        target = curNode.transform.position;
    }

    /// <summary>
    /// Speeds are 2 for walking, 6 for fleeing and 4.5 for chasing. Requesting 2 turns into fleeing
    /// (state 1) once headButted is over 2. 3 freezes the state during an attack and leaves the
    /// speed unchanged.
    /// </summary>
    public void SetState(int i)
    {
        if (i == 0)
        {
            if (typeName == "dog")
            {
                if (!anim.IsPlaying("Run"))
            { anim.Play("Run"); }
                else if (!anim.IsPlaying("Walk"))
            { anim.Play("Walk"); }
            }

            state = 0;
            agent.speed = 2.0f;
        }

        if (i == 1)
        {
            if (typeName == "dog") 
            {
                GameObject.Find("soundDog").GetComponent<AudioSource>().Play();
            }
            else
            {
                GameObject.Find("soundManScream").GetComponent<AudioSource>().Play();
            }

            if (!anim.IsPlaying("Run"))
            { anim.Play("Run"); }
            
            state = 1;
            agent.speed = 6.0f;
            // Picks a flee point up to 70 units away on x and z from where the NPC stands.
            target = transform.position + new Vector3(Random.Range(-70, 70), 0, Random.Range(-70, 70));
        }

        if (i == 2)
        {
            if (headButted > 2)
            {
                if (typeName == "dog")
                {
                    GameObject.Find("soundDog").GetComponent<AudioSource>().Play();
                }
                else
                {
                    GameObject.Find("soundManScream").GetComponent<AudioSource>().Play();
                }

                if (!anim.IsPlaying("Run"))
                { anim.Play("Run"); }

                state = 1;
                agent.speed = 6.0f;
                target = transform.position + new Vector3(Random.Range(-70, 70), 0, Random.Range(-70, 70));
            }
            else
            {
                if (!anim.IsPlaying("Run"))
                { anim.Play("Run"); }
                state = 2;
                agent.speed = 4.5f;
            }
        }

        if (i == 3)
        {
            state = 3;
        }
    }
}
