/*
 * Abstract base that requires each subclass to implement InitAction and FinishAction.
 */
using UnityEngine;

public abstract class DefaultAction : MonoBehaviour
{
	public abstract void InitAction();
	
	public abstract void FinishAction();
}
