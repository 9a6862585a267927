/// <summary>
/// Names four weather kinds, valued 0 to 3 in declaration order.
/// </summary>
public enum Weathers
{
	RainWithRainbow,
	Snow,
	RainWithThunder,
	Thunder
}
