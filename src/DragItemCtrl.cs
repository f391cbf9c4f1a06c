/*
 * Draws the single on-screen icon that follows the cursor during an item drag, using static fields
 * so that any control can show, hide or query it. Start on the scene instance fills those statics,
 * so every static method depends on that Start having run. While the icon is visible, Update moves
 * it to the mouse and cancels the drag once the left button is released. The dragged ItemCtrl,
 * when one is set, answers the category and install-type checks.
 */
using UnityEngine;

public class DragItemCtrl : MonoBehaviour
{
    static UISprite dragItem;
    static UISprite icon;
    static UILabel qty;
    static UISprite cantDrop;

    static ItemCtrl itemCtrl;
    public static Item.Category category { get; private set; }
    /// <summary>
    /// Reads from the dragged control, so it has a value only while an ItemCtrl is being dragged.
    /// </summary>
    public static Item.InstallType type { get { return itemCtrl.type; } }
    public static bool isDrag { get; private set; }

    void Start()
    {
        dragItem = GetComponent<UISprite>();
        icon = transform.Find("Icon").GetComponent<UISprite>();
        qty = transform.Find("Qty").GetComponent<UILabel>();
        cantDrop = transform.Find("CantDrop").GetComponent<UISprite>();

        dragItem.enabled = false;
        icon.enabled = false;
        qty.enabled = false;
        cantDrop.enabled = false;
    }

    void Update()
    {
        if (dragItem.enabled)
        {
            SetPosition(Input.mousePosition);
            CheckDrag();
        }
    }

    /// <summary>
    /// Screen pixels become viewport fractions clamped to 0..1 (e.g. 960,540 on a 1920x1080 screen
    /// gives 0.5,0.5, the centre), which the UI camera maps to a world point.
    /// </summary>
    static void SetPosition( Vector2 pos )
    {
        pos.x = Mathf.Clamp01(pos.x / Screen.width);
        pos.y = Mathf.Clamp01(pos.y / Screen.height);
        dragItem.transform.position = UICamera.mainCamera.ViewportToWorldPoint(pos);

        // With an orthographic UI camera the local position is rounded to whole units so the icon
        // stays on whole pixels.
        if (UICamera.mainCamera.isOrthoGraphic)
        {
            Vector3 localPos = dragItem.transform.localPosition;
            localPos.x = Mathf.Round(localPos.x);
            localPos.y = Mathf.Round(localPos.y);
            dragItem.transform.localPosition = localPos;
        }
    }

    public static void Show(string iconName, int count, Item.Category itemCategory, Vector2 pos)
    {
        SetPosition(pos);

        icon.spriteName = iconName;
        qty.text = count.ToString();
        category = itemCategory;
        // A stack size is shown only for more than one item.
        if (count > 1)
        {
            qty.enabled = true;
        }
        else
        {
            qty.enabled = false;
        }
        dragItem.enabled = true;
        icon.enabled = true;
    }

    /// <summary>
    /// Only this overload records the dragged control and sets isDrag; the string overload changes
    /// visuals and category alone.
    /// </summary>
    public static void Show(ItemCtrl item, Vector2 pos)
    {
        itemCtrl = item;
        isDrag = true;

        Show(item.iconName, item.count, item.category, pos);
    }
    public static void Hide()
    {
        dragItem.enabled = false;
        icon.enabled = false;
        qty.enabled = false;
        cantDrop.enabled = false;

        itemCtrl = null;
        isDrag = false;
    }

    public static void CanDropItem(bool drop)
    {
        if (itemCtrl == null) return;

        if (drop)
        {
            cantDrop.enabled = false;
        }
        else
        {
            cantDrop.enabled = true;
        }
    }

    /// <summary>
    /// With no dragged control, both this check and CheckInstallType accept any value.
    /// </summary>
    public static bool CheckCategory(Item.Category category)
    {
        if (itemCtrl == null)
            return true;

        return itemCtrl.CheckCategory(category);
    }

    public static void Cancel()
    {
        if (itemCtrl == null) return;

        itemCtrl.OnDragCancel();
    }

    public static bool CheckInstallType(Item.InstallType type)
    {
        if (itemCtrl == null)
            return true;

        return itemCtrl.CheckInstallType(type);
    }

    void CheckDrag()
    {
        // Releasing the button without a drop handled elsewhere ends the drag: a bare icon is
        // hidden, while a control gets its own cancel.
        if (!Input.GetMouseButton(0))
        {
            if (itemCtrl == null)
                Hide();
            else
                itemCtrl.OnDragCancel();
        }
    }
}
