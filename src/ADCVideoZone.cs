// Token: 0x02000002 RID: 2
public class ADCVideoZone
{
	// Token: 0x04000001 RID: 1
	public ADCVideoZoneType zoneType;

	// Token: 0x04000002 RID: 2
	public string zoneId = string.Empty;

	// Token: 0x06000001 RID: 1 RVA: 0x00002050 File Offset: 0x00000250
	public ADCVideoZone(string newZoneId, ADCVideoZoneType newVideoZoneType)
	{
		// Stores the zone id and type as given; the zone id defaults to the empty string until the
		// constructor sets it.
		this.zoneId = newZoneId;
		this.zoneType = newVideoZoneType;
	}
}
