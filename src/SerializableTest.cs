/*
 * Logs JSON from JsonUtility for several shapes: parsed level data wrapped in SerializableList,
 * Enemy objects whose skill list is first turned into a string, and TesClassSerializable objects
 * holding lists, nested classes and an enum. The enemy JSON is also written to
 * Resources/Conf/testjson.txt under the data path. Everything runs once, in Start.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.IO;


/// <summary>
/// 不要用此方法保存，是废弃代码
/// </summary>
public class SerializableTest : MonoBehaviour {

    List<GameLevData> trainLevDatas = new List<GameLevData>();


    void Start () {

        trainLevDatas = JsonUtil.parseMissionDatas("Conf/TrainLevData", "trainLevData");

        //使用可序列化类作为过渡
        SerializableList<GameLevData> list1 = new SerializableList<GameLevData>(trainLevDatas);
        // JsonUtility.ToJson takes an object rather than a bare list, so the list goes through the
        // wrapper.
        string json1 = JsonUtility.ToJson(list1);

        Debug.LogWarning("json:" + json1);

        //2.多层嵌套结构无法序列化列表
        SerializableList<Enemy> enemys = new SerializableList<Enemy>(new List<Enemy>());
        // ToList hands back the wrapped list itself, so Add here fills the same list that enemys
        // later serializes.
        enemys.ToList().Add(new Enemy("怪物1", new List<string> { "攻击" }));
        enemys.ToList().Add(new Enemy("怪物2", new List<string> { "攻击", "恢复" }));

        for(int i = 0; i < enemys.ToList().Count; i++)
        {
            // Each enemy's s1 wrapper becomes a JSON string stored in skill, so the skills appear
            // as an escaped string inside that enemy's JSON.
            enemys.ToList()[i].skill = JsonUtility.ToJson(enemys.ToList()[i].s1);//对每一个对像的skill再转成json
        }

        string path = Application.dataPath + "/Resources/Conf/testjson.txt";
        Debug.LogWarning("dataPath:"+path);
        string js1 = JsonUtility.ToJson(enemys);
        Debug.LogWarning(js1);
        // The false argument means overwrite, so the file is replaced on every run.
        StreamWriter sw = new StreamWriter(path, false);
        sw.Write(js1);
        sw.Close();

        //list序列化
        List<string> testlist = new List<string> { "攻击","恢复"};
        // List.ToString gives the type name, not the elements.
        Debug.LogWarning(testlist.ToString());

        //3.字段包含枚举类型的测试
        TesClassSerializable tests = new TesClassSerializable("aa",1,0, GameTargetType.hitColorBottle);
        // JsonUtility writes an enum field as its underlying integer value.
        string t3json = JsonUtility.ToJson(tests);
        Debug.LogWarning("json:" + t3json);

        TesClassSerializable test2 = new TesClassSerializable("bb", 2, 1, GameTargetType.AtRing);

        SerializableList<TesClassSerializable> list2 = new SerializableList<TesClassSerializable>(new List<TesClassSerializable>());
        list2.ToList().Add(tests);
        list2.ToList().Add(test2);

        // The two objects are serialized through the wrapper, with their nested lists and
        // TestSimpleClass entries included.
        string t4json = JsonUtility.ToJson(list2);

        Debug.LogWarning("json:" + t4json);

    }
}

//用于序列化的结果类
[Serializable]
public class Enemy
{
    //对于列表需要单独用序列化+反序列化处理
    [SerializeField]
    public string name;
   
    [SerializeField]
    public string skill;


    public SerializableList<string> s1;

    //将List替换成SerializableList
    public Enemy(string name, List<string> skills)
    {
        this.name = name;
        s1 = new SerializableList<string>(skills);
    }
}

[Serializable]
public class TesClassSerializable
{
    public string name;
    public int id;
    public List<int> testInt;
    public List<string> testStr;
    public List<TestSimpleClass> testcls;
    public int type;
    /// <summary>
    /// Kept beside the int type field to compare how an enum field and a plain int serialize.
    /// </summary>
    public GameTargetType targetType;

    public TesClassSerializable(string nm, int idx, int ty, GameTargetType tgty)
    {
        name = nm;
        id = idx;
        type = ty;
        targetType = tgty;

        testInt = new List<int>();
        testInt.Add(1);
        testInt.Add(2);
        testInt.Add(3);

        testStr = new List<string>();
        testStr.Add("111");
        testStr.Add("222");

        testcls = new List<TestSimpleClass>();
        testcls.Add(new TestSimpleClass(1, "小明"));
        testcls.Add(new TestSimpleClass(2, "小黄"));
    }
}

[Serializable]
public class TestSimpleClass
{
    public int id;
    public string name = "aa";

    public TestSimpleClass(int idx , string nm)
    {
        this.id = idx;
        this.name = nm;
    }
}
