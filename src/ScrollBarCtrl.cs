/*
 * Moves an NGUI scroll bar in one-item steps over a list with 6 visible items. Init and Adjust
 * show the Up and Down buttons and allow stepping only when there are more items than fit on a
 * page. They also set the view's wheel factor to 1 / (count - page) and copy it into deltaValue.
 * Up and Down move the value by that step within 0 to 1 and switch the buttons off at each end.
 * Adjust also corrects the position through AdjustPos by comparing the new count with the one from
 * the previous call.
 */
using UnityEngine;

public class ScrollBarCtrl : MonoBehaviour
{
    UIScrollBar scrollBar;
    UIScrollView scrollView;
    UIButton up;
    UIButton down;

    /// <summary>
    /// Up and Down do nothing while false, that is, while all items fit on one page.
    /// </summary>
    bool scroll = false;
    float deltaValue;

    int page;
    /// <summary>
    /// Count from the last Adjust call. Init reads it, so Adjust must be called first.
    /// </summary>
    int count;

    void Awake()
    {
        scrollBar = GetComponent<UIScrollBar>();
        scrollView = transform.parent.transform.Find("ScrollView").GetComponent<UIScrollView>();
        up = transform.Find("Up").GetComponent<UIButton>();
        down = transform.Find("Down").GetComponent<UIButton>();

        page = 6;
    }

    public void Init()
    {
        if(count > page) // 페이지보다 아이템이 더 많음
        {
            Show();
        }
        else
        {
            Hide();
        }

        if(count > page)
        {
            // Example: 10 items give 1 / 4 = 0.25, so four steps go from top to bottom.
            scrollView.scrollWheelFactor = 1.0f / ((float)count - (float)page);
        }

        scrollView.ResetPosition();
        scrollView.UpdateScrollbars(true);

        // Init always returns to the top, where only Down is useful.
        scrollBar.value = 0.0f;
        deltaValue = scrollView.scrollWheelFactor;
        up.isEnabled = false;
        down.isEnabled = true;
    }

    public void Adjust(int count)
    {
        if (count > page) // 페이지보다 아이템이 더 많음
        {
            Show();
        }
        else
        {
            Hide();
        }

        if (count > page)
        {
            scrollView.scrollWheelFactor = 1.0f / ((float)count - (float)page);
        }

        scrollView.UpdatePosition();
        scrollView.UpdateScrollbars(true);
        deltaValue = scrollView.scrollWheelFactor;
        // Runs before this.count is updated, because AdjustPos compares the old count with the new
        // one.
        AdjustPos(count);
        this.count = count;

        // A value between the ends leaves the buttons as they were.
        if(scrollBar.value == 0.0f)
        {
            up.isEnabled = false;
            down.isEnabled = true;
        }
        else if(scrollBar.value == 1.0f)
        {
            up.isEnabled = true;
            down.isEnabled = false;
        }
    }

    public void Up()
    {
        if(scroll == false)
        {
            return;
        }

        scrollBar.value -= deltaValue;
        // The clamp assigns exactly 0, which the equality test below depends on.
        if(scrollBar.value < 0.0f)
        {
            scrollBar.value = 0.0f;
        }

        down.isEnabled = true;
        if(scrollBar.value == 0.0f)
        {
            up.isEnabled = false;
        }
    }

    public void Down()
    {
        if(scroll == false)
        {
            return;
        }

        scrollBar.value += deltaValue;
        if(scrollBar.value > 1.0f)
        {
            scrollBar.value = 1.0f;
        }

        up.isEnabled = true;
        if(scrollBar.value == 1.0f)
        {
            down.isEnabled = false;
        }
    }

    public void Show()
    {
        up.gameObject.SetActive(true);
        down.gameObject.SetActive(true);

        scroll = true;
    }

    public void Hide()
    {
        up.gameObject.SetActive(false);
        down.gameObject.SetActive(false);

        scroll = false;
    }

    void AdjustPos(int count)
    {
        // When the list has grown, the view jumps to the bottom.
        if(this.count < count)
        {
            scrollBar.value = 1.0f;
            return;
        }

        // A view already at or near the bottom stays where it is.
        if(scrollBar.value > 0.98f)
        {
            return;
        }

        // Rounds down to a whole step. Example: value 0.6 with a step of 0.25 gives 2 steps, so
        // 0.5.
        int delta = (int)(scrollBar.value / deltaValue);
        scrollBar.value = deltaValue * delta;
    }
}
