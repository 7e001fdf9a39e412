/*
 * Drives the AI side of a challenge from Unity. Start prepares the first round, BeginAiPlayRound
 * shoots one volley a frame later, and AiPlayGame fast-forwards the rest of the challenge,
 * stepping rounds through ChallengeDataManager.curIndex.
 */
using UnityEngine;
using System.Collections;

public class AIManager : MonoBehaviour
{
	void Start()
	{
		AIChallegeDataManager.InitDataForNewRound ();
	}

	void Update()
	{
	}

	//开始挑战一回合
	public void BeginAiPlayRound ()
	{
		// Cleared here so that callers can watch for RefreshRoundArrowData setting it again.
		AIChallegeDataManager.isRoundArrowCompelete = false;
		StartCoroutine (AiPlayRound ());
	}

	//协程挑战一箭
	IEnumerator AiPlayRound ()
	{
		yield return null;
		AIChallegeDataManager.RefreshRoundArrowData ();
	}

	//游戏结束后，继续挑战回合
	public void ContinueAiPlay()
	{
		StartCoroutine (ContinueAiRoundWhenGameOver ());
	}

	//挑战结束后，继续挑战回合协程
	IEnumerator ContinueAiRoundWhenGameOver()
	{
		yield return null;
		AiPlayGame ();
	}


	//Ai根据剩余的回合和箭数，进度　全部虚拟完成挑战
	public void AiPlayGame()
	{
		if(AIChallegeDataManager.isGameOver)
		{
			return;
		}

		// A finished round advances the shared round index before the new round is set up.
		// RefreshRoundArrowData sets isRoundArrowCompelete on every volley, so this recursion
		// plays volley after volley within one call until isGameOver. The 0.1 s Invoke only polls
		// while that flag is clear.
		if(AIChallegeDataManager.isRoundCompelete)
		{
			ChallengeDataManager.curIndex ++;
			AIChallegeDataManager.InitDataForNewRound ();
			AiPlayGame ();
			return;
		}

		if(AIChallegeDataManager.isRoundArrowCompelete)
		{
			AIChallegeDataManager.isRoundArrowCompelete = false;
			AIChallegeDataManager.RefreshRoundArrowData ();
			
			AiPlayGame ();
		}else
		{
			Invoke ("AiPlayGame", 0.1f);
		}
	}
		
	//计算比赛名次
	public int CalRank(int rings)
	{
		return AIChallegeDataManager.GetRank (rings);
	}
}
