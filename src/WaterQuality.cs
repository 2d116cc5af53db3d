/// <summary>
/// Water detail levels ordered so a higher value means higher quality, with Low at zero.
/// </summary>
public enum WaterQuality
{
	High   = 2,
	Medium = 1,
	Low    = 0
}
