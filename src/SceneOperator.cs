/*
 * Loads scenes by name, using GetGameSceneName to work out the gameplay scene for the current game
 * mode and level. Both async loaders store their operation in one shared static field, so each
 * call replaces the operation held before.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class SceneOperator : MonoBehaviour {
	static AsyncOperation async;
	
	public static void GotoScene(string sceneName) {
		SceneManager.LoadScene (sceneName);
	}
	
	 public static IEnumerator loadScene()
     {
          async = SceneManager.LoadSceneAsync(GetGameSceneName());
          yield return async;
     }
	 
	 public static AsyncOperation loadSceneAndWait()
     {
          async = SceneManager.LoadSceneAsync(GetGameSceneName());
		  // With activation off, Unity loads up to 0.9 progress and holds there. The caller must
		  // set allowSceneActivation to true for the scene to appear.
		  async.allowSceneActivation = false;
          return async;
     }
	
	//根据当前的游戏level 获得游戏场景
	public static string GetGameSceneName() {
		string sceneName = "TrainCenterScene";
		int sceneId = 1;
		// Classic solo, rush and round modes take the scene id from their current level data,
		// course mode always uses 4, and every other mode uses GameDataManager's level data.
		if (GameDataManager.gameMode == GameMode.classicsolo) {
			sceneId = ClassicDataManager.GetCurClassicLevelData().scene;
		}else if(GameDataManager.gameMode == GameMode.rush){
			sceneId = RushDataManager.GetCurRushLevelData().scene;
		}else if(GameDataManager.gameMode == GameMode.round){
			sceneId = RoundDataManager.GetCurRoundLevelData().scene;
		}else if(GameDataManager.gameMode == GameMode.course){
			sceneId = 4;
		}else {
			GameLevData curLevelData = GameDataManager.GetGameLevData();
			sceneId = curLevelData.scene;
		}
		if (sceneId == 1) {
			sceneName = "SpringparkScene";
		}else if (sceneId == 2) {
			sceneName = "Urban";
		}else if(sceneId == 3){
			sceneName = "TrainCenterScene";
		}else if(sceneId == 4){
			sceneName = "Sandy beach";
		}else if(sceneId == 5){
			sceneName = "OlympicsCenter";
		}else if(sceneId == 6){
			sceneName = "Field";
		}else if(sceneId == 7){
			sceneName = "AutumnparkScene"; //秋天森林
		}else if(sceneId == 8){
			sceneName = "WinterparkScene"; //冬天 暴风雪公园
		}else if(sceneId == 9){
            sceneName = "SummerparkScene";//盛夏泳池
        }
		else{
			sceneName = "Sandy beach";
		}
		return sceneName;
	}
	//重启当前场景
	public static void RestartScene(){
		SceneManager.LoadScene (GetGameSceneName ());
	}
	
}
