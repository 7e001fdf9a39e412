/*
 * Tracks one purchase order: ids, repeat count and completion callback.
 */
using System;

using UnityEngine;

public class IapOrderData
{
	public int iId = -1;
	public string orderId = string.Empty;
	public string productId = string.Empty;
	public int repeat;
	public Action<NetAckData> iapCallback;
}
