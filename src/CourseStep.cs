/// <summary>
/// One step of a tutorial course: the step number from the config and its text.
/// </summary>
public class CourseStep {
	public int step;

	public string desc;
}
