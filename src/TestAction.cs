/*
 * Registers handlers with a TestActionUI. Start sets one no-argument handler and one string
 * handler, and the two load buttons swap which no-argument handler the UI calls.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 代理测试
/// </summary>
public class TestAction : MonoBehaviour
{
    public TestActionUI acionUi;

	// Use this for initialization
	void Start ()
	{
	    acionUi.RegisterNoparam(noParamActionHandle1);
        acionUi.RegisterStrparam(StrParamActionHanle);
    }

    public void ClickLoad1()
    {
        // Registering replaces the previous handler instead of adding to it, so only the last one
        // registered runs.
        acionUi.RegisterNoparam(noParamActionHandle1);
    }

    public void ClickLoad2()
    {
        acionUi.RegisterNoparam(noParamActionHandle2);
    }

    public void noParamActionHandle1()
    {
        Debug.LogWarning("click no param1 now!");
    }

    public void noParamActionHandle2()
    {
        Debug.LogWarning("click no param2 now!");
    }

    public void StrParamActionHanle(string str)
    {
        Debug.LogWarning(str);
    }
}
