using System;
using System.Collections;
using UnityEngine;

// Token: 0x0200008C RID: 140
public class AI : MonoBehaviour
{
	// Token: 0x060004AA RID: 1194 RVA: 0x00000335 File Offset: 0x00000135
	private void Start()
	{
		if (this.curNode == null)
		{
			this.curNode = this.FindStartNode();
		}
	}

	// Token: 0x060004AB RID: 1195 RVA: 0x000023D6 File Offset: 0x000005D6
	private void Awake()
	{
	}

	// Token: 0x060004AC RID: 1198 RVA: 0x00045440 File Offset: 0x00043640
	public void Update()
	{
		if (this.curNode != null)
		{
			if (global::UnityEngine.Time.frameCount % 3 == 0)
			{
				// The rotation is eased toward the node only every third frame, which saves work
				// at the cost of smoother turning.
				Quaternion b = Quaternion.LookRotation(this.curNode.transform.position - base.transform.position);
				base.transform.rotation = Quaternion.Slerp(base.transform.rotation, b, global::UnityEngine.Time.deltaTime * 3f * this.damping);
			}
			// A node counts as reached within 1.5 units; a speed high enough to overshoot that in
			// one frame makes the walker circle the node.
			if (Vector3.Distance(this.curNode.transform.position, base.transform.position) > 1.5f)
			{
				// The walker moves along its own forward axis, so it steers only through the
				// rotation above.
				base.transform.Translate(Vector3.forward * this.speed * global::UnityEngine.Time.deltaTime);
			}
			else
			{
				this.curNode = this.FindNewNode();
				this.newNode = null;
			}
		}
	}

	// Token: 0x060004AD RID: 1197 RVA: 0x00045540 File Offset: 0x00043740
	public GameObject FindNewNode()
	{
		// Picks uniformly among the next waypoints; a waypoint with an empty next_wps list makes
		// the indexing throw.
		int num = global::UnityEngine.Random.Range(0, this.curNode.GetComponent<WP>().next_wps.Length);
		this.newNode = this.curNode.GetComponent<WP>().next_wps[num].gameObject;
		this.preNode = this.curNode;
		return this.newNode;
	}

	// Token: 0x060004AE RID: 1198 RVA: 0x00045598 File Offset: 0x00043798
	public GameObject FindStartNode()
	{
		// If no waypoint is tagged WP, this returns the walker's own object.
		GameObject result = base.gameObject;
		GameObject[] array = GameObject.FindGameObjectsWithTag("WP");
		float positiveInfinity = float.PositiveInfinity;
		Vector3 position = base.transform.position;
		foreach (GameObject gameObject in array)
		{
			float sqrMagnitude = (gameObject.transform.position - position).sqrMagnitude;
			// Keeps the nearest waypoint by squared distance, which avoids a square root per
			// candidate.
			if (sqrMagnitude < positiveInfinity)
			{
				result = gameObject;
				positiveInfinity = sqrMagnitude;
			}
		}
		return result;
	}

	// Token: 0x060004B0 RID: 1200 RVA: 0x000023D6 File Offset: 0x000005D6
	private void LateUpdate()
	{
	}

	// Token: 0x060004B1 RID: 1201 RVA: 0x000023D6 File Offset: 0x000005D6
	private IEnumerator DoAction()
	{
		this.speed = 0f;
		// Random.Range with ints excludes the upper bound, so the pause lasts 3 to 11 whole
		// seconds.
		yield return new WaitForSeconds((float)global::UnityEngine.Random.Range(3, 12));
		this.speed = 2f;
		yield break;
	}

	// Token: 0x0400045A RID: 1114
	public GameObject ragdoll;

	// Token: 0x0400045B RID: 1115
	public GameObject[] possibleNodes;

	// Token: 0x0400045C RID: 1116
	public GameObject curNode;

	// Token: 0x0400045D RID: 1117
	public GameObject preNode;

	// Token: 0x0400045E RID: 1118
	private GameObject newNode;

	// Token: 0x0400045F RID: 1119
	public bool doesActions;

	// Token: 0x04000460 RID: 1120
	public bool dontBackTrack;

	// Token: 0x04000461 RID: 1121
	public bool animanim;

	// Token: 0x04000462 RID: 1122
	public bool male;

	// Token: 0x04000463 RID: 1123
	private Animator animator;

	// Token: 0x04000464 RID: 1124
	public string Action = "Idle_Combat_Shoulders";

	// Token: 0x04000465 RID: 1125
	public string Walk = "Move_Walk225";

	// Token: 0x04000466 RID: 1126
	public string Run = "Move_Sprint450";

	// Token: 0x04000467 RID: 1127
	public float speed = 0.04f;

	// Token: 0x04000468 RID: 1128
	public float damping = 6f;

	// Token: 0x04000469 RID: 1129
	public bool doesAnimations = true;
}
