/*
 * Builds the list of random affixes that may replace a given affix on a piece of equipment.
 * GetAllReplaceAffix looks up the equipment row and gathers one level-matched affix per affix id
 * whose type matches the target. It then drops candidates whose class list or equipment-slot list
 * excludes this item. RemoveByLevel and RemoveByContain are further filters: one keeps a single
 * entry per id by level, the other drops candidates that clash with affixes already on the item.
 */
using System.Collections.Generic;
using Goods;
using UnityEngine;

namespace Goods
{
	//装备随机属性替换算法类，主要是分解随机提取出属性加入候选列表，一些属性筛选设计、替换权重处理
	public static class AttributrReplace
	{
		/// <summary>
		/// 获取属性池中与其同类型的所有属性，同时执行职业等筛选条件
		/// </summary>
		public static List<Database.EquipAffixes> GetAllReplaceAffix(EquipInfo equip, int affixId)
		{
			// Returns null when equip is null or its equipment row is missing, as distinct from an
			// empty list when nothing matches.
			if (equip != null)
			{
				Database.Equipment item = Database.Equipment.Get((int) equip.m_id);
				if (item != null)
				{
					// Class 0 on the item means no class restriction, so the local player's career
					// is used for the check instead.
					int selfCareer = item.Class == 0 ? ItemCheck.GetCareer : item.Class;
					Database.EquipAffixes bselected = Database.EquipAffixes.GetByIdAndLevel(affixId, item.ItemLevel);
					// The item's level is used both to find the target affix and to pick each
					// candidate's closest level.
					var affixes = SelectByAffix(bselected, item.ItemLevel);
					
					//删除不符合职业的属性
					RemoveByCareer(affixes, selfCareer);
					//删除不符合装备部位类型的属性
					RemoveByType(affixes, item.Type);
					return affixes;
				}
			}
			return null;
		}

		//提取出属性池中所有和目标属性类型相同的装备属性（不区分装备部位、不同等级）
		static List<Database.EquipAffixes> SelectByAffix(Database.EquipAffixes equipaffix, int level)
		{
			List<Database.EquipAffixes> list = new List<Database.EquipAffixes>();
			if (equipaffix != null)
			{
				List<int> allKeys = Database.EquipAffixes.GetKeys();
				for (int i = 0; i < allKeys.Count; i++)
				{
					// For each id only the first non-null entry is examined (note the break): if
					// its type matches and its weight is nonzero, the level-matched entry from
					// that id's array is added. Entries with zero weight are never added.
					Database.EquipAffixes[] affixes = Database.EquipAffixes.GetById(allKeys[i]);
					if (affixes != null)
					{
						for (int j = 0; j < affixes.Length; j++)
						{
							if (affixes[j] != null)
							{
								if (affixes[j].AffixType == equipaffix.AffixType)
								{
									//选择等级最接近的
									if (affixes[j].Weight != 0)
									{
										Database.EquipAffixes best = Database.EquipAffixes.GetEquipAffixesByLevel(affixes, level);
										if (best != null)
										{
											list.Add(best);
										}
									}
								}
								break;
							}
						}
					}
				}
			}
			return list;
		}

		//根据职业要求筛选
		static void RemoveByCareer(List<Database.EquipAffixes> equipAffix, int career)
		{
			for (int i = equipAffix.Count- 1; i >= 0; i--)
			{
				if (!JudgeCareer(equipAffix[i], career))
				{
					equipAffix.RemoveAt(i);
				}
			}
		}

		//判断属性池某个属性是否符合装备职业要求
		static bool JudgeCareer(Database.EquipAffixes equipaffix, int career)
		{
			if (equipaffix != null)
			{
				int[] classes = equipaffix.equipClass;
				if (classes != null)
				{
					// A first class of 0 accepts every class; a null or empty class list rejects
					// the affix.
					if (classes.Length > 0 && classes[0] == 0)//职业默认值为0，代表全部职业
					{
						return true;
					}
					for (int j = 0, jend = classes.Length; j < jend; j++)
					{
						if (classes[j] == career)
						{
							return true;
						}
					}
				}
			}
			return false;
		}

		//在待筛选的候选属性池中移除掉不符合装备部位的属性
		static void RemoveByType(List<Database.EquipAffixes> equipAffix, int equipType)
		{
			for (int i = equipAffix.Count - 1; i >= 0; i--)
			{
				if (!JudgeType(equipAffix[i], equipType))
				{
					equipAffix.RemoveAt(i);
				}
			}
		}

		//判断装备部位是否符合属性池中某个属性的装备部位要求
		static bool JudgeType(Database.EquipAffixes equipaffix, int equipType)
		{
			if (equipaffix != null)
			{
				// Unlike the class check, there is no wildcard: the slot must be listed
				// explicitly, and a null list rejects the affix.
				int[] types = equipaffix.equipType;
				if (types != null)
				{
					for (int i = 0, iend = types.Length; i < iend; i++)
					{
						if (types[i] == equipType)
						{
							return true;
						}
					}
				}
			}
			return false;
		}

		//根据等级筛选，同一类型时选取出最大等级，对同类型属性替换
		static void RemoveByLevel(List<Database.EquipAffixes> equipAffix, int level)
		{
			// existing records the affix ids already handled, so each id is resolved once.
			List<int> existing = new List<int>();
			for (int i = equipAffix.Count - 1; i >= 0; i--)
			{
				// Clamps i because removals in the inner loop can shrink the list below the
				// current index.
				i = i >= equipAffix.Count - 1? equipAffix.Count - 1: i;
				if (!existing.Contains(equipAffix[i].AffixID))
				{
					// An entry above level is dropped. Otherwise, among entries with the same id,
					// the highest level not above level is kept and the rest are removed.
					if (equipAffix[i].ItemLevel <= level)
					{
						Database.EquipAffixes first = equipAffix[i];
						existing.Add(first.AffixID);
						for (int j = equipAffix.Count - 1; j >= 0; j--)
						{
							if (equipAffix[j] != first && equipAffix[j].AffixID == first.AffixID)
							{
								if (equipAffix[j].ItemLevel > first.ItemLevel && equipAffix[j].ItemLevel <= level)
								{	//选择保留等级最高的属性
									equipAffix.Remove(first);
									first = equipAffix[j];
								}
								else
								{
									equipAffix.RemoveAt(j);
								}
							}
						}
					}
					else
					{
						equipAffix.RemoveAt(i);
					}
				}
			}
		}

		//根据装备身上已有的属性（可能3条），筛选出和当前属性互斥的属性，并剔除
		//默认不能有重复的属性（新旧属性大概率需要替换的时候的处理，不让替换出重复属性）
		static void RemoveByContain(List<Database.EquipAffixes> equipAffix, EquipInfo equip, int affixId, int equipLevel)
		{
			List<Info> list = equip.info;
			if (list == null)
			{
				return;
			}
			for (int i = 0; i < list.Count; i++)
			{
				// Existing affixes of propType 2 or 3, other than the one being replaced, are
				// compared. Candidates in the same nonzero Conflict group or with the same
				// property key are removed. Without an info list the candidates are left
				// unchanged.
				if (list[i].m_affixId != affixId)
				{	//目标属性不是装备已有的属性
					if (list[i].m_propType == 2 || list[i].m_propType == 3)
					{
						Database.EquipAffixes affix = Database.EquipAffixes.GetByIdAndLevel((int)list[i].m_affixId, equipLevel);
						for (int j = equipAffix.Count - 1; j >= 0; j--)
						{
							if ((affix != null && affix.Conflict != 0 && affix.Conflict == equipAffix[j].Conflict)
							|| equipAffix[j].PropType == list[i].m_propKey)
							{
								equipAffix.RemoveAt(j);
							}
						}
					}
				}
			}
		}
	}
}
