/*
 * Shows one randomly chosen skill button for the current round, if the round allows skills, and
 * forwards its presses to RoundControl. InitSkill must run first because it caches gameControl and
 * btnSkill for every handler. Each skill has a press handler that shows a btmProm child, a cancel
 * handler that hides it, and a click handler that calls UseSkill. One shared isUseSkill lock,
 * cleared by a 2-second coroutine, makes a click on any skill within that window do nothing.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class RoundSkillUi : MonoBehaviour
{
    public Image paSkill;
    public RoundUiManager roundUiManager;
    private RoundControl gameControl;
    private Button btnSkill;

    bool isActive;
    bool isUseSkill;

    public void InitSkill(){
        // The as-cast leaves gameControl null when roundUiManager.gameControl is not a
        // RoundControl.
        gameControl = roundUiManager.gameControl as RoundControl;
        isUseSkill = false;
        RoundData data = RoundDataManager.GetCurRoundData();
        // When skills are off, the whole bar hides and btnSkill keeps whatever it held before.
        if(data.useSkill == 0){     //can not use skill ui
            gameObject.SetActive(false);
            return;
        }
        gameObject.SetActive(true);
        // The int overload excludes the upper bound, so with skillCount 5 pos is 0 to 4; the child
        // at index pos must be a skill button.
        int pos = Random.Range(0, RoundDataManager.skillCount);

        btnSkill = transform.GetChild(pos).GetComponent<Button>();
        // Every child other than pos is hidden, so exactly one skill shows.
        for(int i = 0; i < transform.childCount; ++i){
            if(i != pos){
                transform.GetChild(i).gameObject.SetActive(false);
            }
            else{
                transform.GetChild(i).gameObject.SetActive(true);
            }
        }
    }

    IEnumerator ReleaseSkill(){
       // WaitForSeconds counts scaled time, so the lock lasts 2 seconds of game time, not real
       // time.
       yield return new WaitForSeconds(2);
       isUseSkill = false;
    }

    public void ClickBtnReducePower(){
        if(isUseSkill){
            return;
        }
        // The lock is set before UseSkill, so a second tap in the same window returns above.
        isUseSkill = true;
        StartCoroutine(ReleaseSkill());
	    gameControl.UseSkill(RoundSkillType.reducePower);
    }

    public void ClickBtnReducePowerBegan(){
        roundUiManager.ClickBtnBegan();
        // Acts on btnSkill from InitSkill, which needs a direct child named btmProm.
        btnSkill.transform.Find("btmProm").gameObject.SetActive(true);
    }

    public void ClickBtnReducePowerCancel(){
        roundUiManager.ClickBtnCancel();
        btnSkill.transform.Find("btmProm").gameObject.SetActive(false);
    }

    public void ClickBtnNoSight(){
        if(isUseSkill){
            return;
        }
        isUseSkill = true;
        StartCoroutine(ReleaseSkill());
	    gameControl.UseSkill(RoundSkillType.noSight);
    }

    public void ClickBtnNoSightBegan(){
        roundUiManager.ClickBtnBegan();
        btnSkill.transform.Find("btmProm").gameObject.SetActive(true);
    }

    public void ClickBtnNoSightCancel(){
        roundUiManager.ClickBtnCancel();
        btnSkill.transform.Find("btmProm").gameObject.SetActive(false);
    }

    public void ClickBtnHideWind(){
        if(isUseSkill){
            return;
        }
        isUseSkill = true;
        StartCoroutine(ReleaseSkill());
	    gameControl.UseSkill(RoundSkillType.hideWindDirection);
    }

    public void ClickBtnHideWindBegan(){
        roundUiManager.ClickBtnBegan();
        btnSkill.transform.Find("btmProm").gameObject.SetActive(true);
    }

    public void ClickBtnHideWindCancel(){
        roundUiManager.ClickBtnCancel();
        btnSkill.transform.Find("btmProm").gameObject.SetActive(false);
    }

    public void ClickBtnReduceAimTime(){
        if(isUseSkill){
            return;
        }
        isUseSkill = true;
        StartCoroutine(ReleaseSkill());
	    gameControl.UseSkill(RoundSkillType.reduceAimTime);
    }

    public void ClickBtnReduceAimTimeBegan(){
        roundUiManager.ClickBtnBegan();
        btnSkill.transform.Find("btmProm").gameObject.SetActive(true);
    }

    public void ClickBtnReduceAimTimeCancel(){
        roundUiManager.ClickBtnCancel();
        btnSkill.transform.Find("btmProm").gameObject.SetActive(false);
    }

    public void ClickBtnBanEven(){
        if(isUseSkill){
            return;
        }
        isUseSkill = true;
        StartCoroutine(ReleaseSkill());
	    gameControl.UseSkill(RoundSkillType.banEvenNumbers);
    }

    public void ClickBtnBanEvenBegan(){
        roundUiManager.ClickBtnBegan();
        btnSkill.transform.Find("btmProm").gameObject.SetActive(true);
    }

    public void ClickBtnBanEvenCancel(){
        roundUiManager.ClickBtnCancel();
        btnSkill.transform.Find("btmProm").gameObject.SetActive(false);
    }
}
