/*
 * Shows a two-state checkbox by keeping one of its two child buttons active and tracking the state
 * in isCheck. After each click-driven toggle it tells the listener given to Init; Check and
 * Uncheck change the state without notifying anyone.
 */
using UnityEngine;

public class CheckBoxCtrl : MonoBehaviour
{
	private UIButton check;
	private UIButton uncheck;

	public bool isCheck { get; private set; }
	private ICheckBoxNotify control;

	private void Awake()
	{
		check = transform.Find("Check").GetComponent<UIButton>();
		uncheck = transform.Find("Uncheck").GetComponent<UIButton>();
	}

	public void Init(ICheckBoxNotify control)
	{
		check.gameObject.SetActive(false);
		uncheck.gameObject.SetActive(true);
		isCheck = false;
		this.control = control;
	}

	public void Check()
	{
		check.gameObject.SetActive(true);
		uncheck.gameObject.SetActive(false);
		isCheck = true;
	}

	public void Uncheck()
	{
		check.gameObject.SetActive(false);
		uncheck.gameObject.SetActive(true);
		isCheck = false;
	}

	/// <summary>
	/// Flips the state before notifying, so the listener already sees the new isCheck value.
	/// </summary>
	public void OnCheck()
	{
		if (isCheck)
			Uncheck();
		else
			Check();

		control.OnCheck();
	}

	public void Enable()
	{
		check.isEnabled = true;
		uncheck.isEnabled = true;
	}

	public void Disable()
	{
		check.isEnabled = false;
		uncheck.isEnabled = false;
	}
}
