//动物靶的种类
public enum AnimalType
{
    /// <summary>
    /// Six kinds, numbered from bear at 0 to deer at 5.
    /// </summary>
    bear,
    chicken,
    pig,
    rabbit,
    eagle,
    deer
}
