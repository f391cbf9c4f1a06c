/*
 * Labels a tab. The Title label is found in Awake, so SetTitle works only after Awake has run.
 */
using UnityEngine;

public class FmTabCtrl : MonoBehaviour
{
	private UILabel title;
	
	void Awake()
	{
		title = transform.Find("Title").GetComponent<UILabel>();
	}
	
	public void Show()
	{
		gameObject.SetActive(true);
	}
	
	public void Hide()
	{
		gameObject.SetActive(false);
	}
	
	public void SetTitle(string title)
	{
		this.title.text = title;
	}
}
