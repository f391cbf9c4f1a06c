using UnityEngine;

/// <summary>
/// Base of objects that play an operation (opening, closing) before or after their panel shows.
/// </summary>
public abstract class ObjectOperateBase : MonoBehaviour
{
	public abstract void OperateOn();

	public abstract void OperateOff();

	/// <summary>
	/// True once the operation started last has finished.
	/// </summary>
	public abstract bool IsComplete();
}
