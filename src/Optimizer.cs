/*
 * Switches tagged objects on and off by their distance from this object, checking one object per
 * frame in turn. Start caches every object tagged gtag along with its transform. While on is set,
 * Update deactivates the current object once its squared distance reaches sqrDist and reactivates
 * it once it is back within range.
 */
using UnityEngine;

public class Optimizer : MonoBehaviour
{
	private void Start()
	{
		this.tr = base.transform;
		this.g = GameObject.FindGameObjectsWithTag(this.gtag);
		this.trg = new Transform[this.g.Length];
		for (int i = 0; i < this.g.Length; i++)
		{
			this.trg[i] = this.g[i].transform;
			if (this.g[i] != null)
			{
				this.vdist = this.trg[i].position - this.tr.position;
			}
		}
		Debug.Log("<color=red>LOD OBJS = " + this.g.Length + "</color>");
	}

	private void Update()
	{
		if (this.on)
		{
			this.x++;
			if (this.x >= this.g.Length)
			{
				this.x = 0;
			}
			if (this.g[this.x] != null)
			{
				this.vdist = this.trg[this.x].position - this.tr.position;
				if (this.g[this.x].activeSelf)
				{
					if (this.vdist.sqrMagnitude >= this.sqrDist)
					{
						this.g[this.x].SetActive(false);
						return;
					}
				}
				else if (this.vdist.sqrMagnitude <= this.sqrDist)
				{
					this.g[this.x].SetActive(true);
				}
			}
		}
	}

	public bool on;

	/// <summary>
	/// Compared against squared distances, so a 50-unit radius needs 2500.
	/// </summary>
	public float sqrDist;

	public int steps;

	public string gtag;

	private int x;

	public GameObject[] g;

	public Transform[] trg;

	public Vector3 vdist;

	public Transform tr;
}
