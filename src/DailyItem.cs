/*
 * A list row for one daily task, identified by index. Receiving passes the index to DailyUi once.
 * Going to play maps the task's type to a game mode and a selection canvas.
 */
using UnityEngine;
using UnityEngine.UI;

public class DailyItem : MonoBehaviour
{
    public int index;

    /// <summary>
    /// Set on the first receive tap and not cleared here, so later taps on the same row do nothing.
    /// </summary>
    public bool isReceiving;

    public DailyUi dailyUi;

    public void ClickBtnReceive()
    {
        if (this.isReceiving)
        {
            return;
        }

        MusicManager.PlaySoundWithEvent(SoundEvent.compeleteOnmeMission);
        this.isReceiving = true;
        this.dailyUi.ClickBtnReceive(this.index);
    }

    public void ClickBtnGo()
    {
        GotoPlayGame();
    }

    /// <summary>
    /// Each branch clears the UI before setting GameDataManager.gameMode and opening the canvas.
    /// Battle and round tasks go to round, rush tasks to rush, classic tasks to classicsolo, and
    /// training tasks and any other type go to train.
    /// </summary>
    public void GotoPlayGame()
    {
        MusicManager.PlaySoundWithEvent(SoundEvent.clickBtn);
        DailyData dailyData = DailyDataManager.GetDailyDataShow(this.index);
        if (dailyData.task == TaskType.battlesTotal || dailyData.task == TaskType.completeRound)
        {
            UIBaseManager.ClearUi();
            GameDataManager.gameMode = GameMode.round;
            UIBaseManager.PushAndGotoCvs("cvsBattleSelect", true);
        }
        else if (dailyData.task == TaskType.rushBurstCount || dailyData.task == TaskType.rushTotal || dailyData.task == TaskType.completeRush)
        {
            UIBaseManager.ClearUi();
            GameDataManager.gameMode = GameMode.rush;
            UIBaseManager.PushAndGotoCvs("cvsRushSelect", true);
        }
        else if (dailyData.task == TaskType.classicTotal || dailyData.task == TaskType.completeClassic)
        {
            UIBaseManager.ClearUi();
            GameDataManager.gameMode = GameMode.classicsolo;
            UIBaseManager.PushAndGotoCvs("cvsClassicSelect", true);
        }
        else if (dailyData.task == TaskType.trainningChest || dailyData.task == TaskType.completeTraining)
        {
            UIBaseManager.ClearUi();
            GameDataManager.gameMode = GameMode.train;
            UIBaseManager.PushAndGotoCvs("cvsTrainSelect", true);
        }
        else
        {
            UIBaseManager.ClearUi();
            GameDataManager.gameMode = GameMode.train;
            UIBaseManager.PushAndGotoCvs("cvsTrainSelect", true);
        }
    }
}
