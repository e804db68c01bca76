using UnityEngine;

// Token: 0x02000003 RID: 3
public class CamFollower : MonoBehaviour
{
	// Token: 0x06000003 RID: 3 RVA: 0x00002067 File Offset: 0x00000267
	private void Start()
	{
	}

	// Token: 0x06000004 RID: 4 RVA: 0x00002069 File Offset: 0x00000269
	private void Update()
	{
	}
}
