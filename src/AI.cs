/*
 * Walks a character along a graph of WP-tagged waypoints. Start picks the nearest waypoint when
 * none is assigned. Update turns the character toward curNode and moves it forward until it is
 * within 1.5 units. FindNewNode then picks a random successor from that waypoint's WP component
 * and stores the old node in preNode.
 */
using System;
using System.Collections;
using UnityEngine;

public class AI : MonoBehaviour
{
	private void Start()
	{
		if (this.curNode == null)
		{
			this.curNode = this.FindStartNode();
		}
	}

	private void Awake()
	{
	}

	public void Update()
	{
		if (this.curNode != null)
		{
			// Turning runs only on frames divisible by three; with damping 6 and a 0.016 s frame,
			// each step covers about 29% of the remaining angle.
			if (Time.frameCount % 3 == 0)
			{
				Quaternion b = Quaternion.LookRotation(this.curNode.transform.position - base.transform.position);
				base.transform.rotation = Quaternion.Slerp(base.transform.rotation, b, Time.deltaTime * 3f * this.damping);
			}
			// Translate moves along the local forward axis, so the character reaches the node only
			// because it has been turned to face it.
			if (Vector3.Distance(this.curNode.transform.position, base.transform.position) > 1.5f)
			{
				base.transform.Translate(Vector3.forward * this.speed * Time.deltaTime);
			}
			else
			{
				this.curNode = this.FindNewNode();
				this.newNode = null;
			}
		}
	}

	public GameObject FindNewNode()
	{
		int index = UnityEngine.Random.Range(0, this.curNode.GetComponent<WP>().next_wps.Length);
		this.newNode = this.curNode.GetComponent<WP>().next_wps[index].gameObject;
		this.preNode = this.curNode;
		return this.newNode;
	}

	public GameObject FindStartNode()
	{
		GameObject result = base.gameObject;
		GameObject[] waypoints = GameObject.FindGameObjectsWithTag("WP");
		// Squared distances give the same ordering without square roots; with no waypoints, the
		// character's own object is returned.
		float nearestSqrDistance = float.PositiveInfinity;
		Vector3 position = base.transform.position;
		foreach (GameObject waypoint in waypoints)
		{
			float sqrMagnitude = (waypoint.transform.position - position).sqrMagnitude;
			if (sqrMagnitude < nearestSqrDistance)
			{
				result = waypoint;
				nearestSqrDistance = sqrMagnitude;
			}
		}
		return result;
	}

	private void LateUpdate()
	{
	}

	private IEnumerator DoAction()
	{
		this.speed = 0f;
		// The int overload of Random.Range excludes the maximum, so the pause lasts 3 to 11 whole
		// seconds before speed becomes 2.
		yield return new WaitForSeconds(UnityEngine.Random.Range(3, 12));
		this.speed = 2f;
		yield break;
	}

	public GameObject ragdoll;

	public GameObject[] possibleNodes;

	public GameObject curNode;

	public GameObject preNode;

	private GameObject newNode;

	public bool doesActions;

	public bool dontBackTrack;

	public bool animanim;

	public bool male;

	private Animator animator;

	public string Action = "Idle_Combat_Shoulders";

	public string Walk = "Move_Walk225";

	public string Run = "Move_Sprint450";

	public float speed = 0.04f;

	public float damping = 6f;

	public bool doesAnimations = true;
}
