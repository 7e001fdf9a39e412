/*
 * Flow step: an action plus the next step for success and for failure.
 */
using System;
using SimpleJSON;

public class NetProcData{
	public  Action 		proc;
	public	int			sucNext;
	public	int			failNext;

	public netProcStatus	status;

	public NetProcData(Action func, int suc, int fail)
	{
		proc =func; sucNext = suc; failNext = fail;
	}
}
