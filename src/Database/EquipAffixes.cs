using System.Collections.Generic;

namespace Database
{
    /// <summary>
    /// 装备随机属性池: 同一 AffixID 按 ItemLevel 分多行
    /// </summary>
    public class EquipAffixes
    {
        public int AffixID;

        public int AffixType;

        public int Weight;

        public int ItemLevel;

        public int Conflict;

        public int PropType;

        public int[] equipClass;

        public int[] equipType;

        private static readonly ConfigTable<int, EquipAffixes> ms_table = new ConfigTable<int, EquipAffixes>("EquipAffixes", row => row.AffixID);

        public static List<int> GetKeys()
        {
            return ms_table.GetKeys();
        }

        /// <summary>
        /// Every level row of the affix, or null.
        /// </summary>
        public static EquipAffixes[] GetById(int id)
        {
            return ms_table.GetAll(id);
        }

        public static EquipAffixes GetByIdAndLevel(int id, int level)
        {
            return GetEquipAffixesByLevel(GetById(id), level);
        }

        /// <summary>
        /// The row whose level is the highest not above the given level, or null.
        /// </summary>
        public static EquipAffixes GetEquipAffixesByLevel(EquipAffixes[] affixes, int level)
        {
            EquipAffixes best = null;
            if (affixes != null)
            {
                foreach (EquipAffixes affix in affixes)
                {
                    if (affix != null && affix.ItemLevel <= level && (best == null || affix.ItemLevel > best.ItemLevel))
                    {
                        best = affix;
                    }
                }
            }
            return best;
        }
    }
}
