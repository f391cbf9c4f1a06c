/*
 * Tab button that turns its Select sprite on or off when told, and passes clicks to the
 * TabStripCtrl found among its parents in Start.
 */
using UnityEngine;

public class TabCtrl : MonoBehaviour
{
    private TabStripCtrl tabStrip;
    private UISprite select;

    public string tabName;

    void Awake()
    {
        select = transform.Find("Select").GetComponent<UISprite>();
    }

    void Start()
    {
        tabStrip = GetComponentInParent<TabStripCtrl>();
    }

    void OnClick()
    {
        // Right clicks (touch ID -2) are ignored.
        if (UICamera.currentTouchID == -2) return;
        tabStrip.OnTabClick(this);
    }

    public void Select()
    {
        select.enabled = true;
    }

    public void Deselect()
    {
        select.enabled = false;
    }
}
