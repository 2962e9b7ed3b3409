/// <summary>
/// Pairs a fragment's index in Fragments with its scaled distance to a pin.
/// </summary>
public class DistanceObject{
	public int index;
	public float distance;
}
