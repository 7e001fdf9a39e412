/*
 * Animal-shaped target built on MultiChildsTargets: it highlights a child target only for ring
 * values 10 and 15, scores a child hit as all or nothing, and plays a sound picked by animalType
 * after the base collision handling.
 */
using UnityEngine;
using LitJson;

public class AnimalTarget : MultiChildsTargets
{
    public AnimalType animalType;

    void Awake()
    {
        Init();
    }
   
    /// <summary>
    /// Only rings 10 and 15 have a highlight object, found by appending the ring to the name; for
    /// example, ring 15 looks up "highlight15" under the chosen child target, and other rings do
    /// nothing.
    /// </summary>
    protected override void HighlightBridle(int ring, int targetIndex = 0)
    {
        if (ring == 10 || ring == 15)
        {
            string hilightName = "highlight" + ring;
            GameObject hilighteObj = childTargets[targetIndex].transform.Find(hilightName).gameObject;
            StartCoroutine(ShowVedioAdvDelay(hilighteObj));   
        }  
    }

    /// <summary>
    /// All or nothing: a precisionScore of 10 or more gives the child's full maxScore, and anything
    /// lower, such as 9.9, falls back to scoreWhenOutChildTarget.
    /// </summary>
    protected override int CalShowScore(float precisionScore, int childIndex)
    {
        int score = 0;

        if (precisionScore >= 10)
        {
            score = GetChildTargetParam(childIndex).maxScore;
        }
        else
        {
            score = scoreWhenOutChildTarget;
        }       

        return score;
    }

    protected override void CollisionEnterProc(Collision e)
    {
        // The base handling runs first, so the sound follows it.
        base.CollisionEnterProc(e);

        PlaySound();
    }

    protected void PlaySound()
    {
        if (animalType == AnimalType.bear)
        {
            MusicManager.PlaySoundWithEvent(SoundEvent.bear, -1);
        }
        else if (animalType == AnimalType.chicken)
        {
            MusicManager.PlaySoundWithEvent(SoundEvent.chicken, -1);
        }
        else if (animalType == AnimalType.pig)
        {
            MusicManager.PlaySoundWithEvent(SoundEvent.pig, -1);
        }
        else if (animalType == AnimalType.rabbit)
        {
            MusicManager.PlaySoundWithEvent(SoundEvent.rabbit, -1);
        }
        else if (animalType == AnimalType.eagle)
        {
            MusicManager.PlaySoundWithEvent(SoundEvent.eagle, -1);
        }
        else if (animalType == AnimalType.deer)
        {
            MusicManager.PlaySoundWithEvent(SoundEvent.rabbit, -1);
        }
    }
}
