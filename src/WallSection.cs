/*
 * Describes one wall section as a grid of floors and rooms read from a table and placed at xOffset
 * and yOffset. AddOneFloor inserts at the front, so the last floor added becomes index 0. Rooms
 * sit 3.2 units apart and floors 2 units apart; the bounds and the rocket fly path both use these
 * spacings.
 */
using System.Collections.Generic;
using UnityEngine;

public class WallSectionStyle
{
    public const int ZhuanLouStyle = 0;
    public const int MoTianStyle = 1;
    public const int MiGongStyle = 2;
}

public class WallSection
{
    public float xOffset;
    public float yOffset;
    public int sectionId;
    private int m_entryIndex;
    private int m_exitIndex;
    private int m_style;
    private List<List<TabField>> m_fildList;
    private List<Wall> m_wallList;

    public WallSection nextSection;
	/// <summary>
	/// When set, the rocket fly path's mid and end points are raised by 12.
	/// </summary>
	public bool isCutted = false;

    public WallSection()
    {
        m_fildList = new List<List<TabField>>();
        m_wallList = new List<Wall>();
    }


    public int EntryIndex
    {
        get { return m_entryIndex; }
        set { m_entryIndex = value; }
    }

    public int ExitIndex
    {
        get { return m_exitIndex; }
        set { m_exitIndex = value; }
    }

    public int Style
    {
        get { return m_style; }
        set { m_style = value; }
    }

    public void AddOneFloor(List<TabField> oneFloor)
    {
        m_fildList.Insert(0, oneFloor);
    }

    public int GetSectionFloorNum()
    {
        return m_fildList.Count;
    }

    public int GetRoomCount(int iFloor)
    {
        return m_fildList[iFloor].Count;
    }

    public string GetRoomStr(int iFloor, int iRoom)
    {
        return m_fildList[iFloor][iRoom].fieldText;
    }

    /// <summary>
    /// Uses floor 0's room count, so 4 rooms at xOffset 1 give 1 + 3 × 3.2 = 10.6. A section with
    /// no floors throws.
    /// </summary>
    public float GetRightBound()
    {
        return xOffset + (GetRoomCount(0) - 1) * 3.2f;
    }

    public float GetUpBound()
    {
        // Gives the y of the top floor: 5 floors at yOffset 10 give 10 + 4 × 2 = 18.
        return yOffset + (GetSectionFloorNum() - 1) * 2;
    }


    public void AddOneRoom(Wall wall)
    {
        m_wallList.Add(wall);
    }
}

public class TabField
{
    public string fieldText;

}
