using UnityEngine;

//游戏事件订阅者。继承他的类 需要实现这个方法
public class GameEventSubscriber : MonoBehaviour
{
	/**
	 * 事件通知的时候处理 
	 * 例如 升级事件
	 */ 
	public virtual void DealWithEventWhenNotice()
	{
		
	}
	
	/**
	 * 事件主动检测的时候处理
	 * 例如 升级通知是异步的不知道什么时候会弹出一个界面，这会造成升级和通关成功弹出界面位置的重合。为了不遮挡UI 通关界面会主动检测是否有升级通知
	 */ 
	public virtual void DealWithEventWhenCheck()
	{
		
	}

	/**
	 * 广播事件的触发
	 * 例如 触发升级通知
	 */ 
	public virtual void TrigerEvent()
	{
	}

	/**
	 * 事件的结束
	 * 例如 通关成功界面完成之后就可以直接移除 升级通知
	 */
	public virtual void OverEvent()
	{
	}
}
