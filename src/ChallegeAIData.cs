/// <summary>
/// Holds public round, arrow, ring and finish values for a round-based arrow challenge, with no
/// behaviour of its own.
/// </summary>
public class ChallegeAIData
{
    public int round;
    public int surplusArrowCount;
    public int curRoundArrows;
    public int totalArrows;
    public int totalRings;
    public int curArrowRing;
    public bool isCurArrowPerf;
    public bool isFinish;
}
