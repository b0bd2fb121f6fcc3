
/*
 * Plain data holder for one goods entry's fields.
 */
namespace Goods
{
	public class GoodsInfoBase
	{
		public ulong m_uid;

		public uint m_id;

		public byte m_index;

		public bool isBind;

		public bool isLock;

		/// <summary>
		/// Starts at -1 until a caller sets it.
		/// </summary>
		public long endTime = -1L;
	}
}
