/*
 * Cycles a Light between color0 and color1. The first switch comes 7 seconds after wake, then one
 * every 10 seconds, with redLight tracking which colour is showing. Waypoint reads redLight.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrafficLight : MonoBehaviour {

    public float Timer;
    public float coolDown;
    public Color color0 = Color.red;
    public Color color1 = Color.green;
    public bool redLight = true;
    // Use this for initialization
    void Awake () {
        GetComponent<Light>().color = color0;
        Timer = 7f;
    }
	
	// Update is called once per frame
	void Update () {
        if (Timer > 0f)
        {
            Timer -= Time.deltaTime;
        }
        if (Timer < 0)
        {
            // Clamping to exactly 0 lets the Equals(0f) test below match, even after an overshoot
            // such as −0.013.
            Timer = 0f;
        }
        if (Timer.Equals(0f))
        {
            changeColour();
        }
    }

    public void changeColour()
    {
        if (redLight)
        {
            GetComponent<Light>().color = color1;
            redLight = false;
        }
        else
        {
            GetComponent<Light>().color = color0;
            redLight = true;
        }
        Timer = 10f;
    }
}
