/*
 * Keeps a static queue of pending game event types, with optional attached data held in a parallel
 * list at the same index. Notices queue an event, checks let a subscriber run its handler while
 * the event is queued, and ending an event removes both the type and its data.
 */
using System.Collections.Generic;

/**
 * 游戏事件管理器
 * 在这个类中注册事件对应的UI,当事件到来的时候会弹出相应的UI界面
 */ 
public class GameEventManager
{
	//事件队列
	static List<GameEventType> eventQueue = new List< GameEventType>();
	/// <summary>
	/// Must stay index-aligned with eventQueue; every add and remove touches both lists together.
	/// </summary>
	static List<object> eventCondData = new List<object>();
	
	/**
	 * 注册一个事件到来的响应的UI
	 */ 
	public static void RegisterEvent(GameEventType type, string uiName)
	{
	}
	
	/**
	 * 广播事件触发
	 */ 
	public static void NoticeTriggerEvent(GameEventType type,object data = null)
	{

		// A repeat notice for a type already queued is ignored, so the data from the first notice
		// is kept.
		if (eventQueue.IndexOf(type) < 0)
		{
			eventQueue.Add(type);
			eventCondData.Add(data);
		}
	}
	
	/**
	 * 事件触发时候的响应
	 */ 
	private static void DealWithEventWhenNotice(GameEventType type)
	{
		GameEventSubscriber subscriber = null;
		switch(type)
		{
			case GameEventType.firstLevup:
				subscriber = new FirstLevupSubscriber();
				break;
			case GameEventType.levup:
				subscriber = new LevelUpSubscriber();
				break;
			default:
				break;
		}
		
		if(subscriber != null)
		{
			subscriber.DealWithEventWhenNotice();
		}
	}
	
	/**
	 * 事件触发检测，当事件存在的时候，则响应事件
	 */ 
	public static bool CheckHasEvent(GameEventType type,GameEventSubscriber subscriber)
	{
		if(subscriber == null)
		{
			return false;
		}
		if( eventQueue.IndexOf(type) >= 0)
		{
			// The queue is not changed here. The subscriber has to call OverEvent, as the shown
			// subscribers do, or the event stays pending and matches again on the next check.
			subscriber.DealWithEventWhenCheck();
			return true;
		}
		else
		{
			return false;
		}
	}

	public static bool IsEventExist(GameEventType type){
		if (eventQueue.IndexOf (type) >= 0) {
			return true;
		} else {
			return false;
		}
	}
	
	/**
	 * 事件结束
	 */ 
	public static void OverEvent(GameEventType type)
	{
		// Ending an event that is not queued does nothing.
		int index = eventQueue.IndexOf(type);
		if( index >=0)
		{
			eventQueue.RemoveAt(index);
			eventCondData.RemoveAt(index);
		}
	}

	/**
	 * 获得事件的附带数据
	 */ 
	public static object GetEventCondData(GameEventType type)
	{
		// Returns null both for an event that is not queued and for one queued without data.
		int index = eventQueue.IndexOf(type);
		if(index >=0 )
		{
			return eventCondData[index];
		}
		return null;
	}
}
