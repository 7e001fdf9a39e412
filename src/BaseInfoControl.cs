/*
 * Keeps the top UI manager and passes it on to the country list, user name and head panels through
 * their Init calls.
 */
using UnityEngine;
using UnityEngine.UI;

public class BaseInfoControl : BorderBase {

    private TopUiManager topUiManager;
    public CountryListUi contryListUi;
    public UsrNameSetUi usrNameSetUi;
    public HeadUi headUi;


    public void Init(TopUiManager topUi)
    {
        this.topUiManager = topUi;
        contryListUi.Init(topUi);
        usrNameSetUi.Init(topUi);
        headUi.Init(topUi);
    }
}
