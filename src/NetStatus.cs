/// <summary>
/// Connection states numbered from 1: notConnet 1, error 2, conneted 3.
/// </summary>
public enum NetStatus
{
    notConnet=1,
    error,
    conneted,
}
