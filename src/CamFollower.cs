/*
 * Defines a behaviour whose start and per-frame hooks are both empty.
 */
using UnityEngine;

public class CamFollower : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}
}
