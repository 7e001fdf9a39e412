/*
 * Keeps a fixed, hard-coded list of opponent profiles and picks or builds the single current
 * profile that callers read from curRobot. Init fills the list in a set order, and index position
 * matters: GetRobot and GeneralConfRobotInfo choose by index ranges whose lower bounds, 50 and 30,
 * fall at fixed entries. GetRobot and GetRobotCount only read the list. The other three methods
 * each replace curRobot: one picks a random list entry, one builds a fresh profile from a given
 * name with a random country and a stage-weighted head value, and one builds a profile from
 * explicit values. Init must run before any method that touches robotList; the last two setters
 * never read the list.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every member is static, so callers use RobotManager.Method() and never need an instance of this
/// component in a scene.
/// </summary>
public class RobotManager : MonoBehaviour
{
    //数据源
    protected static List<RobotInfo> robotList;

    /// <summary>
    /// The single current profile. GeneralConfRobotInfo, the name-based generator and SetRobotInfo
    /// each overwrite it, so whichever runs last decides what later readers see. Init never sets
    /// it.
    /// </summary>
    public static RobotInfo curRobot;

    /// <summary>
    /// Returns the entry at index when it is a valid position. Any other value, whether negative or
    /// too large, is not rejected; it falls through to a random pick.
    /// </summary>
    public static RobotInfo GetRobot(int index)
    {
        // Both bounds are checked, so -1 and Count itself take the fallback path instead of
        // throwing an out-of-range exception.
        if (index >= 0 && index < robotList.Count)
        {
            return robotList[index];
        }
        else
        {
            // The integer overload of Random.Range includes the minimum and excludes the maximum,
            // so with 544 entries the fallback returns one of indices 50 to 543. For example,
            // GetRobot(-1) and GetRobot(544) both land somewhere in that range and never on the
            // first 50 entries.
            return robotList[UnityEngine.Random.Range(50, robotList.Count)];
        }
    }

    /// <summary>
    /// After Init this returns 544. It reads the same shared list, so it throws if Init has not run
    /// yet.
    /// </summary>
    public static int GetRobotCount()
    {
        return robotList.Count;
    }
    /// <summary>
    /// 随机配置robotInfo;
    /// </summary>
    public static void GeneralConfRobotInfo(int stage)
    {
        // The lower bound of the pick depends on stage. Stages up to 5, including zero and
        // negative values, skip the first 30 entries, while later stages can draw any entry.
        int start = 0;
        if(stage<=5)
            start = 30;
        // The integer Random.Range excludes the maximum, so the index always stays within the
        // list. With 544 entries, stage 3 yields an index from 30 to 543 and stage 6 yields one
        // from 0 to 543.
        int robotIndex = Random.Range(start, robotList.Count);
        // The chosen list entry is assigned directly instead of being built anew, so curRobot ends
        // up as the same object or value the list holds at that index.
        curRobot = robotList[robotIndex];
    }
    /// <summary>
    /// 按名字随机配置robotInfo
    /// </summary>
    public static void GeneralGoogleRobotInfo(string name,int stage)
    {
        // Picks a country index from 0 up to one less than CountryManager's count. The upper bound
        // is exclusive, so a count of 10 gives values 0 to 9. This method never reads robotList,
        // so it works even before Init.
        int country = Random.Range(0, CountryManager.GetCountryCount());
        // A fresh profile is always built from the given name, with 0 as the third constructor
        // argument. Any head value set below is applied on top of this new instance.
        curRobot = new RobotInfo(name,country,0);
        
        // Random.Range(0, 2) returns 0 or 1, so the head assignment below runs on about half the
        // calls. On the other half the head keeps whatever value the RobotInfo constructor gave
        // it.
        if (Random.Range(0, 2)==0)
        {
            // Stages 2 and 3 are tested first. The next else-if therefore only sees stages 1 or
            // lower and stages 4 and 5, even though its condition reads stage <= 5.
            if (stage >= 2 && stage <= 3)
            {
                // Draws 0 to 9 and splits it into three bands: 0–4 gives head 1 (50%), 5–7 gives 3
                // (30%), and 8–9 gives 2 (20%). With the coin flip above, head 1 is set on about
                // 25% of all calls at these stages.
                int ran = Random.Range(0, 10);
                if (ran< 5)
                {
                    curRobot.head = 1;
                }
                else if (ran< 8)
                {
                    curRobot.head = 3;
                }
                else
                {
                    curRobot.head = 2;
                }
            }
            else if(stage <= 5)
            {
                // Draws 0 to 17 and splits it into six bands: 0–2 gives 7, 3–5 gives 3, 6–11 gives
                // 1, 12–13 gives 2, 14–15 gives 4, and 16–17 gives 5. Head 1 therefore has a 6 in
                // 18 chance (one third), and each of 2, 4 and 5 has a 2 in 18 chance.
                int ran = Random.Range(0, 18);
                // Each else-if only sees values that failed every earlier test, so the bands are
                // contiguous and every drawn value matches exactly one branch.
                if (ran < 3)
                {
                    curRobot.head = 7;
                }
                else if (ran < 6)
                {
                    curRobot.head = 3;
                }
                else if (ran < 12)
                {
                    curRobot.head = 1;
                }
                else if (ran < 14)
                {
                    curRobot.head = 2;
                }
                else if (ran < 16)
                {
                    curRobot.head = 4;
                }
                else
                {
                    curRobot.head = 5;
                }
            }
            else
            {
                // The last branch covers stage 6 and above. Each cut point is the running total of
                // the band sizes in percent: 1 gets 25, 3 gets 19, 7 gets 10, 8 gets 6, 9 gets 2,
                // 10 gets 1, 2 gets 17, 4 gets 8, 5 gets 5, 6 gets 6, and 11 gets 1, adding up to
                // 100.
                int ran = Random.Range(0, 100);
                // Values 0 to 24 fall here, a 25% share. After the coin flip that becomes about
                // 12.5% of all calls at these stages.
                if (ran < 25)
                {
                    curRobot.head = 1;
                }
                else if (ran < 44)
                {
                    curRobot.head = 3;
                }
                else if (ran < 54)
                {
                    curRobot.head = 7;
                }
                else if (ran < 60)
                {
                    curRobot.head = 8;
                }
                else if (ran < 62)
                {
                    curRobot.head = 9;
                }
                else if (ran < 63)
                {
                    // Only ran == 62 reaches this branch, a 1% chance.
                    curRobot.head = 10;
                }
                else if (ran < 80)
                {
                    // The range 63 to 79 covers 17 values. Head 2 appears here, after rarer
                    // values, so the cut points do not run in head order.
                    curRobot.head = 2;
                }
                else if (ran < 88)
                {
                    curRobot.head = 4;
                }
                else if (ran < 93)
                {
                    curRobot.head = 5;
                }
                else if (ran < 99)
                {
                    // The range 93 to 98 covers six values, a 6% share.
                    curRobot.head = 6;
                }
                else
                {
                    // Only ran == 99 reaches the final else, so head 11 has a 1% chance within
                    // this branch and about 0.5% overall.
                    curRobot.head = 11;
                }
            }
        }
    }

    /// <summary>
    /// Replaces curRobot with a new profile built entirely from the caller's values. Nothing here
    /// reads robotList or draws random numbers, so the result is fully determined by the arguments.
    /// </summary>
    public static void SetRobotInfo(string name, int countryIndex, int head)
    {
        // As in the name-based generator, the third constructor argument is passed as 0 and the
        // head is set separately afterwards.
        curRobot = new RobotInfo(name, countryIndex, 0);
        // Assigned after construction, so the head the caller passes always wins over whatever the
        // constructor set.
        curRobot.head = head;
    }

    public static void Init()
    {
        // A new list is created on every call, so any earlier contents are dropped rather than
        // kept.
        robotList = new List<RobotInfo>();
        // This entry is index 0. Entries are appended in source order, so moving or inserting a
        // line here shifts the index of every entry below it. That changes which entries GetRobot
        // returns for a given index and which fall inside the random pick ranges.
        robotList.Add(new RobotInfo("lanfeng", 23, 11));
        robotList.Add(new RobotInfo("qingshan0312", 23, 7));
        robotList.Add(new RobotInfo("yunhai0715", 23, 9));
        robotList.Add(new RobotInfo("Ciro", 19, 11));
        robotList.Add(new RobotInfo("Messi", 19, 9));
        robotList.Add(new RobotInfo("puzzlingS", 1, 6));
        robotList.Add(new RobotInfo("saravankumar637", 3, 10));
        robotList.Add(new RobotInfo("UserfulDefender713", 5, 7));
        robotList.Add(new RobotInfo("TerrifficJock1952", 4, 10));
        robotList.Add(new RobotInfo("VirtualLoon73535", 2, 5));
        robotList.Add(new RobotInfo("ObviousArchon5467", 1, 10));
        robotList.Add(new RobotInfo("b3rd0ZA", 3, 10));
        robotList.Add(new RobotInfo("Christian", 4, 5));
        robotList.Add(new RobotInfo("Dharmendra10o0", 5, 7));
        robotList.Add(new RobotInfo("RabidNaga9477", 6, 10));
        robotList.Add(new RobotInfo("blusman", 2, 8));
        robotList.Add(new RobotInfo("あきやま", 21, 9));
        robotList.Add(new RobotInfo("lckyGoon5278", 1, 7));
        robotList.Add(new RobotInfo("SaaltyHobgoblin2330", 1, 10));
        robotList.Add(new RobotInfo("Jörg", 9, 3));
        robotList.Add(new RobotInfo("alcafil3", 3, 0));
        robotList.Add(new RobotInfo("DastardlyBugbear7643", 1, 0));
        robotList.Add(new RobotInfo("beto1470", 5, 1));
        robotList.Add(new RobotInfo("EerieYogi28029", 7, 0));
        robotList.Add(new RobotInfo("valdaas62", 6, 2));
        robotList.Add(new RobotInfo("Jörg", 9, 0));
        robotList.Add(new RobotInfo("IndigoGhost73232", 6, 3));
        robotList.Add(new RobotInfo("mikeusa777", 4, 0));
        robotList.Add(new RobotInfo("waenamo", 3, 0));
        robotList.Add(new RobotInfo("Rodrigo54487", 1, 4));
        // This entry is index 30, the lowest index GeneralConfRobotInfo can pick when stage is 5
        // or less. The 30 entries above it are reachable there only for stages above 5.
        robotList.Add(new RobotInfo("ほしの", 21, 0));
        robotList.Add(new RobotInfo("MisguidedSerpent3343", 5, 0));
        robotList.Add(new RobotInfo("WearFin78432", 5, 0));
        robotList.Add(new RobotInfo("Timm", 9, 1));
        robotList.Add(new RobotInfo("VolubleHotDOg39165", 5, 0));
        robotList.Add(new RobotInfo("RobinHood", 5, 0));
        robotList.Add(new RobotInfo("MisguidedSerpent3343", 1, 2));
        robotList.Add(new RobotInfo("WearyFish78432", 5, 0));
        robotList.Add(new RobotInfo("CommonFriend22769", 9, 0));
        robotList.Add(new RobotInfo("für", 9, 3));
        robotList.Add(new RobotInfo("타소완", 22, 0));
        robotList.Add(new RobotInfo("CruddyWolf46562", 5, 0));
        robotList.Add(new RobotInfo("InfamousEnigma2543", 7, 4));
        robotList.Add(new RobotInfo("Beautiful89634", 9, 0));
        robotList.Add(new RobotInfo("PinkWitch29", 5, 5));
        robotList.Add(new RobotInfo("PKPATHAK69", 7, 0));
        robotList.Add(new RobotInfo("pROUODoX50", 1, 0));
        robotList.Add(new RobotInfo("すずみ", 21, 3));
        robotList.Add(new RobotInfo("婧宸", 23, 0));
        robotList.Add(new RobotInfo("RIRII11", 12, 3));
        // This entry is index 50, the lowest index GetRobot's fallback can return. The 50 entries
        // above it are reached only through an exact valid index or through GeneralConfRobotInfo.
        robotList.Add(new RobotInfo("가시달", 22, 0));
        robotList.Add(new RobotInfo("WongTEGAL2018", 3, 0));
        robotList.Add(new RobotInfo("MarsFromEarth", 4, 1));
        robotList.Add(new RobotInfo("UniqueCucumber2044", 12, 0));
        robotList.Add(new RobotInfo("FFuriousEgggman5074", 1, 0));
        robotList.Add(new RobotInfo("IconicGrunt1406", 3, 2));
        robotList.Add(new RobotInfo("ももざわ", 21, 0));
        robotList.Add(new RobotInfo("lässt", 9, 0));
        robotList.Add(new RobotInfo("JuxtaposedCop1239", 10, 1));
        robotList.Add(new RobotInfo("DAIBANGDO115", 10, 0));
        robotList.Add(new RobotInfo("AzeruOguz1", 3, 0));
        robotList.Add(new RobotInfo("SONORES", 3, 2));
        robotList.Add(new RobotInfo("BigGoLEM46", 1, 0));
        robotList.Add(new RobotInfo("Birutex13", 1, 3));
        robotList.Add(new RobotInfo("郭静", 23, 0));
        robotList.Add(new RobotInfo("うゆき", 21, 4));
        robotList.Add(new RobotInfo("Dheeraj", 3, 0));
        robotList.Add(new RobotInfo("Diinka80", 1, 0));
        robotList.Add(new RobotInfo("ochyy28", 10, 1));
        robotList.Add(new RobotInfo("Abbās", 27, 0));
        robotList.Add(new RobotInfo("이명우", 22, 2));
        robotList.Add(new RobotInfo("Väter", 9, 0));
        robotList.Add(new RobotInfo("Asghar200", 3, 3));
        robotList.Add(new RobotInfo("项宇", 23, 7));
        robotList.Add(new RobotInfo("鐘強", 28, 3));
        robotList.Add(new RobotInfo("ItKato", 1, 0));
        robotList.Add(new RobotInfo("Ayans6365", 14, 7));
        robotList.Add(new RobotInfo("JJ281092", 15, 0));
        robotList.Add(new RobotInfo("Ribbani2010", 16, 1));
        robotList.Add(new RobotInfo("ほしの", 21, 0));
        robotList.Add(new RobotInfo("왕군", 22, 1));
        robotList.Add(new RobotInfo("Gaurav", 3, 3));
        robotList.Add(new RobotInfo("張高峰", 28, 1));
        robotList.Add(new RobotInfo("hernanojeda", 7, 0));
        robotList.Add(new RobotInfo("Anklänge", 9, 0));
        robotList.Add(new RobotInfo("LegiCop97195", 14, 0));
        robotList.Add(new RobotInfo("ACESTER999", 15, 2));
        robotList.Add(new RobotInfo("Harish", 3, 3));
        robotList.Add(new RobotInfo("습대대", 22, 2));
        robotList.Add(new RobotInfo("PETENO2018", 16, 1));
        robotList.Add(new RobotInfo("YS79", 6, 0));
        robotList.Add(new RobotInfo("Baha'", 27, 1));
        robotList.Add(new RobotInfo("かずみ", 21, 0));
        robotList.Add(new RobotInfo("ARJUNA5000", 7, 0));
        robotList.Add(new RobotInfo("Fketcher", 2, 0));
        robotList.Add(new RobotInfo("FreakyNaobot1529", 1, 2));
        robotList.Add(new RobotInfo("Jatin", 3, 0));
        robotList.Add(new RobotInfo("häufig", 9, 3));
        robotList.Add(new RobotInfo("oyehbarie313", 6, 0));
        robotList.Add(new RobotInfo("RabdonFalcon395", 17, 4));
        robotList.Add(new RobotInfo("celoRS1", 17, 0));
        robotList.Add(new RobotInfo("korsar1366", 19, 1));
        robotList.Add(new RobotInfo("습근평", 22, 0));
        robotList.Add(new RobotInfo("Jagjeet", 3, 2));
        robotList.Add(new RobotInfo("かえで", 21, 0));
        robotList.Add(new RobotInfo("ak12123", 19, 3));
        robotList.Add(new RobotInfo("玄晋", 23, 0));
        robotList.Add(new RobotInfo("عبدالعليم", 27, 3));
        robotList.Add(new RobotInfo("Thangmai90", 20, 0));
        robotList.Add(new RobotInfo("84832184", 1, 0));
        robotList.Add(new RobotInfo("Ederhech10", 1, 1));
        robotList.Add(new RobotInfo("希诚", 23, 0));
        robotList.Add(new RobotInfo("JhonnyNon", 23, 2));
        robotList.Add(new RobotInfo("Tigerzinho1", 1, 0));
        robotList.Add(new RobotInfo("よしだあゆみ", 21, 3));
        robotList.Add(new RobotInfo("TIMAOFIEL007", 20, 0));
        robotList.Add(new RobotInfo("宮徽羽", 28, 4));
        robotList.Add(new RobotInfo("alirer", 1, 3));
        robotList.Add(new RobotInfo("Fidā", 27, 1));
        robotList.Add(new RobotInfo("玄晋", 23, 0));
        robotList.Add(new RobotInfo("Bunqqsoe", 1, 2));
        robotList.Add(new RobotInfo("패길탑", 22, 4));
        robotList.Add(new RobotInfo("カノン", 21, 1));
        robotList.Add(new RobotInfo("Forti87", 23, 2));
        robotList.Add(new RobotInfo("MK032123", 23, 3));
        robotList.Add(new RobotInfo("Nilonim", 21, 4));
        robotList.Add(new RobotInfo("子赫", 23, 1));
        robotList.Add(new RobotInfo("harshn469", 1, 2));
        robotList.Add(new RobotInfo("baba16232", 1, 3));
        robotList.Add(new RobotInfo("こうき", 21, 4));
        robotList.Add(new RobotInfo("思睿", 23, 0));
        robotList.Add(new RobotInfo("Hādī", 27, 1));
        robotList.Add(new RobotInfo("Rahul", 3, 2));
        robotList.Add(new RobotInfo("欣溶", 23, 3));
        robotList.Add(new RobotInfo("xNandin1", 1, 4));
        robotList.Add(new RobotInfo("البسيط", 27, 6));
        robotList.Add(new RobotInfo("龍滿", 28, 8));
        robotList.Add(new RobotInfo("entazin", 21, 1));
        robotList.Add(new RobotInfo("Hecmargu", 7, 2));
        robotList.Add(new RobotInfo("露雪", 23, 3));
        robotList.Add(new RobotInfo("gomasonal0", 1, 4));
        robotList.Add(new RobotInfo("주명", 22, 1));
        robotList.Add(new RobotInfo("Jagjeet", 3, 2));
        robotList.Add(new RobotInfo("AnikinG25", 21, 3));
        robotList.Add(new RobotInfo("MVRRR400", 12, 0));
        robotList.Add(new RobotInfo("Xavi", 17, 4));
        robotList.Add(new RobotInfo("龙惠", 23, 0));
        robotList.Add(new RobotInfo("MBEG3J3Z", 24, 1));
        robotList.Add(new RobotInfo("VijiMin", 1, 0));
        robotList.Add(new RobotInfo("Idrīs", 27, 2));
        robotList.Add(new RobotInfo("Telogoreng231", 19, 3));
        robotList.Add(new RobotInfo("margo23112", 24, 4));
        robotList.Add(new RobotInfo("oldRanald1", 1, 5));
        robotList.Add(new RobotInfo("常軍", 28, 3));
        robotList.Add(new RobotInfo("SIDHUki", 27, 5));
        robotList.Add(new RobotInfo("MARMAJA2003", 16, 5));
        robotList.Add(new RobotInfo("GRZESX34", 10, 3));
        robotList.Add(new RobotInfo("子骞", 23, 1));
        robotList.Add(new RobotInfo("Varun", 3, 0));
        robotList.Add(new RobotInfo("eRTjULIO", 1, 1));
        robotList.Add(new RobotInfo("herygondrong", 10, 2));
        robotList.Add(new RobotInfo("entazin", 1, 3));
        robotList.Add(new RobotInfo("المعز", 27, 4));
        robotList.Add(new RobotInfo("Jābir", 27, 0));
        robotList.Add(new RobotInfo("n2n2n212", 8, 1));
        robotList.Add(new RobotInfo("Vishal", 3, 2));
        robotList.Add(new RobotInfo("厲莮", 28, 3));
        robotList.Add(new RobotInfo("FerdseL955", 13, 4));
        robotList.Add(new RobotInfo("かばね", 21, 5));
        robotList.Add(new RobotInfo("李明", 23, 1));
        robotList.Add(new RobotInfo("akshai153", 1, 1));
        robotList.Add(new RobotInfo("ENASTY456", 13, 2));
        robotList.Add(new RobotInfo("الخالق", 27, 3));
        robotList.Add(new RobotInfo("nilesh1972", 5, 1));
        robotList.Add(new RobotInfo("Mahmūd", 27, 2));
        robotList.Add(new RobotInfo("龔輝", 28, 1));
        robotList.Add(new RobotInfo("郝军", 23, 1));
        robotList.Add(new RobotInfo("vinay112311", 4, 2));
        robotList.Add(new RobotInfo("Tumanov83", 1, 3));
        robotList.Add(new RobotInfo("尚儒", 23, 3));
        robotList.Add(new RobotInfo("ksank288", 1, 4));
        robotList.Add(new RobotInfo("puzzlingS", 4, 4));
        robotList.Add(new RobotInfo("dieyouw", 1, 1));
        robotList.Add(new RobotInfo("Nandana", 3, 2));
        robotList.Add(new RobotInfo("Mūsā", 27, 3));
        robotList.Add(new RobotInfo("الوهاب", 27, 1));
        robotList.Add(new RobotInfo("昊阳", 23, 1));
        robotList.Add(new RobotInfo("WARAR711", 7, 3));
        robotList.Add(new RobotInfo("ExcekkebtColony432", 1, 3));
        robotList.Add(new RobotInfo("Hecmargu", 4, 1));
        robotList.Add(new RobotInfo("Mehak", 3, 2));
        robotList.Add(new RobotInfo("雅媛", 23, 4));
        robotList.Add(new RobotInfo("Cilunga3", 1, 1));
        robotList.Add(new RobotInfo("ochyy21", 6, 3));
        robotList.Add(new RobotInfo("charliesub", 1, 2));
        robotList.Add(new RobotInfo("Neha", 3, 4));
        robotList.Add(new RobotInfo("张一飞", 23, 0));
        robotList.Add(new RobotInfo("Hecmargu", 6, 1));
        robotList.Add(new RobotInfo("Cilunga3", 14, 2));
        robotList.Add(new RobotInfo("ochyy21", 15, 3));
        robotList.Add(new RobotInfo("李明", 23, 0));
        robotList.Add(new RobotInfo("Ribbani2010", 14, 4));
        robotList.Add(new RobotInfo("hernanojeda", 15, 5));
        robotList.Add(new RobotInfo("LegiCop97195", 1, 6));
        robotList.Add(new RobotInfo("Usāmah", 27, 3));
        robotList.Add(new RobotInfo("熙雯", 23, 6));
        robotList.Add(new RobotInfo("ACESTER999", 19, 1));
        robotList.Add(new RobotInfo("PETENO2018", 1, 2));
        robotList.Add(new RobotInfo("YS79", 5, 3));
        robotList.Add(new RobotInfo("ARJUNA5000", 6, 4));
        robotList.Add(new RobotInfo("Fketcher", 3, 1));
        robotList.Add(new RobotInfo("王浩", 23, 1));
        robotList.Add(new RobotInfo("이민고", 22, 8));
        robotList.Add(new RobotInfo("沐卉", 23, 6));
        robotList.Add(new RobotInfo("子骞", 23, 1));
        robotList.Add(new RobotInfo("JuxtaposedCop1239", 5, 7));
        robotList.Add(new RobotInfo("DAIBANGDO115", 3, 1));
        robotList.Add(new RobotInfo("AzeruOguz1", 5, 1));
        robotList.Add(new RobotInfo("子赫", 23, 0));
        robotList.Add(new RobotInfo("SONORES", 3, 1));
        robotList.Add(new RobotInfo("BigGoLEM46", 22, 2));
        robotList.Add(new RobotInfo("祾镇", 23, 0));
        robotList.Add(new RobotInfo("GrayYK", 7, 3));
        robotList.Add(new RobotInfo("NEC-yunchi01", 1, 4));
        robotList.Add(new RobotInfo("koloysiK", 2, 1));
        robotList.Add(new RobotInfo("*June_2", 3, 2));
        robotList.Add(new RobotInfo("koloysiK", 5, 3));
        robotList.Add(new RobotInfo("Tw200416", 4, 4));
        robotList.Add(new RobotInfo("SL0234", 6, 1));
        robotList.Add(new RobotInfo("KorWe", 22, 2));
        robotList.Add(new RobotInfo("G.P.33", 8, 3));
        robotList.Add(new RobotInfo("~Best~", 2, 4));
        robotList.Add(new RobotInfo("miss", 23, 1));
        robotList.Add(new RobotInfo("古拉~閑", 23, 2));
        robotList.Add(new RobotInfo("EmrEym79", 2, 3));
        robotList.Add(new RobotInfo("3a00pehok", 7, 4));
        robotList.Add(new RobotInfo("!Alisa!", 8, 1));
        robotList.Add(new RobotInfo("Charleesddog", 9, 2));
        robotList.Add(new RobotInfo("yutazzang", 10, 3));
        robotList.Add(new RobotInfo("MamaGoose 4", 11, 4));
        robotList.Add(new RobotInfo("犀利哥", 23, 3));
        robotList.Add(new RobotInfo("hngfn", 12, 1));
        robotList.Add(new RobotInfo("Notty Club00", 13, 1));
        robotList.Add(new RobotInfo("진분", 22, 2));
        robotList.Add(new RobotInfo("S L 007", 14, 3));
        robotList.Add(new RobotInfo("Big04", 15, 4));
        robotList.Add(new RobotInfo("KoreaBestTop", 22, 5));
        robotList.Add(new RobotInfo("Andersonbeal", 7, 6));
        robotList.Add(new RobotInfo("Jhon9331003", 1, 7));
        robotList.Add(new RobotInfo("大蔥七號", 28, 8));
        robotList.Add(new RobotInfo("tRAVS 90", 16, 8));
        robotList.Add(new RobotInfo("_ Marco11", 18, 8));
        robotList.Add(new RobotInfo("dhess666", 19, 10));
        robotList.Add(new RobotInfo("[++first++]", 20, 10));
        robotList.Add(new RobotInfo("도교수", 22, 10));
        robotList.Add(new RobotInfo("Gffde", 21, 1));
        robotList.Add(new RobotInfo("wangming", 23, 2));
        robotList.Add(new RobotInfo("scale1990", 24, 3));
        robotList.Add(new RobotInfo("maiku520", 23,  4));
        robotList.Add(new RobotInfo("cgrus19232", 7, 1));
        robotList.Add(new RobotInfo("Redneck32", 27, 2));
        robotList.Add(new RobotInfo("Ale3232", 25, 3));
        robotList.Add(new RobotInfo("evlly", 20, 4));
        robotList.Add(new RobotInfo("timmyglovaboyee", 1, 1));
        robotList.Add(new RobotInfo("Orbkab", 9, 2));
        robotList.Add(new RobotInfo("Cypress", 9, 3));
        robotList.Add(new RobotInfo("worm1991:)", 13, 4));
        robotList.Add(new RobotInfo("RudyKO93", 7, 3));
        robotList.Add(new RobotInfo("ヤマモト", 21, 2));
        robotList.Add(new RobotInfo("ふるかわ", 21, 4));
        robotList.Add(new RobotInfo("いぬかい", 21, 1));
        robotList.Add(new RobotInfo("Snow-full", 1, 1));
        robotList.Add(new RobotInfo("坏蛋乖乖", 23, 9));
        robotList.Add(new RobotInfo("zhuyuanhuang", 23, 1));
        robotList.Add(new RobotInfo("Lord 1938", 1, 10));
        robotList.Add(new RobotInfo("熊熊", 23, 1));
        robotList.Add(new RobotInfo("범지의", 22, 3));
        robotList.Add(new RobotInfo("BigD3121", 1, 1));
        robotList.Add(new RobotInfo("Jpluv2run", 7, 2));
        robotList.Add(new RobotInfo("Sir Benny 03", 3, 3));
        robotList.Add(new RobotInfo("ev1lly", 5, 4));
        // The first unbroken run ends here at index 281. The blank lines that follow only separate
        // groups in the source; the list itself stays flat, and the groups have no effect on
        // selection.
        robotList.Add(new RobotInfo("Controll1", 3, 0));

        // Indices 282 to 285. Entries after index 50 are reachable through every random path in
        // this class.
        robotList.Add(new RobotInfo("Orbkab", 2, 0));
        robotList.Add(new RobotInfo("Cypresss", 7, 0));
        robotList.Add(new RobotInfo("Trtckuo", 9, 0));
        robotList.Add(new RobotInfo("ydung", 5, 0));

        // Indices 286 to 308. Names are stored exactly as written, including spaces and
        // punctuation, because nothing in Init trims or checks them.
        robotList.Add(new RobotInfo("Max&Beer", 8, 1));
        robotList.Add(new RobotInfo("Jojo322", 4, 0));
        robotList.Add(new RobotInfo("RudyKo", 4, 0));
        robotList.Add(new RobotInfo("Layb2703", 4, 2));
        robotList.Add(new RobotInfo("momimomiho", 3, 3));
        robotList.Add(new RobotInfo("cwortham", 3, 0));
        robotList.Add(new RobotInfo("Yong", 3, 4));
        robotList.Add(new RobotInfo("MosterS0103", 3, 0));
        robotList.Add(new RobotInfo("Esquire", 5, 0));
        robotList.Add(new RobotInfo("Oldlongbow", 13, 0));
        robotList.Add(new RobotInfo("Kudaps311", 6, 1));
        robotList.Add(new RobotInfo("Mai2145", 4, 0));
        robotList.Add(new RobotInfo("Ryan001", 1, 2));
        robotList.Add(new RobotInfo("HonezWho", 4, 0));
        robotList.Add(new RobotInfo("OmachiBoy", 3, 0));
        robotList.Add(new RobotInfo("phase985", 4, 3));
        robotList.Add(new RobotInfo("+East+", 3, 0));
        robotList.Add(new RobotInfo("NZP94", 4, 0));
        robotList.Add(new RobotInfo("JH59 32", 3, 4));
        robotList.Add(new RobotInfo("Vinhhue38b", 4, 0));
        robotList.Add(new RobotInfo("'DZ'", 3, 0));
        robotList.Add(new RobotInfo("TTWarrior", 4, 0));
        robotList.Add(new RobotInfo("학해동", 22, 1));

        // Indices 309 to 312.
        robotList.Add(new RobotInfo("イヌカイ", 21, 3));
        robotList.Add(new RobotInfo("カナコ", 21, 1));
        robotList.Add(new RobotInfo("b3to.bo211", 7, 0));
        robotList.Add(new RobotInfo(":Mico 21", 19, 0));

        // Indices 313 to 319.
        robotList.Add(new RobotInfo("超級獵手", 28, 1));
        robotList.Add(new RobotInfo("killcr", 5, 0));
        robotList.Add(new RobotInfo("Nerronesskin", 1, 0));
        robotList.Add(new RobotInfo("lreczek32", 2, 0));
        robotList.Add(new RobotInfo("!3r1c()", 2, 0));
        robotList.Add(new RobotInfo("Sebas Sesin", 7, 0));
        robotList.Add(new RobotInfo("Ton_ning", 2, 0));

        // Indices 320 to 435, the longest run after the first one.
        robotList.Add(new RobotInfo("dmzsrl", 13, 1));
        robotList.Add(new RobotInfo("stone241", 23, 2));
        robotList.Add(new RobotInfo("Merrilyn", 8, 3));
        robotList.Add(new RobotInfo("vote111", 9, 4));
        robotList.Add(new RobotInfo("Ozzie99#", 10, 9));
        robotList.Add(new RobotInfo("PIPPONG", 11, 8));
        robotList.Add(new RobotInfo("Don Sjo", 1, 0));
        robotList.Add(new RobotInfo("J.Burt", 13, 0));
        robotList.Add(new RobotInfo("Titty321", 14, 0));
        robotList.Add(new RobotInfo("Spater1997", 15, 0));
        robotList.Add(new RobotInfo("cdg23111", 16, 0));
        robotList.Add(new RobotInfo("Pelzerbub", 17, 0));
        robotList.Add(new RobotInfo("Kob 123.", 18, 0));
        robotList.Add(new RobotInfo("(Bernd33)", 19, 0));
        robotList.Add(new RobotInfo("郭大侠", 23, 0));
        robotList.Add(new RobotInfo("liuming", 23, 0));
        robotList.Add(new RobotInfo("DH2806", 20, 1));
        robotList.Add(new RobotInfo("周閔", 24, 0));
        robotList.Add(new RobotInfo("汪乜噠", 24, 2));
        robotList.Add(new RobotInfo("hwuxushw", 25, 0));
        robotList.Add(new RobotInfo("guchheng1213", 26, 3));
        robotList.Add(new RobotInfo("patou1968", 27, 4));
        robotList.Add(new RobotInfo("酒神09", 23, 0));
        robotList.Add(new RobotInfo("rodn", 3, 0));
        robotList.Add(new RobotInfo("emauele", 4, 0));
        robotList.Add(new RobotInfo("Y_Michel 87", 5, 1));
        robotList.Add(new RobotInfo("Nativecarlos", 6, 0));
        robotList.Add(new RobotInfo("Xander83112", 9, 1));
        robotList.Add(new RobotInfo("Marijange", 9, 0));
        robotList.Add(new RobotInfo("VinchesteR333", 9, 1));
        robotList.Add(new RobotInfo("babypaolotto", 10, 0));
        robotList.Add(new RobotInfo("Edi3334", 11, 1));
        robotList.Add(new RobotInfo("Curtiscry", 11, 0));
        robotList.Add(new RobotInfo("Vanluanvu67", 11, 1));
        robotList.Add(new RobotInfo("Ghost Egle", 12, 0));
        robotList.Add(new RobotInfo("zhuyuanhuang", 12, 0));
        robotList.Add(new RobotInfo("#Big Daady#", 12, 2));
        robotList.Add(new RobotInfo("$Sam Da$", 1, 0));
        robotList.Add(new RobotInfo("icewolf66", 3, 3));
        robotList.Add(new RobotInfo("Saif Eyad68", 3, 0));
        robotList.Add(new RobotInfo("_hamda07_", 3, 4));
        robotList.Add(new RobotInfo("Bphelps2017", 4, 0));
        robotList.Add(new RobotInfo("Nicolono 90", 4, 0));
        robotList.Add(new RobotInfo("ravid 30", 4, 1));
        robotList.Add(new RobotInfo("jcomer32", 21, 0));
        robotList.Add(new RobotInfo("jimi 1998", 15, 2));
        robotList.Add(new RobotInfo("Chrisfeuer", 17, 0));
        robotList.Add(new RobotInfo("laida107", 16, 3));
        robotList.Add(new RobotInfo("chknhawk24", 14, 0));
        robotList.Add(new RobotInfo("UK2PARA", 13, 4));
        robotList.Add(new RobotInfo("rOOBBO090171", 12, 0));
        robotList.Add(new RobotInfo("sPARTACG", 11, 5));
        robotList.Add(new RobotInfo("Bgm1900", 7, 0));
        robotList.Add(new RobotInfo("redoven", 8, 6));
        robotList.Add(new RobotInfo("noopyhouse", 9, 0));
        robotList.Add(new RobotInfo("Bayk", 8, 7));
        robotList.Add(new RobotInfo("MVBP", 6, 0));
        robotList.Add(new RobotInfo("KU1CKUI", 18, 8));
        robotList.Add(new RobotInfo("*MEG42*", 19, 0));
        robotList.Add(new RobotInfo("rIZAL-83", 20, 5));
        robotList.Add(new RobotInfo("ssebler50", 21, 0));
        robotList.Add(new RobotInfo("EUNKWANG", 22, 6));
        robotList.Add(new RobotInfo("dMB88#", 26, 0));
        robotList.Add(new RobotInfo("SEBLERR35", 28, 6));
        robotList.Add(new RobotInfo("vALERAdON", 27, 0));
        robotList.Add(new RobotInfo("pERRY20 27", 24, 8));
        robotList.Add(new RobotInfo("babazi-3", 20, 0));
        robotList.Add(new RobotInfo("besg.popovic", 16, 1));
        robotList.Add(new RobotInfo("31553322", 3, 0));
        robotList.Add(new RobotInfo("fauz", 4, 1));
        robotList.Add(new RobotInfo("47899232", 3, 0));
        robotList.Add(new RobotInfo("Gaurav", 4, 2));
        // From here on, several entries use country indexes from 30 up to 70, higher than those
        // used earlier. Init stores them as given and does not compare them with
        // CountryManager.GetCountryCount().
        robotList.Add(new RobotInfo("Vinoth", 30, 0));
        robotList.Add(new RobotInfo("Atul", 31, 0));
        robotList.Add(new RobotInfo("123389214", 32, 3));
        robotList.Add(new RobotInfo("Glen", 33, 0));
        robotList.Add(new RobotInfo("Alexandra", 34, 4));
        robotList.Add(new RobotInfo("Nedim", 35, 0));
        robotList.Add(new RobotInfo("Heclor", 36, 1));
        robotList.Add(new RobotInfo("lonlon", 37, 0));
        robotList.Add(new RobotInfo("Ralph Linda", 38, 3));
        robotList.Add(new RobotInfo("Chien", 39, 0));
        robotList.Add(new RobotInfo("Tapan", 40, 2));
        robotList.Add(new RobotInfo("lam", 41, 0));
        robotList.Add(new RobotInfo("Chad", 42, 4));
        robotList.Add(new RobotInfo("Craig", 43, 0));
        robotList.Add(new RobotInfo("Ramon", 44, 6));
        robotList.Add(new RobotInfo("Krongsudjarit", 45, 0));
        robotList.Add(new RobotInfo("afanda", 46, 7));
        robotList.Add(new RobotInfo("danilo", 2, 0));
        robotList.Add(new RobotInfo("Emmanuel", 48, 8));
        robotList.Add(new RobotInfo("samrat", 49, 9));
        robotList.Add(new RobotInfo("crhistian", 50, 0));
        robotList.Add(new RobotInfo("dibya", 47, 1));
        robotList.Add(new RobotInfo("brenda", 51, 0));
        robotList.Add(new RobotInfo("sachin", 53, 2));
        robotList.Add(new RobotInfo("sidh", 54, 3));
        robotList.Add(new RobotInfo("malk", 55, 0));
        robotList.Add(new RobotInfo("jan", 59, 4));
        robotList.Add(new RobotInfo("chantel", 60, 0));
        robotList.Add(new RobotInfo("marhorie", 1, 1));
        robotList.Add(new RobotInfo("scott", 62, 0));
        // This entry has the same name, country and third value as a later one. Duplicates are
        // kept as separate indices, so a random pick can return that combination twice as often as
        // a unique entry.
        robotList.Add(new RobotInfo("olga", 5, 0));
        robotList.Add(new RobotInfo("kevin", 64, 2));
        robotList.Add(new RobotInfo("Nick", 65, 0));
        robotList.Add(new RobotInfo("Joe", 66, 0));
        robotList.Add(new RobotInfo("Benjamoin", 1, 3));
        robotList.Add(new RobotInfo("jeanie", 68, 0));
        robotList.Add(new RobotInfo("lristy", 69, 4));
        robotList.Add(new RobotInfo("desiree", 70, 0));
        robotList.Add(new RobotInfo("Chuck", 1, 0));
        robotList.Add(new RobotInfo("sindi", 1, 1));
        robotList.Add(new RobotInfo("casey", 1, 0));
        robotList.Add(new RobotInfo("gord", 7, 4));
        robotList.Add(new RobotInfo("robin", 12, 0));
        robotList.Add(new RobotInfo("kelli", 5, 4));

        // Indices 436 to 443.
        robotList.Add(new RobotInfo("besty", 23, 0));
        robotList.Add(new RobotInfo("jeff", 7, 4));
        robotList.Add(new RobotInfo("blanche", 22, 0));
        robotList.Add(new RobotInfo("lee", 21, 4));
        robotList.Add(new RobotInfo("ranem", 22, 0));
        robotList.Add(new RobotInfo("mike", 21, 0));
        robotList.Add(new RobotInfo("manda", 23, 0));
        robotList.Add(new RobotInfo("alex", 8, 0));

        // Indices 444 to 446.
        robotList.Add(new RobotInfo("corey", 3, 0));
        robotList.Add(new RobotInfo("dawn", 4, 0));
        robotList.Add(new RobotInfo("ronnie", 5, 0));

        // Indices 447 to 449.
        robotList.Add(new RobotInfo("roger", 9, 0));
        robotList.Add(new RobotInfo("shauna", 7, 7));
        robotList.Add(new RobotInfo("george", 5, 0));

        // Indices 450 to 454.
        robotList.Add(new RobotInfo("jar", 10, 7));
        robotList.Add(new RobotInfo("Hordan", 15, 0));
        robotList.Add(new RobotInfo("Earl", 16, 7));
        robotList.Add(new RobotInfo("Collin", 11, 7));
        robotList.Add(new RobotInfo("gary", 18, 0));

        // Indices 455 to 525.
        robotList.Add(new RobotInfo("衛齊", 28, 1));
        robotList.Add(new RobotInfo("Allan", 1, 0));
        robotList.Add(new RobotInfo("Mikky", 4, 7));
        robotList.Add(new RobotInfo("Alexandre", 3, 0));
        robotList.Add(new RobotInfo("ナオミ", 21, 0));
        robotList.Add(new RobotInfo("Corey", 5, 0));
        robotList.Add(new RobotInfo("Sarah", 19, 10));
        robotList.Add(new RobotInfo("Tattie", 14, 0));
        robotList.Add(new RobotInfo("Steve", 11, 10));
        robotList.Add(new RobotInfo("Conor", 1, 0));
        robotList.Add(new RobotInfo("Myles", 6, 10));
        robotList.Add(new RobotInfo("Rick", 5, 0));
        robotList.Add(new RobotInfo("Loretta", 33, 10));
        robotList.Add(new RobotInfo("matt", 15, 0));
        robotList.Add(new RobotInfo("ArKing", 6, 9));
        robotList.Add(new RobotInfo("MiniGogo", 1, 0));
        robotList.Add(new RobotInfo("Adam", 3, 0));
        robotList.Add(new RobotInfo("David", 7, 9));
        robotList.Add(new RobotInfo("Huter", 1, 0));
        robotList.Add(new RobotInfo("Tomas", 3, 8));
        robotList.Add(new RobotInfo("Levo", 5, 0));
        robotList.Add(new RobotInfo("Anthony", 8, 7));
        robotList.Add(new RobotInfo("BeckHam", 7, 0));
        robotList.Add(new RobotInfo("Stam", 14, 6));
        robotList.Add(new RobotInfo("Fanstam", 14, 0));
        robotList.Add(new RobotInfo("Zachery", 13, 11));
        robotList.Add(new RobotInfo("Adalwin", 9, 0));
        robotList.Add(new RobotInfo("Logan", 42, 4));
        robotList.Add(new RobotInfo("Matthew", 43, 0));
        robotList.Add(new RobotInfo("Ramon", 7, 6));
        robotList.Add(new RobotInfo("Jacob", 7, 0));
        robotList.Add(new RobotInfo("Owen", 46, 7));
        // This entry repeats an earlier one exactly. Both copies stay in the list, each at its own
        // index.
        robotList.Add(new RobotInfo("danilo", 2, 0));
        robotList.Add(new RobotInfo("Noah", 48, 8));
        robotList.Add(new RobotInfo("Oliver", 49, 9));
        robotList.Add(new RobotInfo("Dylan", 50, 0));
        robotList.Add(new RobotInfo("Dida", 47, 1));
        robotList.Add(new RobotInfo("Riley", 51, 0));
        robotList.Add(new RobotInfo("Benjamin", 53, 2));
        robotList.Add(new RobotInfo("roben", 54, 3));
        robotList.Add(new RobotInfo("Theo", 55, 0));
        robotList.Add(new RobotInfo("Edward", 59, 4));
        robotList.Add(new RobotInfo("Michael", 60, 0));
        robotList.Add(new RobotInfo("Reece", 1, 1));
        robotList.Add(new RobotInfo("Leon", 62, 0));
        robotList.Add(new RobotInfo("olga", 5, 0));
        robotList.Add(new RobotInfo("Bailey", 64, 2));
        robotList.Add(new RobotInfo("Nick", 65, 0));
        robotList.Add(new RobotInfo("Sebastian", 66, 0));
        robotList.Add(new RobotInfo("Louie", 1, 3));
        robotList.Add(new RobotInfo("Elliot", 68, 0));
        robotList.Add(new RobotInfo("Jude", 69, 4));
        // This name ends with a trailing space, which is stored as part of the string and shown or
        // compared as such.
        robotList.Add(new RobotInfo("りく ", 21, 0));
        robotList.Add(new RobotInfo("-たいち", 21, 0));
        robotList.Add(new RobotInfo("Oceanus", 1, 1));
        robotList.Add(new RobotInfo("Hyperion", 1, 0));
        robotList.Add(new RobotInfo("Coeus", 7, 4));
        robotList.Add(new RobotInfo("Hephaestus", 12, 0));
        robotList.Add(new RobotInfo("ThePleiades", 5, 4));
        robotList.Add(new RobotInfo("Pontus", 23, 0));
        robotList.Add(new RobotInfo("Pallas", 7, 4));
        robotList.Add(new RobotInfo("Gorgons", 22, 0));
        robotList.Add(new RobotInfo("Chimaera", 21, 4));
        robotList.Add(new RobotInfo("Typhon", 22, 0));
        robotList.Add(new RobotInfo("Medusa", 21, 0));
        robotList.Add(new RobotInfo("Erechtheus", 23, 0));
        robotList.Add(new RobotInfo("William", 1, 0));
        robotList.Add(new RobotInfo("Christopher", 1, 0));
        robotList.Add(new RobotInfo("Eli ", 1, 0));
        robotList.Add(new RobotInfo("Miller", 1, 0));
        robotList.Add(new RobotInfo("xingyu0908", 23, 0));

        // Indices 526 to 530.
        robotList.Add(new RobotInfo("suho", 7, 7));
        robotList.Add(new RobotInfo("sky", 5, 0));
        robotList.Add(new RobotInfo("mingyue0520", 23, 7));
        robotList.Add(new RobotInfo("Grubby", 15, 0));
        robotList.Add(new RobotInfo("Shevchenko", 16, 7));


        // Indices 531 to 532. This name also keeps its trailing space.
        robotList.Add(new RobotInfo("Gilardino ", 11, 7));
        robotList.Add(new RobotInfo("Gonzalez", 18, 0));

        // Indices 533 to 537.
        robotList.Add(new RobotInfo("Cannavaro", 28, 1));
        robotList.Add(new RobotInfo("Rooney", 1, 0));
        robotList.Add(new RobotInfo("Drogba", 4, 7));
        robotList.Add(new RobotInfo("Cech", 3, 0));
        robotList.Add(new RobotInfo("Cristiano", 21, 0));

        // Indices 538 to 539.
        robotList.Add(new RobotInfo("Recoba", 5, 0));
        robotList.Add(new RobotInfo("Caniggia", 19, 10));

        // Indices 540 to 541.
        robotList.Add(new RobotInfo("Bergkamp", 14, 0));
        robotList.Add(new RobotInfo("Platini", 11, 10));

        // Index 542.
        robotList.Add(new RobotInfo("Matthaus", 1, 0));

        // The final entry is index 543, so GetRobotCount returns 544 after Init. It is the highest
        // index that every random pick above can return, because each call to Random.Range uses
        // Count as its exclusive upper bound.
        robotList.Add(new RobotInfo("Shearer", 6, 10));

    }
}
