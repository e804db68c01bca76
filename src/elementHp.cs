/*
 * Tracks the health of a building or a loose object (asteroid, planet, racing car) as the player
 * hits it. Collisions with playercat and triggers with cube subtract damage, which Update copies
 * from PDAMAGE each frame. Buildings also lose sinkHp, which sets a target height percentYCurrent;
 * Update lowers the object toward that height at 5 units per second. When currentHp reaches 0,
 * PleaseDie spawns an XP popup once and then either disables a building's colliders or throws a
 * loose object with physics. After that, Update greys the object and sinks a building until it is
 * destroyed below -200.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

public class elementHp : MonoBehaviour
{
    /// <summary>
    /// Rotation given to spawned XP popups; Awake sets it to 270 degrees about X.
    /// </summary>
    Quaternion rot = Quaternion.identity;
    public int maxHp; //max hp build/hero
    public float currentHp; //hp build
    public Vector3 bPos; // position build

    bool partSpawn;
    float damage;
    /// <summary>
    /// sinkHp as a percentage of maxHp; it drives percentYCurrent.
    /// </summary>
    float percentHpCurrent; // for hp bars
    float percentDamage; // for hp bars
    float YMax; // for buiilds pos1
    /// <summary>
    /// Target height for Update's downward move. It stays 0 until the first building hit, so before
    /// then an object above y 0 moves down toward 0.
    /// </summary>
    float percentYCurrent; // for builds pos2

    public GameObject xpInfo;
    public bool needShow;
    /// <summary>
    /// Ensures the break sound plays only once after health runs out.
    /// </summary>
    bool soundNeed;

    GameManager gm;
    public PlayerController pl;


    [Header("build material")]
    public Material matBuild;
    public Material matStandart;

    /// <summary>
    /// Separate health used only for sinking. It starts at maxHp in Start and drops by damage - 2
    /// per hit.
    /// </summary>
    float sinkHp;

    void Awake()
    {
        soundNeed = true;
        // Objects without AI are detached from their parent, so they keep their world position
        // when the parent changes.
        if (gameObject.GetComponent<AI>() == null)
            transform.parent = null;
        rot.eulerAngles = new Vector3(270, 0, 0);
        currentHp = maxHp; // current hp set to max hp
    }
    void Start()
    {

        if (gameObject.GetComponent<MeshRenderer>() != null)
        {
            // Keeps this renderer's own material instance so OnTriggerExit can restore it after
            // matBuild.
            matStandart = GetComponent<MeshRenderer>().material;
        }
        // The starting height is the reference that percentYCurrent is scaled against.
        YMax = transform.position.y;
        StartCoroutine(HideThis());
        if (gameObject.name == "car")
        {
            // gm is assigned only for the object named car, and only the car branch of
            // OnCollisionEnter reads it.
            gm = GameObject.Find("GameManager").GetComponent<GameManager>();
        }

        sinkHp = maxHp;


    }
    IEnumerator HideThis()
    {
        yield return new WaitForSeconds(0.2f);
        // After 0.2 s the object is deactivated unless needShow is already set. levelCube sets
        // needShow when it touches this object, so objects it reaches stay visible.
        if (!needShow)
        {
            gameObject.SetActive(false);
            needShow = true;
        }
    }

    void Update()
    {
        // Keeps the local damage equal to the player's current PDAMAGE, so an upgrade takes effect
        // on the next hit.
        if (damage != GameObject.Find("GameManager").GetComponent<GameManager>().playerInfo.PDAMAGE)
        {
            damage = GameObject.Find("GameManager").GetComponent<GameManager>().playerInfo.PDAMAGE;
        }
        // Moves down 5 units per second while above the target, so the object can pass the target
        // by up to one frame's step.
        if (gameObject.transform.position.y > percentYCurrent)
        {
            Vector3 a = gameObject.transform.position;
            a.y -= Time.deltaTime * 5;
            gameObject.transform.position = a;
        }
        if (currentHp <= 0)
        {
            if (GetComponent<MeshRenderer>() != null)
            {
                // Any object at zero health is greyed, and this repeats every frame.
                GetComponent<MeshRenderer>().material.color = new Color32(100, 100, 100, 100);
            }
            if (gameObject.CompareTag("builds"))
            {
                if (soundNeed)
                {
                    // The integer Random.Range excludes its maximum, so f is 2 to 7, and the sound
                    // is named by that number as text, for example "5".
                    int f = UnityEngine.Random.Range(2, 8);
                    if (f >= 8)
                        f = 7;
                    GameObject.Find("GameManager").GetComponent<PlayerController>().SoundPlay(f.ToString());
                    soundNeed = false;
                }



                // A broken building sinks at 20 units per second, faster than the damage sink
                // above.
                bPos = transform.position;
                bPos.y -= (Time.deltaTime * 20);
                transform.position = bPos;


            }


            // Only buildings move bPos here, so this removes a building once it has sunk below
            // -200.
            if (bPos.y < -200)
            {
                Destroy(gameObject);
            }
        }
    }

    /// <summary>
    /// partSpawn limits objCurrent and the rest to the first call after health runs out.
    /// </summary>
    void PleaseDie()// die event статика
    {
        if (!partSpawn)
            pl.objCurrent++;
        if (gameObject.CompareTag("builds"))
        {
            if (!partSpawn)
            {
                // Starts a 0.5 s camera shake on the PlayerController.
                pl.camJolt.timer = 0.5f;
                pl.SoundPlay("soundBreak");
                // Turning off the colliders stops any further collision or trigger callbacks on
                // the building.
                if (gameObject.GetComponent<BoxCollider>() != null)
                {
                    GetComponent<BoxCollider>().enabled = false;
                }
                if (gameObject.GetComponent<MeshCollider>() != null)
                {
                    GetComponent<MeshCollider>().enabled = false;
                }

                GameObject xp = GameObject.Find("GameManager").GetComponent<GameManager>().xpInfo;

                // Instantiate clones xpInfo, so the clone's Ten starts with xp equal to maxHp and
                // adds it to the XP totals in its Start. The clone is placed at the GameManager's
                // xpInfo object.
                xpInfo.GetComponent<Ten>().xp = maxHp;
                Instantiate(xpInfo, xp.transform.position, rot);

                partSpawn = true;
            }

        }
        else
        {

            if (!partSpawn)
            {

                GameObject xp = GameObject.Find("GameManager").GetComponent<GameManager>().xpInfo;

                xpInfo.GetComponent<Ten>().xp = maxHp;
                Instantiate(xpInfo, xp.transform.position, rot);


                // Hands the object to physics and throws it with a random force of 100–499 on X
                // and Z and 500–999 on Y, plus a fixed torque.
                GetComponent<Rigidbody>().isKinematic = false;
                GetComponent<Rigidbody>().AddForce(UnityEngine.Random.Range(100, 500), UnityEngine.Random.Range(500, 1000), UnityEngine.Random.Range(100, 500));
                GetComponent<Rigidbody>().AddTorque(500, 150, 250);
                // The box collider is shrunk to a tiny size.
                GetComponent<BoxCollider>().size = new Vector3(0.1f, 0.1f, 0.1f);


                partSpawn = true;
                gameObject.layer = 9;

                if (gameObject.GetComponent<AI>() != null)
                {
                    // Removes the AI component so it no longer runs on the dead object.
                    Destroy(gameObject.GetComponent<AI>());
                }
            }
        }
    }

    void OnCollisionEnter(Collision col) // handling any collision
    {
        // Only collisions with playercat do anything here.
        if (col.gameObject.CompareTag("playercat"))
        {
            Debug.Log("i CantTTT");
            pl.SoundPlay("soundHit");
            if (gameObject.CompareTag("builds"))// if this is building
            {
                Debug.Log("i Can");
                currentHp -= damage; // hp - your damage
                // sinkHp loses two less than damage per hit, so sinking lags health. With maxHp 100
                // and damage 10, one hit leaves currentHp 90 and sinkHp 92, so percentHpCurrent is
                // 92.
                sinkHp -= damage - 2;

                percentHpCurrent = sinkHp * 100 / maxHp;

                if (gameObject.transform.position.y < 0)// get position for build position
                {
                    // Both branches move the target down as sinkHp falls. With percentHpCurrent
                    // 92, YMax 10 gives 9.2, and below zero YMax -10 gives (100 + 8) * -10 / 100 =
                    // -10.8.
                    percentYCurrent = ((100 + (100 - percentHpCurrent)) * YMax / 100);
                }
                else
                {
                    percentYCurrent = (percentHpCurrent * YMax) / 100;
                }


            }
            else // if asteroids and planets
            {

                if (gameObject.name == "car") // if this is my racing car
                {
                    // Each hit on the car also takes 5 from the player's own hp.
                    gm.playerInfo.currentHp -= 5;
                }
                currentHp -= damage; // hp minus your damage
            }

            if (currentHp <= 0) // when hp <= 0
            {
                PleaseDie();
            }
        }
    }
    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag("cube")) // for cube
        {
            pl.SoundPlay("soundHit");
            if (gameObject.CompareTag("builds"))// if this is building
            {

                // A cube hit takes double damage from currentHp but the usual damage - 2 from
                // sinkHp. With damage 10, that is 20 from currentHp and 8 from sinkHp.
                currentHp -= damage * 2f;    // hp - your damage
                sinkHp -= damage - 2;

                percentHpCurrent = sinkHp * 100 / maxHp;

                if (gameObject.transform.position.y < 0)// get position for build position
                {
                    percentYCurrent = ((100 + (100 - percentHpCurrent)) * YMax / 100);
                }
                else
                {
                    percentYCurrent = (percentHpCurrent * YMax) / 100;
                }



            }
            else // if asteroids and planets
            {
                currentHp -= damage * 2f; // hp minus your damage
            }

            if (currentHp <= 0) // when hp <= 0
            {
                PleaseDie();
            }
        }
        // While the camera's trigger overlaps this object, matBuild replaces its material;
        // OnTriggerExit puts matStandart back.
        if (col.gameObject.CompareTag("MainCamera")) // when object near camera
        {
            if (matBuild != null)
            {
                gameObject.GetComponent<MeshRenderer>().material = matBuild; // changing material to defend
            }
        }
    }
    void OnTriggerExit(Collider col) // when exit camera
    {
        if (col.gameObject.CompareTag("MainCamera")) // exit camera
        {
            if (matBuild != null)
            {
                gameObject.GetComponent<MeshRenderer>().material = matStandart;// standart material
            }

        }
    }

}
