using System;
using System.Collections.Generic;
using System.Globalization;

namespace GwScene
{
    /// <summary>
    /// 本地角色的基础属性, 由服务器的 GS2U_RoleProp 同步
    /// </summary>
    public class RoleProps
    {
        private readonly Dictionary<RolebaseAttribute, object> m_props = new Dictionary<RolebaseAttribute, object>();

        /// <summary>
        /// The prop as T, or T's default when the server has not sent it.
        /// </summary>
        public T GetBaseProp<T>(RolebaseAttribute attr)
        {
            object value;
            if (!m_props.TryGetValue(attr, out value))
            {
                return default(T);
            }
            if (typeof(T).IsEnum)
            {
                return (T)Enum.ToObject(typeof(T), value);
            }
            return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
        }

        public void SetBaseProp(RolebaseAttribute attr, object value)
        {
            m_props[attr] = value;
        }
    }
}
