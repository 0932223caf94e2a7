/*
 * A plain data holder with public fields rather than properties, describing a zone's name, type,
 * check flags and the role and fee id lists.
 */
using System.Collections.Generic;


namespace FentaNia.Models
{
    #region ZoneData

    public class ZoneData
    {
        public int Id;
        public string Name;
        public string ZoneType;
        public bool IsRoleCheck;
        public bool IsFeeCheck;
        public bool IsEntranceRegister;
        public bool IsExitRegister;
        public bool IsEntranceCondition;
        public List<int> RoleTab;
        public List<int> FeeTab;

    }
    #endregion
}
