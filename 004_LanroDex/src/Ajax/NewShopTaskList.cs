/*
 * Holds one shop task row as plain settable properties, with no logic or validation, so every
 * value is whatever the code filling it assigns.
 */
using System;
namespace LanroDex.Ajax
{
    public class NewShopTaskList
    {
        public string TaskId { get; set; }
        public string TaskTitel { get; set; }
        public string ShopName { get; set; }
        public string UserName { get; set; }
        /// <summary>
        /// The date properties are nullable, so an unset date stays null rather than
        /// DateTime.MinValue; callers must check HasValue before reading.
        /// </summary>
        public DateTime? TaskBeginDate { get; set; }
        public DateTime? TaskEndDate { get; set; }
        public DateTime? BeginDate { get; set; }
        public string FSname { get; set; }
        public string DealUserid { get; set; }
        public int? DisplayIndex { get; set; }
        public string PhasesName { get; set; }
        public string DriverId { get; set; }
        public string ObjectId { get; set; }
        public DateTime? DealDate { get; set; }
        public string ShopkeeperName { get; set; }
        public string PhasesId { get; set; }
        public string DriverPhasesid { get; set; }
        public string PTCode { get; set; }
        public string FileTypeId { get; set; }
        public string FileTypeName { get; set; }
        public string Remark { get; set; }
        /// <summary>
        /// TaskHours and DealHours are plain ints, so an unset value reads as 0 and cannot be told
        /// apart from a real zero.
        /// </summary>
        public int TaskHours { get; set; }
        public int DealHours { get; set; }
        public string DealFAID { get; set; }
        public string FAName { get; set; }
        public string DealFSID { get; set; }
        public string ShopType { get; set; }
        public string PNID { get; set; }
        public string PTID { get; set; }
        /// <summary>
        /// overtimeflag also defaults to 0, and no range is enforced here.
        /// </summary>
        public int overtimeflag { get; set; }
        public string PTName { get; set; }
    }
}
