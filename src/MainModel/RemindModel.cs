using System;

namespace Solredex.CC.MainModel
{
    /// <summary>
    /// 提醒记录
    /// </summary>
    public class RemindModel
    {
        public int ID { get; set; }
        public string Title { get; set; }
        /// <summary>
        /// 1 每天、2 指定日期、3 每周
        /// </summary>
        public int Type { get; set; }
        public DateTime RemindTime { get; set; }
        /// <summary>
        /// 星期位值：周一 0x01 … 周日 0x40
        /// </summary>
        public int Week { get; set; }
        /// <summary>
        /// 0 开启、1 禁用
        /// </summary>
        public int IsOpen { get; set; }
        public string Remarks { get; set; }
        public string SoundFileUrl { get; set; }
        public DateTime CreateTime { get; set; }
        //列表显示用，不保存
        public string Style { get; set; }
        public string TypeToString { get; set; }
    }
}
