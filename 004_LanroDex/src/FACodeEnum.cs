using System.Web;
namespace LanroDex
{
    /// <summary>
    /// Values are explicit and run 0 to 9; renumbering changes the meaning of any stored numbers.
    /// </summary>
    public enum FACodeEnum
    {
        /// <summary>
        /// 取消
        /// </summary>
        Cancel = 0,
        /// <summary>
        /// 保存
        /// </summary>
        Save = 1,
        /// <summary>
        /// 新增
        /// </summary>
        New = 2,
        /// <summary>
        /// 驳回
        /// </summary>
        Reject = 3,
        /// <summary>
        /// 待处理
        /// </summary>
        Wait = 4,
        /// <summary>
        /// 通知
        /// </summary>
        Notice = 5,
        /// <summary>
        /// 编辑
        /// </summary>
        Edit = 6,
        /// <summary>
        /// 提交
        /// </summary>
        Submit = 7,
        /// <summary>
        /// 审核
        /// </summary>
        Approve = 8,
        /// <summary>
        /// 撤销
        /// </summary>
        Repeal = 9
    }
}
