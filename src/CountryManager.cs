/*
 * Holds a static list of two-letter country codes and the player's chosen index into it, saved in
 * PlayerPrefs under "countyId". LoadLocalData reads whether a country was already stored.
 * InitCountry then builds the list and either asks the SDK manager to query a country or restores
 * the saved index. UpdateCountry maps a code to an index and saves it with the stored flag, and
 * SetPlayerCountry saves a choice made in the UI. A list position is what gets saved and looked
 * up, so the list must be built before any lookup.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CountryManager : MonoBehaviour {
    /// <summary>
    /// A code's position in this list is the value saved under "countyId". The field stays null
    /// until InitCountryList runs, so GetCountryCount, GetCountryPath and UpdateCountry throw a
    /// NullReferenceException if called earlier.
    /// </summary>
    static List<string> pathCountryList;
    /// <summary>
    /// Holds 5, the same group size that GetMaxBatch and GetBatch divide by, though they use the
    /// literal rather than this field.
    /// </summary>
    public static int totalItem = 5;
    /// <summary>
    /// Index of the chosen country. It is 0 until InitCountry or UpdateCountry sets it, and
    /// SetPlayerCountry stores whatever index it is given without a range check.
    /// </summary>
    public static int selectIndex;

    /// <summary>
    /// 1 once UpdateCountry has stored a country, 0 otherwise. The static default is also 0, so
    /// InitCountry acts as on a first launch unless LoadLocalData ran before it.
    /// </summary>
    private static int isLoadCoutry;

    public static void LoadLocalData(){
        isLoadCoutry=PlayerPrefs.GetInt("isLoadCoutry",0);
    }

    public static void InitCountry() {
        // The list is rebuilt on every call, so positions stay the same only as long as the Add
        // order below is unchanged.
        InitCountryList();
        if(isLoadCoutry==0){
            // No stored country: the SDK manager is asked for one, and selectIndex keeps its
            // current value in this call.
            GameSDKManager.GetInstance().QueryCountry();
        }else{
            // Restores the saved index, or 0 (the first code) if the key is missing.
            selectIndex = PlayerPrefs.GetInt("countyId", 0);
        }

        PlayerPrefs.Save();
    }

    public static void UpdateCountry(string code){
        
        // List.IndexOf is case-sensitive and returns the first match, so "us" is not found and a
        // code that appears more than once resolves to its earlier position.
        int tmpIndex=pathCountryList.IndexOf(code);
        if(tmpIndex>=0){
            selectIndex = tmpIndex;
        }else{
            selectIndex = 0;
        }

        // Setting the flag makes later launches restore this index instead of querying again. Save
        // writes both keys to disk together.
        PlayerPrefs.SetInt("isLoadCoutry",1);
        PlayerPrefs.SetInt("countyId", selectIndex);
        PlayerPrefs.Save();

    }

    private static void InitCountryList() {
        // Entries are appended in a fixed order. Inserting, removing or reordering one shifts the
        // index of every later code, which changes what an already saved "countyId" points to.
        pathCountryList = new List<string>();
        pathCountryList.Add("UN");
        pathCountryList.Add("US");
        pathCountryList.Add("BR");
        pathCountryList.Add("IN");        
        pathCountryList.Add("MX");
        pathCountryList.Add("RU");        
        pathCountryList.Add("CH");
        pathCountryList.Add("AC");
        pathCountryList.Add("NZ");
        pathCountryList.Add("DE");
        pathCountryList.Add("GR");
        pathCountryList.Add("FR");
        pathCountryList.Add("CA");
        pathCountryList.Add("SE");
        pathCountryList.Add("NL");
        pathCountryList.Add("DK");
        pathCountryList.Add("BE");
        pathCountryList.Add("ES");
        pathCountryList.Add("NO");
        pathCountryList.Add("AR");
        pathCountryList.Add("AU");
        pathCountryList.Add("JP");
        pathCountryList.Add("KR");
        pathCountryList.Add("CN");
        pathCountryList.Add("HK");
        pathCountryList.Add("MO");
        pathCountryList.Add("KW");
        pathCountryList.Add("SA");
        pathCountryList.Add("TW");
        pathCountryList.Add("ID");
        pathCountryList.Add("CO");
        pathCountryList.Add("AD");
        pathCountryList.Add("AE");
        pathCountryList.Add("AF");
        pathCountryList.Add("AG");
        pathCountryList.Add("AI");
        pathCountryList.Add("AL");
        pathCountryList.Add("AM");
        pathCountryList.Add("AN");
        pathCountryList.Add("AO");
        pathCountryList.Add("AQ");
        pathCountryList.Add("AS");
        pathCountryList.Add("AT");
        pathCountryList.Add("AW");
        pathCountryList.Add("AX");
        pathCountryList.Add("AZ");
        pathCountryList.Add("BA");
        pathCountryList.Add("BB");
        pathCountryList.Add("BD");
        pathCountryList.Add("BF");
        pathCountryList.Add("BG");
        pathCountryList.Add("BH");
        pathCountryList.Add("BI");
        pathCountryList.Add("BJ");
        pathCountryList.Add("BM");
        pathCountryList.Add("BN");
        pathCountryList.Add("BO");
        pathCountryList.Add("BS");
        pathCountryList.Add("BT");
        pathCountryList.Add("BV");
        pathCountryList.Add("BW");
        pathCountryList.Add("BY");
        pathCountryList.Add("BZ");
        pathCountryList.Add("CC");
        pathCountryList.Add("CI");
        pathCountryList.Add("CL");
        pathCountryList.Add("SY");        
        pathCountryList.Add("CM");
        pathCountryList.Add("CR");
        pathCountryList.Add("CU");
        pathCountryList.Add("CV");
        pathCountryList.Add("CX");
        pathCountryList.Add("CY");
        pathCountryList.Add("CZ");
        pathCountryList.Add("DJ");
        pathCountryList.Add("DM");
        pathCountryList.Add("DO");
        pathCountryList.Add("DZ");
        pathCountryList.Add("EC");
        pathCountryList.Add("EE");
        pathCountryList.Add("EG");
        pathCountryList.Add("EH");
        pathCountryList.Add("ER");
        pathCountryList.Add("ET");
        pathCountryList.Add("FI");
        pathCountryList.Add("FJ");
        pathCountryList.Add("FK");
        pathCountryList.Add("FM");
        pathCountryList.Add("FO");
        pathCountryList.Add("FX");
        pathCountryList.Add("GA");
        pathCountryList.Add("GB");
        pathCountryList.Add("GD");
        pathCountryList.Add("GE");
        pathCountryList.Add("GF");
        pathCountryList.Add("GG");
        pathCountryList.Add("GH");
        pathCountryList.Add("GI");
        pathCountryList.Add("GL");
        pathCountryList.Add("GM");
        pathCountryList.Add("GN");
        pathCountryList.Add("GP");
        pathCountryList.Add("GQ");
        pathCountryList.Add("GS");
        pathCountryList.Add("GT");
        pathCountryList.Add("GU");
        pathCountryList.Add("GW");
        pathCountryList.Add("HM");
        pathCountryList.Add("HN");
        pathCountryList.Add("HR");
        pathCountryList.Add("HT");
        pathCountryList.Add("HU");
        pathCountryList.Add("IE");
        pathCountryList.Add("IL");
        pathCountryList.Add("IM");
        pathCountryList.Add("IL");
        pathCountryList.Add("IM");
        pathCountryList.Add("IO");
        pathCountryList.Add("IQ");
        pathCountryList.Add("IR");
        pathCountryList.Add("IS");
        pathCountryList.Add("IT");
        pathCountryList.Add("JE");
        pathCountryList.Add("JM");
        pathCountryList.Add("JO");
        pathCountryList.Add("KE");
        pathCountryList.Add("KG");
        pathCountryList.Add("KH");
        pathCountryList.Add("KN");
        pathCountryList.Add("KP");
        pathCountryList.Add("KY");
        pathCountryList.Add("KZ");
        pathCountryList.Add("LA");
        pathCountryList.Add("LB");
        pathCountryList.Add("LC");
        pathCountryList.Add("LI");
        pathCountryList.Add("LK");
        pathCountryList.Add("LR");
        pathCountryList.Add("LS");
        pathCountryList.Add("LT");
        pathCountryList.Add("LU");
        pathCountryList.Add("LV");
        pathCountryList.Add("LY");
        pathCountryList.Add("MA");
        pathCountryList.Add("MC");
        pathCountryList.Add("MD");
        pathCountryList.Add("ME");
        pathCountryList.Add("MF");
        pathCountryList.Add("MG");
        pathCountryList.Add("MH");
        pathCountryList.Add("MK");
        pathCountryList.Add("ML");
        pathCountryList.Add("MM");
        pathCountryList.Add("MN");
        pathCountryList.Add("MP");
        pathCountryList.Add("MQ");
        pathCountryList.Add("MR");
        pathCountryList.Add("MS");
        pathCountryList.Add("MW");
        pathCountryList.Add("MY");
        pathCountryList.Add("MZ");
        pathCountryList.Add("NA");
        pathCountryList.Add("NC");
        pathCountryList.Add("NE");
        pathCountryList.Add("NF");
        pathCountryList.Add("NG");
        pathCountryList.Add("NI");
        pathCountryList.Add("NI");
        pathCountryList.Add("NP");
        pathCountryList.Add("NR");
        pathCountryList.Add("NU");
        pathCountryList.Add("OM");
        pathCountryList.Add("PA");        
        pathCountryList.Add("PE");
        pathCountryList.Add("PF");
        pathCountryList.Add("PG");
        pathCountryList.Add("PH");
        pathCountryList.Add("PK");
        pathCountryList.Add("PL");
        pathCountryList.Add("PM");
        pathCountryList.Add("PN");
        pathCountryList.Add("PR");
        pathCountryList.Add("PL");
        pathCountryList.Add("PM");
        pathCountryList.Add("PN");
        pathCountryList.Add("PR");
        pathCountryList.Add("PS");
        pathCountryList.Add("PT");
        pathCountryList.Add("RE");
        pathCountryList.Add("RO");
        pathCountryList.Add("RS");
        pathCountryList.Add("RW");
        pathCountryList.Add("SB");
        pathCountryList.Add("SC");
        pathCountryList.Add("SD");
        pathCountryList.Add("SG");
        pathCountryList.Add("SH");
        pathCountryList.Add("SI");
        pathCountryList.Add("SJ");
        pathCountryList.Add("SK");
        pathCountryList.Add("SL");
        pathCountryList.Add("SM");
        pathCountryList.Add("SN");
        pathCountryList.Add("SO");
        pathCountryList.Add("SR");
        pathCountryList.Add("ST");
        pathCountryList.Add("SV");
        pathCountryList.Add("SY");
        pathCountryList.Add("ST");
        pathCountryList.Add("SV");
        pathCountryList.Add("SZ");
        pathCountryList.Add("TC");
        pathCountryList.Add("TD");
        pathCountryList.Add("TF");
        pathCountryList.Add("TG");
        pathCountryList.Add("TH");
        pathCountryList.Add("TJ");
        pathCountryList.Add("TK");
        pathCountryList.Add("TL");
        pathCountryList.Add("TM");
        pathCountryList.Add("TN");
        pathCountryList.Add("TO");
        pathCountryList.Add("TR");
        pathCountryList.Add("TT");
        pathCountryList.Add("TV");
        pathCountryList.Add("TZ");
        pathCountryList.Add("UA");
        pathCountryList.Add("UY");
        pathCountryList.Add("UZ");
        pathCountryList.Add("VA");
        pathCountryList.Add("VC");
        pathCountryList.Add("VE");
        pathCountryList.Add("VG");
        pathCountryList.Add("VI");
        pathCountryList.Add("VN");
        pathCountryList.Add("VU");
        pathCountryList.Add("WF");
        pathCountryList.Add("WS");
        pathCountryList.Add("XK");
        pathCountryList.Add("YE");
        pathCountryList.Add("YT");
        pathCountryList.Add("YU");
        pathCountryList.Add("ZA");
        pathCountryList.Add("ZM");
        pathCountryList.Add("ZW");
    }

    public static int GetCountryCount() {
        return pathCountryList.Count;
    }

    public static string GetCountryPath(int index) {
        // Any index outside 0..Count-1, such as -1 or Count, returns the first code instead of
        // throwing.
        if (index >=0&&index < pathCountryList.Count) { return pathCountryList[index]; }
        return pathCountryList[0];
    }

    /// <summary>
    /// Saves a choice made from the country list right away and leaves the isLoadCoutry flag as it
    /// was.
    /// </summary>
    public static void SetPlayerCountry(int index) {
        selectIndex = index;
        PlayerPrefs.SetInt("countyId", selectIndex);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Highest zero-based group of five codes. With 12 codes, (12-1)/5 = 2, so groups 0..2 exist.
    /// The -1 stops an exact multiple from adding an empty group: 10 codes give 9/5 = 1, not 2.
    /// </summary>
    public static int GetMaxBatch() {
        return (GetCountryCount() - 1) / 5;
    }
    /// <summary>
    /// Group of five an index falls in, by integer division: indexes 0-4 give 0, 5-9 give 1, and
    /// index 12 gives 2.
    /// </summary>
    public static int GetBatch(int countryIndex) {
        return countryIndex / 5;
    }


}
