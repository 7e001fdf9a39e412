/*
 * Declares a data class with three private defaulted fields and a component that holds a list of
 * them; neither has logic.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TestJsonData
{
    int id = -1;
    string name = string.Empty;
    string grp = string.Empty;
}

public class Json2ClassTest: MonoBehaviour
{
    public List<TestJsonData> testDatas;
    string testString = string.Empty;
}
