/*
 * A multi-child target that initialises itself in Awake, highlights only rings 10 and 15, and
 * scores a child at its maxScore for precision of 10 or better.
 */
using UnityEngine;

/// <summary>
///  战命士
/// </summary>
public class WarPeopleTarget : MultiChildsTargets {
    void Awake () {
        Init();
    }

    protected override void HighlightBridle(int ring, int targetIndex = 0) {
        if (ring == 10 || ring == 15) {
            string highlightName = "highlight" + ring;
            // Expects a child object named highlight10 or highlight15 under the hit child.
            GameObject go = childTargets[targetIndex].transform.Find(highlightName).gameObject;
            StartCoroutine(ShowVedioAdvDelay(go));
        }
    }

    protected override int CalShowScore(float precisionScore, int childIndex) {
        int showScore = 0;
        if (precisionScore >= 10.0f) {
            showScore = GetChildTargetParam(childIndex).maxScore;
        } else {
            showScore = scoreWhenOutChildTarget;
        }
        return showScore;
    }

    
}
