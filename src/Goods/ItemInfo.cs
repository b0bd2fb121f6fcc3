namespace Goods
{
    /// <summary>
    /// 背包中的道具
    /// </summary>
    public class ItemInfo : GoodsInfoBase
    {
        public int m_count;
    }
}
