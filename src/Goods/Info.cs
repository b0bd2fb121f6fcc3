namespace Goods
{
    /// <summary>
    /// 装备的一条属性: m_propType 2 或 3 为随机属性
    /// </summary>
    public class Info
    {
        public uint m_affixId;

        public int m_propType;

        public int m_propKey;
    }
}
