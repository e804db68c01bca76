/*
 * Drives a horizontal fill bar. Awake tints the BarIndicator image with barColor. SetCurrent, and
 * Update again every frame, set the indicator's x scale to pcur / pmax clamped to 0..1, so direct
 * writes to pcur also show.
 */
using UnityEngine;
using UnityEngine.UI;

public class Bar : MonoBehaviour {

    // Максимальное и текущее значения для шкалы здоровья
    public int pcur;
    public int pmax;

    public Color barColor;

    public GameObject BarIndicator;
    public GameObject BarBack;

    private float dx;

    void Awake()
    {
        BarIndicator.GetComponent<Image>().color = barColor;
    }

	public void SetCurrent(int value)
	{
        // Keeps pcur within 0..pmax. For example, 150 with pmax 120 stores 120, which gives a
        // scale of 1, while 30 gives 0.25.
        if (value < 0)
        {
            pcur = 0;
        }
        else if (value > pmax)
        {
            pcur = pmax;
        }
        else
        {
            pcur = value;
        }

        dx = (float)pcur / pmax;
        if (dx > 1f)
        {
            dx = 1f;
        }
        else if (dx < 0f)
        {
            dx = 0f;
        }

        BarIndicator.transform.localScale = new Vector3(dx, 1.0f, 1.0f);
    }
	public void SetMax(int value)
	{
        // Zero or negative values are ignored. pcur is not re-clamped here, but Update still caps
        // the scale at 1.
        if (value > 0)
        {
            pmax = value;
        }
	}

	// Update is called once per frame
	void Update () {
        dx = (float)pcur / pmax;
        if (dx > 1f)
        {
            dx = 1f;
        }
        else if (dx < 0f)
        {
            dx = 0f;
        }

        BarIndicator.transform.localScale = new Vector3(dx, 1.0f, 1.0f);
    }
}
