using System.Collections.Generic;

/// <summary>
/// 教程数据管理器: keeps the tutorial courses read from Conf/GameCourse and the one the tutorial
/// scene plays.
/// </summary>
public static class GameCourseDataManager {

	//course datas
	private static List<GameCourseData> courseDatas;

	//the course the tutorial plays
	public static GameCourseData curCourseData;

	public static void ReadConf(){
		courseDatas = JsonUtil.parseCourseDatas();
	}

	/// <summary>
	/// The tutorial plays the first course of the config; it stays null when the config has none.
	/// </summary>
	public static void InitGameCourseData(){
		curCourseData = null;
		if (courseDatas != null && courseDatas.Count > 0) {
			curCourseData = courseDatas[0];
		}
	}
}
