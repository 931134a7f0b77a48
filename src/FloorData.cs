using System.Collections.Generic;

/// <summary>
/// The sections of one level file, FloorData/FloorDataN, grouped by the section key ("0" to "7",
/// the third field of a "$B" line) in the order they were read.
/// </summary>
public class FloorData
{
    private Dictionary<string, List<WallSection>> m_sectionMap = new Dictionary<string, List<WallSection>>();

    public IEnumerable<string> Keys
    {
        get { return m_sectionMap.Keys; }
    }

    public void AddSection(string key, WallSection section)
    {
        if (!m_sectionMap.ContainsKey(key))
        {
            m_sectionMap.Add(key, new List<WallSection>());
        }
        m_sectionMap[key].Add(section);
    }

    public int GetSectionCount(string key)
    {
        return m_sectionMap[key].Count;
    }

    public WallSection GetSection(string key, int index)
    {
        return m_sectionMap[key][index];
    }
}
