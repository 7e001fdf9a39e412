/// <summary>
/// doubleReward is set explicitly to 0, so energyUnlimited follows as 1.
/// </summary>
public enum TrainToolType
{
    doubleReward=0,
    energyUnlimited
}
