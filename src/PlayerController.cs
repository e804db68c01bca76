/*
 * Moves and animates the player from the GameManager joystick, runs the run and bite buttons with
 * cooldowns, and grades the level when time runs out. Awake loads player data through the
 * GameManager on the same object and sets the XP mission for levels 1 to 10. Update does the rest
 * each frame: animation choices, the run timer, both cooldowns and, while the state is Play,
 * turning, moving, the trForward pulse and the win or lose check. speedFocus and speedFocusSpeed
 * scale both turning and movement.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour {

    /// <summary>
    /// This object is the one rotated and translated, which may differ from the object this
    /// component sits on.
    /// </summary>
    public GameObject player;
    public GameObject ten;

    //Cat speed
    public float runSpeed;
    /// <summary>
    /// Used per frame in RotatePlayer without Time.deltaTime, so the turn rate follows the frame
    /// rate.
    /// </summary>
    public float turnSpeed;
    public float attackSpeed;
    public float jumpSpeed;

    //PLAYER TRIGGER COLLIDER
    public Transform trForward;
    public Transform trCenter;

    public int crashedOblects;

    public Text counterXP;

    private bool oneTime;
    public Text counterXPUp;
    public Text winXP;

    public int PPL;
    public bool inair;

    public float eattimer;
    public float eatf;
    public float attacktimer;
    public float attackf;
    public PlayerTriggerCollider PTC;
    
    /// <summary>
    /// 1 normally and 0 while biting. Movement and turning are multiplied by it, so the player
    /// stands still during a bite.
    /// </summary>
    float speedFocus;
    /// <summary>
    /// Set to 8 by PlayerRun and lowered by PlayerWalk toward 4. It starts at 0 until the
    /// PlayerWalk call in Start raises it to 4.
    /// </summary>
    float speedFocusSpeed;

    public Button SpeedForce;
    public float playerSpeed;

    public Animation anim;

    public int animstate;

    /// <summary>
    /// Fetched from this same GameObject in Awake, so a GameManager must sit next to this
    /// component.
    /// </summary>
    GameManager gm;

    GameObject gp;
    float t;

    int lvl;

    public GameObject textmission;

    /// <summary>
    /// Seconds left before runBut is enabled again.
    /// </summary>
    private float cdButton;

    public Button runBut;

    /// <summary>
    /// Seconds left before the bite ends and hitBut is enabled again.
    /// </summary>
    private float cdButtonAttack;
    public Button hitBut;

    public GameObject attackCube;

    public int levelXpNeed;
    /// <summary>
    /// Graded against the pass, two-star and three-star marks when time runs out. It is not changed
    /// in this class.
    /// </summary>
    public int levelXpCurrent;

    /// <summary>
    /// Sixty percent of levelXpNeed with integer division. For example, 7 gives 420 / 100 = 4.
    /// </summary>
    public int levelXpPercent;

    public int objCurrent;

    public GameObject joy;

    public AudioSource soundManager;

    public CameraJolt camJolt;

    public Text lvlXpText;


    /// <summary>
    /// Looks the object up by name on each call, so an active object with that name and an
    /// AudioSource must exist.
    /// </summary>
    public void SoundPlay(string s)
    {
        GameObject.Find(s).GetComponent<AudioSource>().Play();
    }

    public void SoundStop(string s)
    {
        GameObject.Find(s).GetComponent<AudioSource>().Stop();
    }

    public float tdt;

    void Awake()
    {
        speedFocus = 1f;
         gm = GetComponent<GameManager>();
        gp = GameObject.Find("Cubecong");
        animstate = 0;

        eattimer = 1f;
        attacktimer = 0.5f;

        // Player data must be loaded before LevelCurrent is read below.
        gm.LoadPlayerData();

        //XP TEXTURECODE
        if (gm.playerInfo.LevelCurrent.Equals(1))
        {
            // Targets grow by 150 per level as 100 + 150 × (level − 1), so level 4 gets 550 and
            // level 10 gets 1450. Any other level leaves xpMission at 0 and the mission text as
            // set in the scene.
            xpMission = 100;
            textmission.GetComponent<Text>().text = "Collect 100 xp";
        }
        else
        {
            if (gm.playerInfo.LevelCurrent.Equals(2))
            {
                xpMission = 250;
                textmission.GetComponent<Text>().text = "Collect 250 xp";
            }
            else
            {

                if (gm.playerInfo.LevelCurrent.Equals(3))
                {
                    xpMission = 400;
                    textmission.GetComponent<Text>().text = "Collect 400 xp";
                }
                else
                {

                    if (gm.playerInfo.LevelCurrent.Equals(4))
                    {
                        xpMission = 550;
                        textmission.GetComponent<Text>().text = "Collect 550 xp";
                    }
                    else
                    {

                        if (gm.playerInfo.LevelCurrent.Equals(5))
                        {
                            xpMission = 700;
                            textmission.GetComponent<Text>().text = "Collect 700 xp";
                        }
                        else
                        {
                            if (gm.playerInfo.LevelCurrent.Equals(6))
                            {
                                xpMission = 850;
                                textmission.GetComponent<Text>().text = "Collect 850 xp";
                            }
                            else
                            {
                                if (gm.playerInfo.LevelCurrent.Equals(7))
                                {
                                    xpMission = 1000;
                                    textmission.GetComponent<Text>().text = "Collect 1000 xp";
                                }
                                else
                                {

                                    if (gm.playerInfo.LevelCurrent.Equals(8))
                                    {
                                        xpMission = 1150;
                                        textmission.GetComponent<Text>().text = "Collect 1150 xp";
                                    }
                                    else
                                    {
                                        if (gm.playerInfo.LevelCurrent.Equals(9))
                                        {
                                            xpMission = 1300;
                                            textmission.GetComponent<Text>().text = "Collect 1300 xp";
                                        }
                                        else
                                        {
                                            if (gm.playerInfo.LevelCurrent.Equals(10))
                                            {
                                                xpMission = 1450;
                                                textmission.GetComponent<Text>().text = "Collect 1450 xp";
                                            }
                                        }
                                }
                            }
                    }
                }
                    }
                }
            }
        }
        

        // Outside level 1, the tutorial object is removed.
        if (!gm.playerInfo.LevelCurrent.Equals(1))
        {
            Destroy(GameObject.Find("TUTOR1"));
        }
    }

    void Start()
    {
        // Level 1 begins paused, with the tutorial shown.
        if (gm.playerInfo.LevelCurrent.Equals(1))
        {
            gm.ChangeState("Pause");
        }

        // Raises speedFocusSpeed from 0 to its walking value of 4 before the first Update.
        PlayerWalk();
    }

   /// <summary>
   /// Reads and writes the XP stored in the GameManager's player data, so other scripts see the
   /// same value.
   /// </summary>
   public int GetXP()
    {
        return gm.playerInfo.XP;
    }

    public void SetXP(int x)
    {
        gm.playerInfo.XP = x;
    }

    public void RotatePlayer()
    {
        // Animation state changes only when attackf is 0 and the stick is nearly centred
        // vertically (|y| < 0.1). In that case |x| under 0.6 gives 0 and anything wider gives 5.
        if (attackf == 0)
        {
            if (Mathf.Abs(gm.JoyPos.y) < 0.1f)
            {
                if (Mathf.Abs(gm.JoyPos.x) < 0.6f)
                {
                    animstate = 0;
                }
                else
                {
                    animstate = 5;
                }
            }
            
        }
        // Yaw per frame is x × turnSpeed × 2 × speedFocus × speedFocusSpeed. With x 0.5, turnSpeed
        // 1 and walking (4), that is 4 degrees per frame.
        player.transform.Rotate(new Vector3(0f, gm.JoyPos.x * turnSpeed * 2f, 0f) * speedFocus * speedFocusSpeed);

    }

    public void PlayerRun()
    {
        // The crossfade is skipped while biting, so the bite animation set in Update is not
        // overridden.
        if (!attackCube.activeInHierarchy)
        {
            // The clip runs backwards for reverse input. With y exactly 0, the previous playback
            // speed is kept.
            if (gm.JoyPos.y > 0f)
            {
                anim["run"].speed = 1f;
            }
            if (gm.JoyPos.y < 0f)
            {
                anim["run"].speed = -1f;
            }
            anim.CrossFade("run");
        }
            // Set even during a bite, so a run started mid-attack still takes effect once the bite
            // ends.
            speedFocusSpeed = 8f;
    }
    public void PlayerWalk()
    {
        if (!attackCube.activeInHierarchy)
        {

            if (gm.JoyPos.y > 0f)
            {
                anim["walk"].speed = 1f;
            }
            if (gm.JoyPos.y < 0f)
            {
                anim["walk"].speed = -1f;
            }

            anim.CrossFade("walk");
        }
        // Called every frame while not running, it lowers the multiplier by 4 per second. From 8
        // it takes 1 second to settle at 4.
        if (speedFocusSpeed > 4f)
        {
            speedFocusSpeed -= Time.deltaTime * 4f;
        }
        else
        {
            speedFocusSpeed = 4f;
        }
    }

    bool canRun;

    float runTime;

    public void PlayerAttack()
    {
        SoundPlay("soundAttack");
        // Stops movement and turning until PlayerDisAttack restores 1.
        speedFocus = 0f;


        // Update turns this off through PlayerDisAttack once cdButtonAttack has run out while
        // hitBut is not interactable.
        attackCube.SetActive(true);
        
    }

    public void PlayerDisAttack()
    {
        speedFocus = 1f;

        attackCube.SetActive(false);
    }

    bool canAttackFlag = true;

    public void speedButtonCd()
    {
        // The cooldown length comes from player data. Running lasts 5 seconds and counts down
        // alongside the cooldown.
        cdButton = gameObject.GetComponent<GameManager>().playerInfo.speedCd;
        runTime = 5;
        runBut.interactable = false;
    }

    public void attackButtonCd()
    {
        // Sets the 0.9 s lock that also times how long the bite lasts.
        cdButtonAttack = 0.9f;
        hitBut.interactable = false;
    }

    int xpMission;

    public void WINWIN()
    {
        gm.playerInfo.XP= GetXP();
        //End sound
        SoundPlay("soundWin");

        // GameObject.Find only returns active objects, so GameMenu must still be active when this
        // runs.
        GameObject.Find("GameMenu").SetActive(false);

        gm.playerInfo.XP= GetXP();
        gm.Win();
    }

    // Update is called once per frame
    void Update()
    {
        // Shows progress toward the mission, such as "120/250".
        lvlXpText.text = levelXpCurrent.ToString() + "/" + xpMission.ToString();

        if (attackCube.activeInHierarchy)
        {
            // Crossfaded every frame while the attack cube is active; PlayerRun and PlayerWalk
            // skip their own crossfades meanwhile.
            anim.CrossFade("bite");
        }

        levelXpPercent = (levelXpNeed * 60) / 100;

        // Equals runSpeed × Time.deltaTime × y × speedFocus × speedFocusSpeed × 5. With runSpeed
        // 9, y 1, a walking multiplier of 4 and deltaTime 0.02, that is 3.6.
        playerSpeed = runSpeed * Time.deltaTime * gm.JoyPos.y * speedFocus * speedFocusSpeed * 10f / 2;

        // While runTime is positive the player runs each frame. Otherwise PlayerWalk eases the
        // multiplier back down.
        if (runTime > 0f)
        {
            canRun = true;
            PlayerRun();
            runTime -= Time.deltaTime;
        }
        else
        {
            canRun = false;
            PlayerWalk();
        }
        

        if (cdButton > 0)
        {
            cdButton -= Time.deltaTime;
        }
        else
        {
            if (!runBut.interactable)
            {
                runBut.interactable = true;
            }
        }

      
     
        //Cd button attack
        if (cdButtonAttack > 0)
        {
            cdButtonAttack -= Time.deltaTime;
        }
        else
        {
            // The interactable check makes this happen once per attack, because the button is
            // re-enabled in the same step.
            if (!hitBut.interactable)
            {
                PlayerDisAttack();
                hitBut.interactable = true;
            }
        }
        
        

        if (gm.gameState.Equals(GameManager.GameState.Play))
        {
            // tdt grows to just past 0.6 and jumps to −0.01. The next frame's deltaTime usually
            // lifts it above 0 again, so the short 0.05 z scale lasts about one frame every 0.6 s.
            tdt += Time.deltaTime;

            if (tdt > 0.6f)
                tdt = -0.01f;

            if (tdt < 0f)
                trForward.localScale = new Vector3(0.4f, 0.4f, 0.05f);
            else
                trForward.localScale = new Vector3(0.4f, 0.4f, 0.5f);

            //Write xp count
            counterXP.text = gm.playerInfo.XP.ToString();

            // A centred stick shows idle (unless biting) and makes the joystick graphic fully
            // transparent. Any input sets it to alpha 0.1.
            if (gm.JoyPos.x == 0f && gm.JoyPos.y == 0f)
            {
                if (!attackCube.activeInHierarchy)
                {
                    
                        anim.CrossFade("idle");
                    
                }
                joy.GetComponent<GUITexture>().color = new Color(1f, 1f, 1f, 0f);
            }
            else
            {
                joy.GetComponent<GUITexture>().color = new Color(1f, 1f, 1f, 0.1f);
            }
            

            // Both branches call RotatePlayer, so only an x of exactly 0 skips turning and the
            // animstate update.
            if (gm.JoyPos.x < 0)
            {
                RotatePlayer();
            }
            else if (gm.JoyPos.x > 0)
            {
                RotatePlayer();
            }

           // Player Direction Code
           if ((gm.JoyPos.y > 0.1f) || (gm.JoyPos.y < -0.2f))
           {
                // The dead zone is asymmetric: forward moves start above y 0.1, backward moves
                // only below −0.2. With runSpeed 9, y 1, multiplier 4 and deltaTime 0.02, the step
                // is 0.36 units per frame.
                player.transform.Translate(transform.forward * runSpeed * Time.deltaTime * gm.JoyPos.y * speedFocus * speedFocusSpeed /2);
           }
           if (gm.JoyPos.y == 0 && gm.JoyPos.x == 0)
           {
            }

            // Forced to 9 each Play frame, so the inspector value counts only before the first
            // Play frame.
            runSpeed = 9f;

            // Level n passes with 10 × n XP. Two stars need half the mission target and three
            // stars need the full target. For example, level 3 needs 30, then 200, then 400. This
            // block runs every frame while the game state is Play and seconds is at or below zero.
            if (gm.seconds <= 0)
            {
                if (gm.playerInfo.LevelCurrent == 1)
                {
                    
                    // The pass mark decides win or lose; below half the target still wins with one
                    // star. For example, level 1 with 60 XP passes 10, misses 100 and reaches 50,
                    // so it earns 2 stars.
                    if (levelXpCurrent >= 10)
                    {
                        
                        if (levelXpCurrent >= 100)
                        {
                            gm.playerInfo.Star = 3;
                        }
                        else
                        {
                            if (levelXpCurrent >= 50)
                            {
                                gm.playerInfo.Star = 2;
                            }
                            else
                            {
                                gm.playerInfo.Star = 1;
                            }
                        }

                        WINWIN();
                    }
                    else
                    {
                        gm.Lose();
                    }
                }

                if (gm.playerInfo.LevelCurrent == 2)
                {
                    if (levelXpCurrent >= 20)
                    {
                        
                        if (levelXpCurrent >= 250)
                        {
                            gm.playerInfo.Star = 3;
                        }
                        else
                        {
                            if (levelXpCurrent >= 125)
                            {
                                gm.playerInfo.Star = 2;
                            }
                            else
                            {
                                gm.playerInfo.Star = 1;
                            }
                        }

                        WINWIN();
                    }
                    else
                    {
                        gm.Lose();
                    }
                }

                if (gm.playerInfo.LevelCurrent == 3)
                {
                    if (levelXpCurrent >= 30)
                    {
                        
                        if (levelXpCurrent >= 400)
                        {
                            gm.playerInfo.Star = 3;
                        }
                        else
                        {
                            if (levelXpCurrent >= 200)
                            {
                                gm.playerInfo.Star = 2;
                            }
                            else
                            {
                                gm.playerInfo.Star = 1;
                            }
                        }
                        WINWIN();
                    }
                    else
                    {
                        gm.Lose();
                    }
                }

                if (gm.playerInfo.LevelCurrent == 4)
                {
                    if (levelXpCurrent >= 40)
                    {
                        if (levelXpCurrent >= 550)
                        {
                            gm.playerInfo.Star = 3;
                        }
                        else
                        {
                            if (levelXpCurrent >= 275)
                            {
                                gm.playerInfo.Star = 2;
                            }
                            else
                            {
                                gm.playerInfo.Star = 1;
                            }
                        }
                        WINWIN();
                    }
                    else
                    {
                        gm.Lose();
                    }
                }

                if (gm.playerInfo.LevelCurrent == 5)
                {
                    if (levelXpCurrent >= 50)
                    {
                        if (levelXpCurrent >= 700)
                        {
                            gm.playerInfo.Star = 3;
                        }
                        else
                        {
                            if (levelXpCurrent >= 350)
                            {
                                gm.playerInfo.Star = 2;
                            }
                            else
                            {
                                gm.playerInfo.Star = 1;
                            }
                        }
                        WINWIN();
                    }
                    else
                    {
                        gm.Lose();
                    }
                }
                if (gm.playerInfo.LevelCurrent == 6)
                {
                    if (levelXpCurrent >= 60)
                    {
                        if (levelXpCurrent >= 850)
                        {
                            gm.playerInfo.Star = 3;
                        }
                        else
                        {
                            if (levelXpCurrent >= 425)
                            {
                                gm.playerInfo.Star = 2;
                            }
                            else
                            {
                                gm.playerInfo.Star = 1;
                            }
                        }
                        WINWIN();
                    }
                    else
                    {
                        gm.Lose();
                    }
                }
                if (gm.playerInfo.LevelCurrent == 7)
                {
                    if (levelXpCurrent >= 70)
                    {
                        
                        if (levelXpCurrent >= 1000)
                        {
                            gm.playerInfo.Star = 3;
                        }
                        else
                        {
                            if (levelXpCurrent >= 500)
                            {
                                gm.playerInfo.Star = 2;
                            }
                            else
                            {
                                gm.playerInfo.Star = 1;
                            }
                        }
                        WINWIN();
                    }
                    else
                    {
                        gm.Lose();
                    }
                }

                if (gm.playerInfo.LevelCurrent == 8)
                {
                    if (levelXpCurrent >= 80)
                    {
                        if (levelXpCurrent >= 1150)
                        {
                            gm.playerInfo.Star = 3;
                        }
                        else
                        {
                            if (levelXpCurrent >= 575)
                            {
                                gm.playerInfo.Star = 2;
                            }
                            else
                            {
                                gm.playerInfo.Star = 1;
                            }
                        }
                        WINWIN();
                    }
                    else
                    {
                        gm.Lose();
                    }
                }
                if (gm.playerInfo.LevelCurrent == 9)
                {
                    if (levelXpCurrent >= 90)
                    {
                        if (levelXpCurrent >= 1300)
                        {
                            gm.playerInfo.Star = 3;
                        }
                        else
                        {
                            if (levelXpCurrent >= 650)
                            {
                                gm.playerInfo.Star = 2;
                            }
                            else
                            {
                                gm.playerInfo.Star = 1;
                            }
                        }
                        WINWIN();
                    }
                    else
                    {
                        gm.Lose();
                    }
                }

                if (gm.playerInfo.LevelCurrent == 10)
                {
                    // For LevelCurrent below 1 or above 10, none of these blocks matches, so
                    // neither WINWIN nor Lose is called when time runs out.
                    if (levelXpCurrent >= 100)
                    {
                        if (levelXpCurrent >= 1450)
                        {
                            gm.playerInfo.Star = 3;
                        }
                        else
                        {
                            if (levelXpCurrent >= 725)
                            {
                                gm.playerInfo.Star = 2;
                            }
                            else
                            {
                                gm.playerInfo.Star = 1;
                            }
                        }
                        WINWIN();
                    }
                    else
                    {
                        gm.Lose();
                    }
                }
            }

        }
            
    }

}
