/// <summary>
/// Ad network ordering modes: RoundRobin is one, Priority is two.
/// </summary>
public enum AdNetworkQueueType 
{
RoundRobin = 1,
Priority = 2
}
