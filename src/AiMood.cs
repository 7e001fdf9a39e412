//AI的情绪
public enum AiMood
{
    /// <summary>
    /// Nine moods numbered 0 to 8 in this order; none is 0.
    /// </summary>
    none,
    friendly,
    publicity,
    pround,
    depressed,
    anger,
    fear,
    boring,
    but
}
