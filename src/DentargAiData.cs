/*
 * Groups GameAiMatch entries under an id; GameDentargBase keeps one of these per game level and
 * indexes each entry's matchData by AI level minus one.
 */
using System.Collections.Generic;
using UnityEngine;

public class DentargAiData
{
    public int id;
    public List<GameAiMatch> matchData;
}
