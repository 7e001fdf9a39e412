//宝箱品质
public enum ChestQuality
{
    /// <summary>
    /// wood 1 to diamonds 6, the same numbers as the chest icon and prefab suffix
    /// (GameChestDataManager.GetChestIconPath/GetChestPrefabPath).
    /// </summary>
    wood = 1,
    bronze,
    silver,
    golden,
    platinum,
    diamonds,
    /// <summary>
    /// Only ChestAwardShow compares against it (quality &lt; quartz): another name for golden.
    /// </summary>
    quartz = golden
}
