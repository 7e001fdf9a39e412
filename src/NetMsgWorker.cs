/*
 * Lazily created singleton; GetInstance returns the same instance on every call after the first.
 */
using UnityEngine;
using SimpleJSON;

public class NetMsgWorker : MonoBehaviour {

	private static NetMsgWorker instance = null;

	protected NetMsgWorker() { }

	public static NetMsgWorker GetInstance()
	{
		if (instance == null)
		{
			instance = new NetMsgWorker();
		}

		return instance;
	}

	public	void	SendNetMsg(string msg)
	{
	}

}
