using UnityEngine;

// Token: 0x0200000E RID: 14
public class Optimizer : MonoBehaviour
{
	// Token: 0x06000053 RID: 83 RVA: 0x00003C00 File Offset: 0x00001E00
	private void Start()
	{
		this.tr = base.transform;
		// Objects with the tag are gathered only once at Start, so objects created later are never
		// managed.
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
		global::UnityEngine.Debug.Log("<color=red>LOD OBJS = " + this.g.Length + "</color>");
	}

	// Token: 0x06000054 RID: 84 RVA: 0x00003CCC File Offset: 0x00001ECC
	private void Update()
	{
		// Checks one object per frame in round robin, so with N objects each is revisited every N
		// frames.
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
					// Both tests compare against sqrDist, which is a squared distance: a 100 m
					// radius needs a value of 10000.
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

	// Token: 0x04000034 RID: 52
	public bool on;

	// Token: 0x04000035 RID: 53
	public float sqrDist;

	// Token: 0x04000036 RID: 54
	public int steps;

	// Token: 0x04000037 RID: 55
	public string gtag;

	// Token: 0x04000038 RID: 56
	private int x;

	// Token: 0x04000039 RID: 57
	public GameObject[] g;

	// Token: 0x0400003A RID: 58
	public Transform[] trg;

	// Token: 0x0400003B RID: 59
	public Vector3 vdist;

	// Token: 0x0400003C RID: 60
	public Transform tr;
}
