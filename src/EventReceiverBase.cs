using UnityEngine;

/// <summary>
/// Base for event receivers; subclasses override Init and Handle_EventReceive, which do nothing
/// here.
/// </summary>
public class EventReceiverBase : MonoBehaviour
{
    public bool attractCamera = true;
    public bool isCompleted;
    protected EventHandlerBase switch_Handler;

    public virtual void Init(EventHandlerBase Handler){}

    public virtual void Handle_EventReceive(){}

	// Use this for initialization
	void Start () 
    {
	    
	}
	
	// Update is called once per frame
	void Update () 
    {
	}
}
