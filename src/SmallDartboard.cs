/*
 * Dartboard of several child targets that initialises itself on Awake, highlights a child only
 * when ring 15 is hit, via a delayed coroutine, and scores each hit as all-or-nothing.
 */
using DG.Tweening;
using UnityEngine;

public class SmallDartboard : MultiChildsTargets {
    private void Awake() {
        Init();
    }

    protected override void HighlightBridle(int ring, int targetIndex = 0) {
        if (ring == 15) {
            string highlightPartName = "highlight" + ring;
            GameObject highlightPart = childTargets[targetIndex].transform.Find(highlightPartName).gameObject;
            StartCoroutine(ShowVedioAdvDelay(highlightPart));
        }
    }

    protected override int CalShowScore(float precisionScore, int childIndex) {
        int showScore = 0;
        // A precision of 10 or more earns the child's maxScore; anything lower, e.g. 9.5, gets
        // scoreWhenOutChildTarget.
        if (precisionScore >= 10f) {
            showScore = GetChildTargetParam(childIndex).maxScore;
        } else {
            showScore = scoreWhenOutChildTarget;
        }
        return showScore;
    }
}
