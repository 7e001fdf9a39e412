using System.Collections.Generic;

/// <summary>
/// One tutorial course read from Conf/GameCourse (JsonUtil.parseCourseDatas): its id and its steps.
/// </summary>
public class GameCourseData {
	public int id;

	public List<CourseStep> steps;
}
