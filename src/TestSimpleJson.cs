/*
 * Exercises SimpleJSON from Start by building sample leaderboard, login and owned-item payloads,
 * serializing them, parsing the text back and logging the results, plus a lookup of a network
 * adapter's physical address. The methods share no state and run once each, in the order Start
 * calls them. Scores and the owned list come from UnityEngine.Random, so logged output differs
 * between runs.
 */
using UnityEngine;

#region  test json
public class TestSimpleJson : MonoBehaviour
{
    void Start()
    {
        PrintSelfJson();
        PrintFriendsJson();
        PrintFriendsJsonArray();
        PrintFriendsJsonDic();
        CustructLogin();
        PriteMac();
        PrintHeads();
    }

    private void PrintSelfJson()
    {
        SimpleJSON.JSONClass msgData = new SimpleJSON.JSONClass();
        SimpleJSON.JSONClass data = new SimpleJSON.JSONClass();

        SimpleJSON.JSONClass user = new SimpleJSON.JSONClass();
        user.Add("name", new SimpleJSON.JSONData("test"));
        user.Add("id", new SimpleJSON.JSONData("player001"));

        data.Add("user", user);
        data.Add("headUri", new SimpleJSON.JSONData(string.Empty));
        data.Add("rank", new SimpleJSON.JSONData(9999));
        data.Add("score", new SimpleJSON.JSONData(0));

        msgData.Add("data", data);

        string jsonString = msgData.ToString();
        Debug.LogWarning("self leaderborderinfo: " + jsonString);
    }

    private void PrintFriendsJson()
    {
        SimpleJSON.JSONClass msgData = new SimpleJSON.JSONClass();
        SimpleJSON.JSONArray array = new SimpleJSON.JSONArray();
        for (int i = 0; i < 10; i++)
        {
            SimpleJSON.JSONClass data = new SimpleJSON.JSONClass();
            // Random.Range with int arguments excludes the upper bound, so scores run from 1 to
            // 100.
            int score = Random.Range(1, 101);

            data.Add("score", new SimpleJSON.JSONData(score));
            // Rank is just the loop position plus one, 1 to 10, and has no relation to the random
            // score.
            data.Add("rank", new SimpleJSON.JSONData(i + 1));

            SimpleJSON.JSONClass user = new SimpleJSON.JSONClass();
            user.Add("name", new SimpleJSON.JSONData("aaa" + (i + 1)));
            user.Add("id", new SimpleJSON.JSONData("player" + (i + 1)));

            data.Add("user", user);
            data.Add("headUri", new SimpleJSON.JSONData(string.Empty));

            array[i] = data;
        }
        msgData.Add("data", array);
        Debug.LogWarning("friend leaderborderinfo: " + msgData.ToString());

        // Parsing the serialized text back and counting data shows what a receiver would see: 10
        // entries here.
        SimpleJSON.JSONNode jsonData = SimpleJSON.JSON.Parse(msgData.ToString());
        Debug.LogWarning("friend count: " + jsonData["data"].Count);
    }

    private void PrintFriendsJsonArray()
    {
        SimpleJSON.JSONArray array = new SimpleJSON.JSONArray();
        for (int i = 0; i < 10; i++)
        {
            SimpleJSON.JSONClass data = new SimpleJSON.JSONClass();
            int score = Random.Range(1, 101);

            data.Add("score", new SimpleJSON.JSONData(score));
            data.Add("rank", new SimpleJSON.JSONData(i + 1));

            SimpleJSON.JSONClass user = new SimpleJSON.JSONClass();
            user.Add("name", new SimpleJSON.JSONData("aaa" + (i + 1)));
            user.Add("id", new SimpleJSON.JSONData("player" + (i + 1)));

            data.Add("headUri", new SimpleJSON.JSONData(string.Empty));

            array.Add(data);
        }
        Debug.LogWarning("friend array: " + array);

        // Here the root is a bare array rather than an object, so Count on the parsed node is the
        // element count directly.
        SimpleJSON.JSONNode jsonData = SimpleJSON.JSON.Parse(array.ToString());
        Debug.LogWarning("friend array count: " + jsonData.Count);
    }

    private void PrintFriendsJsonDic()
    {
        // Despite its name this is a JSON object keyed by player id, so an entry can be found by
        // an id such as player5 instead of by position.
        SimpleJSON.JSONClass array = new SimpleJSON.JSONClass();
        for (int i = 0; i < 10; i++)
        {
            SimpleJSON.JSONClass data = new SimpleJSON.JSONClass();
            int score = Random.Range(1, 101);

            data.Add("score", new SimpleJSON.JSONData(score));
            data.Add("rank", new SimpleJSON.JSONData(i + 1));

            SimpleJSON.JSONClass user = new SimpleJSON.JSONClass();
            user.Add("name", new SimpleJSON.JSONData("aaa" + (i + 1)));
            string pName = "player" + (i + 1);
            user.Add("id", new SimpleJSON.JSONData(pName));

            data.Add("user", user);
            data.Add("headUri", new SimpleJSON.JSONData(string.Empty));

            array.Add(pName, data);
        }
        Debug.LogWarning("friend leaderborderinfo: " + array.ToString());
        SimpleJSON.JSONNode jsonData = SimpleJSON.JSON.Parse(array.ToString());
        Debug.LogWarning("friend count: " + jsonData.Count);

        string uid = "player5";
        string unexistuid = "player100";
        // Compares a present id, player5, with an absent one, player100, to log how a keyed lookup
        // behaves for each.
        if (jsonData[uid] != null)
        {
            Debug.LogWarning(uid + " is exist!");
        }
        else
        {
            Debug.LogWarning(uid + " is not exist!");
        }

        if (jsonData[unexistuid] != null)
        {
            Debug.LogWarning(unexistuid + " is exist!");
        }
        else
        {
            Debug.LogWarning(unexistuid + " is not exist!");
        }
        // A numeric index on the parsed object selects an entry by position, not by key, then
        // drills into that entry's user name.
        Debug.LogWarning("name:" + (string)jsonData[1]["user"]["name"]);
    }

    private void CustructLogin()
    {
        SimpleJSON.JSONClass msgData = new SimpleJSON.JSONClass();
        msgData.Add("mac", new SimpleJSON.JSONData("test"));
        // platformType is cast to int so it is stored as a number; the other values are read from
        // CountryManager and GameConfig statics.
        msgData.Add("country", new SimpleJSON.JSONData(CountryManager.selectIndex));
        msgData.Add("platform", new SimpleJSON.JSONData((int)GameConfig.platformType));
        msgData.Add("gameversion", new SimpleJSON.JSONData(GameConfig.gameVersion));
        Debug.LogWarning("msgData: " + msgData);
    }

    private void PriteMac()
    {
        string result = string.Empty;
        System.Net.NetworkInformation.NetworkInterface[] adapters = System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces();
        // Stops at the adapter whose Description is en0, or else at the first adapter with a
        // non-empty physical address, whichever comes first; result stays empty if neither occurs.
        foreach (var adapter in adapters)
        {
            Debug.Log(adapter.Description);
            if (adapter.Description == "en0")
            {
                result = adapter.GetPhysicalAddress().ToString();
                break;
            }
            result = adapter.GetPhysicalAddress().ToString();
            if (result != string.Empty)
            {
                break;
            }
        }
        Debug.Log("Mac地址 = " + result);
    }

    private void PrintHeads()
    {
        SimpleJSON.JSONClass msgData = new SimpleJSON.JSONClass();
        msgData.Add("account", new SimpleJSON.JSONData("000000001"));
        SimpleJSON.JSONArray ownArray = new SimpleJSON.JSONArray();
        for (int i = 0; i < 12; i++)
        {
            // Range(0, 3) yields 0, 1 or 2, so each of the 12 ids from 0 to 11 is kept with a
            // one-in-three chance.
            int random = UnityEngine.Random.Range(0, 3);
            if (random == 1)
            {
                ownArray.Add(new SimpleJSON.JSONData(i));
            }
        }
        string aa = ownArray.ToString();
        Debug.Log("aa string = " + aa);
        // ToString makes owned a JSON string holding the array text, not a nested array, so a
        // reader must parse it again, as is done with aa below.
        msgData.Add("owned", ownArray.ToString());
        Debug.LogWarning("msgData:" + msgData);

        SimpleJSON.JSONNode ownArray2 = SimpleJSON.JSONNode.Parse(aa);

        // Count is zero and the loop does not run when no id was picked.
        for (int i = 0; i < ownArray2.Count; i++)
        {
            Debug.Log("ow" + i + "=" + (string)ownArray2[i]);
        }
    }
}
#endregion
