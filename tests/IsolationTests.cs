using UnityEngine;
using Xunit;

public class IsolationTests
{
    [Fact]
    public void EachRunStartsFromAFreshGame()
    {
        Isolated.Run(() => { GameDataManager.isGameInit = true; PlayerPrefs.SetInt("probe", 1); });
        Isolated.Run(() => { Assert.False(GameDataManager.isGameInit); Assert.Equal(0, PlayerPrefs.GetInt("probe", 0)); });
    }
}
