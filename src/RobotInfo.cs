/// <summary>
/// Holds a robot's name, country and head values as set by the constructor.
/// </summary>
public class RobotInfo
{
	public RobotInfo(string nm,int ctr,int h)
	{
		name = nm;
		country = ctr;
		head = h;
	}

	public string name;

	public int country;

	public int head;
}
