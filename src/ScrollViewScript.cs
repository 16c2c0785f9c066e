/*
 * Replaces ScrollRect's own scrolling with manual dragging of a GridLayoutGroup, then eases the
 * grid back into bounds, optionally snapping to whole cells. OnEnable calls Init, which fixes the
 * grid's start corner and position and may derive a column or row count from the view size. Every
 * drag event moves the grid by the pointer delta and calls Check. Check recomputes the allowed
 * offset range, works out a target position and raises m_Amend. Update then moves the grid toward
 * that target whenever no drag is in progress.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Awake switches off this required ScrollRect's own scrolling, so only this script moves the grid.
/// </summary>
[RequireComponent(typeof(ScrollRect))]
public class ScrollViewScript : MonoBehaviour,  IBeginDragHandler , IDragHandler , IEndDragHandler
{
    /// <summary>
    /// Select the axes a drag may move along.
    /// </summary>
    [SerializeField] private bool m_Horizontal;
    [SerializeField] private bool m_Vertical;
    [SerializeField] private GridLayoutGroup m_Layout;
    /// <summary>
    /// m_Drag is true between begin and end of a drag and stops the easing; m_Amend is raised by
    /// Check and left set.
    /// </summary>
    [SerializeField] private bool m_Drag;
    [SerializeField] private bool m_Amend;
    [SerializeField] private bool m_Page; // Amend need to be page by layout cell size  
    
    /// <summary>
    /// m_AmendPos is the target Update eases toward. m_Width stores the allowed x range as (min,
    /// max), and m_Height stores the allowed y range.
    /// </summary>
    [SerializeField] private Vector3 m_AmendPos = Vector3.zero;
    [SerializeField] private Vector2 m_Width = Vector2.zero;
    [SerializeField] private Vector2 m_Height = Vector2.zero;

#region Unity API Function
void Awake()
    {
        var scrollRect = GetComponent<ScrollRect>();
        if(scrollRect != null)
        {
            scrollRect.horizontal = false;
            scrollRect.vertical = false;
        }
    }

    void Init()
    {
        // The grid is reset to the top-left corner at local position zero on every enable,
        // discarding any earlier scroll.
        this.m_Layout.startCorner = GridLayoutGroup.Corner.UpperLeft;
        this.m_Layout.childAlignment = TextAnchor.UpperLeft;
        this.m_Layout.transform.localPosition = Vector3.zero;
        var rectTransform = this.GetComponent<RectTransform>();
        var rectWidth = rectTransform.rect.width;
        var rectHeight = rectTransform.rect.height;
        // Caculate layout column or row count
        if(this.m_Layout.startAxis == GridLayoutGroup.Axis.Horizontal)
        {
            // Only sets a count if another constraint is active. Example: view width 500, spacing
            // 10, padding 20 and 20, cell 100 gives (500+10-40)/110 ≈ 4.27, truncated to 4
            // columns.
            if(this.m_Layout.constraint != GridLayoutGroup.Constraint.FixedColumnCount)
            {
                this.m_Layout.constraint = GridLayoutGroup.Constraint.FixedColumnCount;
                var width = (rectWidth + this.m_Layout.spacing.x - this.m_Layout.padding.left - this.m_Layout.padding.right) / 
                            (this.m_Layout.cellSize.x + this.m_Layout.spacing.x);
                this.m_Layout.constraintCount = (int)width;
            }
        }
        else
        {
            // Same calculation along y when the grid fills vertically first, fixing the row count.
            if(this.m_Layout.constraint !=  GridLayoutGroup.Constraint.FixedRowCount)
            {
                this.m_Layout.constraint = GridLayoutGroup.Constraint.FixedRowCount;
                var height = (rectHeight + this.m_Layout.spacing.y - this.m_Layout.padding.top - this.m_Layout.padding.bottom) /
                             (this.m_Layout.cellSize.y + this.m_Layout.spacing.y);
                this.m_Layout.constraintCount = (int)height;
            }
        }
        // Runs Check so the target and bounds are valid before any drag.
        this.Check();
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        this.m_Drag = true;
        Drag(eventData.delta);
    }

    public void OnDrag(PointerEventData eventData)
    {
        Drag(eventData.delta);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // Clearing m_Drag before the last move lets Update start easing on the next frame.
        this.m_Drag = false;
        Drag(eventData.delta);
    }

    /// <summary>
    /// The pointer delta is added directly to the grid's local position, one unit per unit of
    /// pointer movement.
    /// </summary>
    private void Drag(Vector3 delta)
    {
        if(this.m_Horizontal)
            this.m_Layout.transform.localPosition += delta.x * Vector3.right;
        if(this.m_Vertical)
            this.m_Layout.transform.localPosition += delta.y * Vector3.up;
        this.Check();
    }

    /// <summary>
    /// Moves 10% of the remaining distance per Update call, and snaps once it is within 5 units so
    /// the easing ends.
    /// </summary>
    private void Amend()
    {
        Vector3 currPos = this.m_Layout.transform.localPosition;
        if(Vector3.Distance(currPos,this.m_AmendPos) < 5.0f)
            this.m_Layout.transform.localPosition = this.m_AmendPos;
        else
            this.m_Layout.transform.localPosition = Vector3.Lerp(currPos, this.m_AmendPos , 0.1f);
    }

    /// <summary>
    /// The target starts at the current position and is then snapped to cells if paging is on, and
    /// clamped into range.
    /// </summary>
    void Check()
    {
        RectTransform rect = this.GetComponent<RectTransform>();
        var _rectWidth = rect.rect.width;
        var _rectHeight = rect.rect.height;

        Vector3 pos = this.m_Layout.transform.localPosition;
        this.m_AmendPos = pos;

        int maxColumn  = 0;
        int maxRow = 0;
        // With FixedColumnCount, maxRow takes the constraint count and maxColumn is the rounded-up
        // quotient: 10 children with count 4 give 3. A flexible constraint leaves both at 0.
        if(this.m_Layout.constraint == GridLayoutGroup.Constraint.FixedColumnCount)
        {
            maxRow = this.m_Layout.constraintCount;
            maxColumn = this.m_Layout.transform.childCount / maxRow;
            maxColumn += this.m_Layout.transform.childCount % maxRow > 0 ? 1 : 0;
        }
        else if (
                this.m_Layout.constraint == GridLayoutGroup.Constraint.FixedRowCount
                )
        {
            maxColumn = this.m_Layout.constraintCount;
            maxRow = this.m_Layout.transform.childCount / maxColumn;
            maxRow += this.m_Layout.transform.childCount % maxColumn > 0 ? 1 : 0;
        }

        // Overflow of the content beyond the view. With maxRow 4, cell 100, spacing 10, view 500
        // and padding 40, this is 400+30-500+40 = -30, so x may range over [0, 30]. A positive
        // overflow of 200 gives [-200, 0] instead.
        var _width = maxRow * this.m_Layout.cellSize.x + (maxRow - 1) * this.m_Layout.spacing.x - _rectWidth + this.m_Layout.padding.left + this.m_Layout.padding.right;
        var _height = maxColumn * this.m_Layout.cellSize.y + (maxColumn - 1) * this.m_Layout.spacing.y - _rectHeight + this.m_Layout.padding.top + this.m_Layout.padding.bottom;
        if(_width > 0)
        {
            this.m_Width.x = -_width;
            this.m_Width.y = 0.0f;
        }
        else
        {
            this.m_Width.y = -_width;
            this.m_Width.x = 0.0f;
        }

        // A positive vertical overflow allows y from 0 up to that value, moving the grid up to
        // reveal lower rows; a negative one allows that value up to 0.
        if(_height < 0)
        {
            this.m_Height.x = _height;
            this.m_Height.y = 0.0f;
        }
        else
        {
            this.m_Height.y = _height;
            this.m_Height.x = 0.0f;
        }

        if(this.m_Page)
        {
            // C# % keeps the dividend's sign, so subtracting the remainder snaps toward zero: x =
            // -250 with a cell pitch of 110 gives -30, so the target becomes -220.
            var offsetX = (this.m_AmendPos.x % (this.m_Layout.cellSize.x + this.m_Layout.spacing.x));
            var offsetY = (this.m_AmendPos.y % (this.m_Layout.cellSize.y + this.m_Layout.spacing.y));
            this.m_AmendPos -= new Vector3(offsetX,offsetY);
            this.m_Amend = true;
        }

        // Clamping runs after paging, so a page-snapped target still stays inside the allowed
        // range.
        if(this.m_AmendPos.x < this.m_Width.x)
        {
            this.m_AmendPos.x = this.m_Width.x;
            this.m_Amend = true;
        }
        else if (this.m_AmendPos.x > this.m_Width.y)
        {
            this.m_AmendPos.x = this.m_Width.y;
            this.m_Amend = true;
        }

        if(this.m_AmendPos.y < this.m_Height.x)
        {
            this.m_AmendPos.y = this.m_Height.x;
            this.m_Amend = true;
        }
        else if (this.m_AmendPos.y > this.m_Height.y)
        {
            this.m_AmendPos.y = this.m_Height.y;
            this.m_Amend = true;
        }
    }
    // Update is called once per frame
    void Update()
    {
        // Easing waits until the drag ends; the target is recomputed on every drag event, so it
        // matches the last drag position.
        if(!this.m_Drag && this.m_Amend)
            this.Amend();
    }

    void OnEnable()
    {
        this.Init();
    }

    void OnDisable()
    {
        
    }
    #endregion
}
