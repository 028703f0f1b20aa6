/*
 * Manages overlay objects placed on the reel grid, where each child of this transform is a cell
 * named column_row, such as 1_0. Creation methods instantiate prefabs from m_RillManager into a
 * cell, give each one a fixed name and reset its local position and scale. Clear methods later
 * find them again by that name and destroy them. Freezy stickies are made only during free spins
 * and also register their cell key in the manager's freezySymbolEffData. Snow stickies are also
 * tracked in a two-slot array, and the move and cold events place a mirrored pair of Spine
 * animations in two columns of one row.
 */
using UnityEngine;

public class DFSlotStickys : MonoBehaviour {

    public Transform[] m_rillLine;

    /// <summary>
    /// Supplies the symbol prefabs, the snow move prefab, the free-spin flag and the freezy effect
    /// key list used below.
    /// </summary>
    public DFRillManager m_RillManager;
    string[] objNames = new string[] 
    { "0_0", "0_1", "0_2", 
      "1_0", "1_1", "1_2",
      "2_0", "2_1", "2_2", 
      "3_0", "3_1", "3_2", 
      "4_0", "4_1", "4_2"};

    /// <summary>
    /// Holds the pair made by the latest MakeSnowSticky call so ClearSnowSticky can remove just
    /// those two; a later call overwrites both slots.
    /// </summary>
    Transform[] tempSnowStickys;
	void Start () {
        
    }

	public GameObject stickyDarkBg;
	public GameObject darkTwoObj;
	/// <summary>
	/// Allocates the two snow slots and starts with the dark background hidden.
	/// </summary>
	void Awake()
    {
        tempSnowStickys = new Transform[2];
		stickyDarkBg.gameObject.SetActive(false);
	}

	// Update is called once per frame
	void Update () {
	
	}

	#region stickyFreezy
	/// <summary>
	/// Adds a FreezySticky overlay to cell rillLineIdx_viewLine at most once. Outside free spins it
	/// does nothing, and if the cell already has a child with that name, no second copy and no
	/// second reservation is made.
	/// </summary>
	public void MakeStickyFreezy(int rillLineIdx, int viewLine)
    {
        if (!m_RillManager.objManager.isFreeSpin)
        {
            return;
        }

        // Cell names put the reel index first and the visible row second, so (2, 1) finds child
        // 2_1. A missing cell makes FindChild return null, and the .gameObject access throws.
        GameObject stickyParent = transform.FindChild(string.Format("{0}_{1}", rillLineIdx, viewLine)).gameObject;
        bool bChecked = false;
        for (int n = 0; n < stickyParent.transform.childCount; n++)
        {
            if (stickyParent.transform.GetChild(n).gameObject.name == "FreezySticky")
            {
                bChecked = true;
            }
        }

        if (!bChecked)
        {           
            // Slot 11 of symbolPre is used for this overlay; the name set below is what
            // ClearStickyFreezy searches for.
            Transform temp = GameObject.Instantiate(m_RillManager.symbolPre[11]);
            temp.parent = transform.FindChild(string.Format("{0}_{1}", rillLineIdx, viewLine));
            temp.gameObject.name = "FreezySticky";
            temp.transform.localPosition = Vector3.zero;
            temp.transform.localScale = Vector3.one;
            // The reservation happens only when a new overlay is created here, so each overlay
            // made adds one key to the manager's list.
            SetEffReservation(rillLineIdx, viewLine);
        }
    }

    public void SetEffReservation(int rill, int view)
    {
        // The key format matches the cell names, so rill 2 and view 1 add 2_1.
        string key = string.Format("{0}_{1}", rill, view);
        m_RillManager.freezySymbolEffData.Add(key);
    }

    /// <summary>
    /// Removes every named overlay kind from every cell. It does not reset tempSnowStickys, but the
    /// stickySnow objects it points to are destroyed by ClearStickyForSnow.
    /// </summary>
    public void ClearAllSticky()
    {
        ClearStickyFreezy();
        ClearStickyForSnow();
        ClearStickyEventsForCold();
        ClearStickyEventsForMove();
        ClearStickyEventsForFreezyMark();
    }

    public void ClearStickyFreezy()
    {
        // Each clear method checks the direct children of every cell by exact name. Destroy is
        // deferred to the end of the frame, so the child count and indexes stay stable while the
        // loop runs.
        for (int i = 0; i < gameObject.transform.childCount; i++)
        {
            if (transform.GetChild(i).transform.childCount > 0)
            {
                for (int j = 0; j < transform.GetChild(i).transform.childCount; j++)
                {
                    if (transform.GetChild(i).GetChild(j).gameObject.name == "FreezySticky")
                    {
                        GameObject.Destroy(transform.GetChild(i).GetChild(j).gameObject);
                    }
                }
            }  
        }
    }
	#endregion

    public void MakeSticky(int rillLineIdx, int viewLine)
    {

    }

    #region SnowSticky
    /// <summary>
    /// Removes every stickySnow child from every cell, including the two referenced by
    /// tempSnowStickys.
    /// </summary>
    public void ClearStickyForSnow()
    {
        for (int i = 0; i < gameObject.transform.childCount; i++)
        {
            if (transform.GetChild(i).transform.childCount > 0)
            {
                for (int j = 0; j < transform.GetChild(i).transform.childCount; j++)
                {
                    if (transform.GetChild(i).GetChild(j).gameObject.name == "stickySnow")
                    {
                        GameObject.Destroy(transform.GetChild(i).GetChild(j).gameObject);
                    }
                }
            }
        }
    }

    public void ClearStickyForFreezy()
    {

    }

    /// <summary>
    /// Same scan, for the cold animations made by MakeSnowColdEvent.
    /// </summary>
    public void ClearStickyEventsForCold()
    {
        for (int i = 0; i < gameObject.transform.childCount; i++)
        {
            if (transform.GetChild(i).transform.childCount > 0)
            {
                for (int j = 0; j < transform.GetChild(i).transform.childCount; j++)
                {
                    if (transform.GetChild(i).GetChild(j).gameObject.name == "cold")
                    {
                        GameObject.Destroy(transform.GetChild(i).GetChild(j).gameObject);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Same scan, for the move animations made by MakeSnowMoveEvent.
    /// </summary>
    public void ClearStickyEventsForMove()
    {
        for (int i = 0; i < gameObject.transform.childCount; i++)
        {
            if (transform.GetChild(i).transform.childCount > 0)
            {
                for (int j = 0; j < transform.GetChild(i).transform.childCount; j++)
                {
                    if (transform.GetChild(i).GetChild(j).gameObject.name == "move")
                    {
                        GameObject.Destroy(transform.GetChild(i).GetChild(j).gameObject);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Same scan, for the freezyAni marks made by MakeFreezyMark.
    /// </summary>
    public void ClearStickyEventsForFreezyMark()
    {
        for (int i = 0; i < gameObject.transform.childCount; i++)
        {
            if (transform.GetChild(i).transform.childCount > 0)
            {
                for (int j = 0; j < transform.GetChild(i).transform.childCount; j++)
                {
                    if (transform.GetChild(i).GetChild(j).gameObject.name == "freezyAni")
                    {
                        GameObject.Destroy(transform.GetChild(i).GetChild(j).gameObject);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Replaces whatever the cell holds, whatever its name, with one freezyAni mark from slot 11 of
    /// symbolMarkPre.
    /// </summary>
    public void MakeFreezyMark(int rillLineIdx, int viewLine)
    {
        GameObject stickyParent = transform.FindChild(string.Format("{0}_{1}", rillLineIdx, viewLine)).gameObject;
        if (stickyParent.transform.childCount > 0)
        {
            for (int n = 0; n < stickyParent.transform.childCount; n++)
            {
                // Because destruction is deferred, GetChild(n) walks all the original children
                // while the count stays unchanged.
                GameObject.Destroy(stickyParent.transform.GetChild(n).gameObject);
            }
        }

        Transform temp = GameObject.Instantiate(m_RillManager.symbolMarkPre[11]);
        temp.parent = transform.FindChild(string.Format("{0}_{1}", rillLineIdx, viewLine));
        temp.gameObject.name = "freezyAni";
        temp.transform.localPosition = Vector3.zero;
        temp.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Empties the cell of every child, not only the freezy mark, so any FreezySticky or stickySnow
    /// in that cell is removed too.
    /// </summary>
    public void ClearFreezyMark(int rillLineIdx, int viewLine)
    {
        GameObject stickyParent = transform.FindChild(string.Format("{0}_{1}", rillLineIdx, viewLine)).gameObject;
        if (stickyParent.transform.childCount > 0)
        {
            for (int n = 0; n < stickyParent.transform.childCount; n++)
            {
                GameObject.Destroy(stickyParent.transform.GetChild(n).gameObject);
            }
        }
    }

    /// <summary>
    /// Places snow stickies from slot 10 of symbolPre in columns 1 and 3 of the given row. Rows
    /// other than 0, 1 and 2 create nothing and leave tempSnowStickys unchanged. The three branches
    /// differ only in the row used in the cell name.
    /// </summary>
    public void MakeSnowSticky(int viewLine)
    {
        if (viewLine == 0)
        {
            // For row 0 the cells are 1_0 and 3_0.
            Transform temp = GameObject.Instantiate(m_RillManager.symbolPre[10]);
            temp.parent = transform.FindChild(string.Format("{0}_{1}", 1, 0));
            temp.gameObject.name = "stickySnow";
            temp.transform.localPosition = Vector3.zero;
            temp.transform.localScale = Vector3.one;
            Transform temp2 = GameObject.Instantiate(m_RillManager.symbolPre[10]);
            temp2.parent = transform.FindChild(string.Format("{0}_{1}", 3, 0));
            temp2.gameObject.name = "stickySnow";
            temp2.transform.localPosition = Vector3.zero;
            temp2.transform.localScale = Vector3.one;
            // Storing the pair lets ClearSnowSticky remove them without scanning the cells.
            tempSnowStickys[0] = temp;
            tempSnowStickys[1] = temp2;
        }
        else if (viewLine == 1)
        {
            Transform temp = GameObject.Instantiate(m_RillManager.symbolPre[10]);
            temp.parent = transform.FindChild(string.Format("{0}_{1}", 1, 1));
            temp.gameObject.name = "stickySnow";
            temp.transform.localPosition = Vector3.zero;
            temp.transform.localScale = Vector3.one;
            Transform temp2 = GameObject.Instantiate(m_RillManager.symbolPre[10]);
            temp2.parent = transform.FindChild(string.Format("{0}_{1}", 3, 1));
            temp2.gameObject.name = "stickySnow";
            temp2.transform.localPosition = Vector3.zero;
            temp2.transform.localScale = Vector3.one;
            tempSnowStickys[0] = temp;
            tempSnowStickys[1] = temp2;
        }
        else if (viewLine == 2)
        {
            Transform temp = GameObject.Instantiate(m_RillManager.symbolPre[10]);
            temp.parent = transform.FindChild(string.Format("{0}_{1}", 1, 2));
            temp.gameObject.name = "stickySnow";
            temp.transform.localPosition = Vector3.zero;
            temp.transform.localScale = Vector3.one;
            Transform temp2 = GameObject.Instantiate(m_RillManager.symbolPre[10]);
            temp2.parent = transform.FindChild(string.Format("{0}_{1}", 3, 2));
            temp2.gameObject.name = "stickySnow";
            temp2.transform.localPosition = Vector3.zero;
            temp2.transform.localScale = Vector3.one;
            tempSnowStickys[0] = temp;
            tempSnowStickys[1] = temp2;
        }
    }
	#endregion

    /// <summary>
    /// Plays a mirrored pair of one-shot move animations in row viewLine. A plain step uses the
    /// outer columns 0 and 4, and a sticky step uses the inner columns 1 and 3. Column a gets the
    /// right clip and column b the left one. Rows outside 0 to 2 create nothing.
    /// </summary>
    public void MakeSnowMoveEvent(int viewLine, bool isStickyStep)
    {
        int a = 0;
        int b = 0;
        // Example: isStickyStep false with viewLine 2 targets cells 0_2 and 4_2.
        if (!isStickyStep)
        {
            a = 0;
            b = 4;
        }
        else
        {
            a = 1;
            b = 3;
        }
        if (viewLine == 0)
        {
            Transform temp = GameObject.Instantiate(m_RillManager.symbolSnowMoveSticky);
            temp.parent = transform.FindChild(string.Format("{0}_{1}", a, viewLine));
            temp.gameObject.name = "move";
            temp.transform.localPosition = Vector3.zero;
            // A Z of -3 places the move animation at a different depth from the cell origin and
            // from the -2 used by cold events.
            temp.transform.localPosition = new Vector3(temp.transform.localPosition.x,
               temp.transform.localPosition.y, -3);
            temp.transform.localScale = Vector3.one;
            // Reset is called after the clip name and loop flag are set, so the new instance picks
            // up both settings.
            temp.GetComponent<Spine.Unity.SkeletonAnimation>().AnimationName = "right";
            temp.GetComponent<Spine.Unity.SkeletonAnimation>().loop = false;
            temp.GetComponent<Spine.Unity.SkeletonAnimation>().Reset();


            Transform temp2 = GameObject.Instantiate(m_RillManager.symbolSnowMoveSticky);
            temp2.parent = transform.FindChild(string.Format("{0}_{1}", b, viewLine));
            temp2.gameObject.name = "move";
            temp2.transform.localPosition = Vector3.zero;
            temp2.transform.localPosition = new Vector3(temp.transform.localPosition.x,
               temp.transform.localPosition.y, -3);
            temp2.transform.localScale = Vector3.one;
            temp2.GetComponent<Spine.Unity.SkeletonAnimation>().AnimationName = "left";
            temp2.GetComponent<Spine.Unity.SkeletonAnimation>().loop = false;
            temp2.GetComponent<Spine.Unity.SkeletonAnimation>().Reset();
        }
        else if (viewLine == 1)
        {
            Transform temp = GameObject.Instantiate(m_RillManager.symbolSnowMoveSticky);
            temp.parent = transform.FindChild(string.Format("{0}_{1}", a, viewLine));
            temp.gameObject.name = "move";
            temp.transform.localPosition = Vector3.zero;
            temp.transform.localPosition = new Vector3(temp.transform.localPosition.x,
               temp.transform.localPosition.y, -3);
            temp.transform.localScale = Vector3.one;
            temp.GetComponent<Spine.Unity.SkeletonAnimation>().AnimationName = "right";
            temp.GetComponent<Spine.Unity.SkeletonAnimation>().loop = false;
            temp.GetComponent<Spine.Unity.SkeletonAnimation>().Reset();


            Transform temp2 = GameObject.Instantiate(m_RillManager.symbolSnowMoveSticky);
            temp2.parent = transform.FindChild(string.Format("{0}_{1}", b, viewLine));
            temp2.gameObject.name = "move";
            temp2.transform.localPosition = Vector3.zero;
            temp2.transform.localPosition = new Vector3(temp.transform.localPosition.x,
               temp.transform.localPosition.y, -3);
            temp2.transform.localScale = Vector3.one;
            temp2.GetComponent<Spine.Unity.SkeletonAnimation>().AnimationName = "left";
            temp2.GetComponent<Spine.Unity.SkeletonAnimation>().loop = false;
            temp2.GetComponent<Spine.Unity.SkeletonAnimation>().Reset();
        }
        else if (viewLine == 2)
        {
            Transform temp = GameObject.Instantiate(m_RillManager.symbolSnowMoveSticky);
            temp.parent = transform.FindChild(string.Format("{0}_{1}", a, viewLine));
            temp.gameObject.name = "move";
            temp.transform.localPosition = Vector3.zero;
            temp.transform.localPosition = new Vector3(temp.transform.localPosition.x,
               temp.transform.localPosition.y, -3);
            temp.transform.localScale = Vector3.one;
            temp.GetComponent<Spine.Unity.SkeletonAnimation>().AnimationName = "right";
            temp.GetComponent<Spine.Unity.SkeletonAnimation>().loop = false;
            temp.GetComponent<Spine.Unity.SkeletonAnimation>().Reset();


            Transform temp2 = GameObject.Instantiate(m_RillManager.symbolSnowMoveSticky);
            temp2.parent = transform.FindChild(string.Format("{0}_{1}", b, viewLine));
            temp2.gameObject.name = "move";
            temp2.transform.localPosition = Vector3.zero;
            temp2.transform.localPosition = new Vector3(temp.transform.localPosition.x,
               temp.transform.localPosition.y, -3);
            temp2.transform.localScale = Vector3.one;
            temp2.GetComponent<Spine.Unity.SkeletonAnimation>().AnimationName = "left";
            temp2.GetComponent<Spine.Unity.SkeletonAnimation>().loop = false;
            temp2.GetComponent<Spine.Unity.SkeletonAnimation>().Reset();
        }
    }

    /// <summary>
    /// Uses the same column choice as MakeSnowMoveEvent, but with the slot 10 prefab of
    /// symbolMarkPre, the right_freezy and left_freezy clips, the name cold and a Z of -2.
    /// </summary>
    public void MakeSnowColdEvent(int viewLine, bool isStickyStep)
    {
        int a = 0;
        int b = 0;
        if (!isStickyStep)
        {
            a = 0;
            b = 4;
        }
        else
        {
            a = 1;
            b = 3;
        }
        // Example: isStickyStep true with viewLine 0 puts cold animations in 1_0 and 3_0.
        if (viewLine == 0)
        {
            Transform temp = GameObject.Instantiate(m_RillManager.symbolMarkPre[10]);
            temp.parent = transform.FindChild(string.Format("{0}_{1}", a, viewLine));
            temp.gameObject.name = "cold";
            temp.transform.localPosition = Vector3.zero;
            temp.transform.localPosition = new Vector3(temp.transform.localPosition.x,
               temp.transform.localPosition.y, -2);
            temp.transform.localScale = Vector3.one;
            temp.GetComponent<Spine.Unity.SkeletonAnimation>().AnimationName = "right_freezy";
            temp.GetComponent<Spine.Unity.SkeletonAnimation>().loop = false;
            temp.GetComponent<Spine.Unity.SkeletonAnimation>().Reset();


            Transform temp2 = GameObject.Instantiate(m_RillManager.symbolMarkPre[10]);
            temp2.parent = transform.FindChild(string.Format("{0}_{1}", b, viewLine));
            temp2.gameObject.name = "cold";
            temp2.transform.localPosition = Vector3.zero;
            temp2.transform.localPosition = new Vector3(temp.transform.localPosition.x,
               temp.transform.localPosition.y, -2);
            temp2.transform.localScale = Vector3.one;
            temp2.GetComponent<Spine.Unity.SkeletonAnimation>().AnimationName = "left_freezy";
            temp2.GetComponent<Spine.Unity.SkeletonAnimation>().loop = false;
            temp2.GetComponent<Spine.Unity.SkeletonAnimation>().Reset();
        }
        else if (viewLine == 1)
        {
            Transform temp = GameObject.Instantiate(m_RillManager.symbolMarkPre[10]);
            temp.parent = transform.FindChild(string.Format("{0}_{1}", a, viewLine));
            temp.gameObject.name = "cold";
            temp.transform.localPosition = Vector3.zero;
            temp.transform.localPosition = new Vector3(temp.transform.localPosition.x,
               temp.transform.localPosition.y, -2);
            temp.transform.localScale = Vector3.one;
            temp.GetComponent<Spine.Unity.SkeletonAnimation>().AnimationName = "right_freezy";
            temp.GetComponent<Spine.Unity.SkeletonAnimation>().loop = false;
            temp.GetComponent<Spine.Unity.SkeletonAnimation>().Reset();


            Transform temp2 = GameObject.Instantiate(m_RillManager.symbolMarkPre[10]);
            temp2.parent = transform.FindChild(string.Format("{0}_{1}", b, viewLine));
            temp2.gameObject.name = "cold";
            temp2.transform.localPosition = Vector3.zero;
            temp2.transform.localPosition = new Vector3(temp.transform.localPosition.x,
               temp.transform.localPosition.y, -2);
            temp2.transform.localScale = Vector3.one;
            temp2.GetComponent<Spine.Unity.SkeletonAnimation>().AnimationName = "left_freezy";
            temp2.GetComponent<Spine.Unity.SkeletonAnimation>().loop = false;
            temp2.GetComponent<Spine.Unity.SkeletonAnimation>().Reset();
        }
        else if (viewLine == 2)
        {
            Transform temp = GameObject.Instantiate(m_RillManager.symbolMarkPre[10]);
            temp.parent = transform.FindChild(string.Format("{0}_{1}", a, viewLine));
            temp.gameObject.name = "cold";
            temp.transform.localPosition = Vector3.zero;
            temp.transform.localPosition = new Vector3(temp.transform.localPosition.x,
               temp.transform.localPosition.y, -2);
            temp.transform.localScale = Vector3.one;
            temp.GetComponent<Spine.Unity.SkeletonAnimation>().AnimationName = "right_freezy";
            temp.GetComponent<Spine.Unity.SkeletonAnimation>().loop = false;
            temp.GetComponent<Spine.Unity.SkeletonAnimation>().Reset();


            Transform temp2 = GameObject.Instantiate(m_RillManager.symbolMarkPre[10]);
            temp2.parent = transform.FindChild(string.Format("{0}_{1}", b, viewLine));
            temp2.gameObject.name = "cold";
            temp2.transform.localPosition = Vector3.zero;
            temp2.transform.localPosition = new Vector3(temp.transform.localPosition.x,
               temp.transform.localPosition.y, -2);
            temp2.transform.localScale = Vector3.one;
            temp2.GetComponent<Spine.Unity.SkeletonAnimation>().AnimationName = "left_freezy";
            temp2.GetComponent<Spine.Unity.SkeletonAnimation>().loop = false;
            temp2.GetComponent<Spine.Unity.SkeletonAnimation>().Reset();
        }
    }

    /// <summary>
    /// Destroys only the latest pair recorded by MakeSnowSticky. It returns early only when the
    /// array was never allocated by Awake, and it skips slots that are empty or that Unity already
    /// reports as destroyed. The slots keep their references afterward.
    /// </summary>
    public void ClearSnowSticky()
    {
        if (tempSnowStickys == null)
            return;

        foreach (Transform t in tempSnowStickys)
        {
            if (t != null)
                GameObject.Destroy(t.gameObject);
        }
    }

}
