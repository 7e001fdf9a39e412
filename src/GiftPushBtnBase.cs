/*
 * Base component for gift push buttons: a name text, a countdown image and empty virtual hooks for
 * subclasses.
 */
using UnityEngine;
using UnityEngine.UI;

public class GiftPushBtnBase : MonoBehaviour
{
	public Text txtName;
	public Image btmCutdown;
    protected virtual void Init()
    {
    }
    
    protected virtual void SetName()
    {
    }
    
    protected virtual void StartCutdown()
    {
    }
    
	public virtual void ClickBtnPushBorder()
	{
	}
    
	
}
