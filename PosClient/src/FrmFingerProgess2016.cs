using System;
using System.Data;

namespace PosClient
{
    /// <summary>
    /// 考勤上传进度窗口（带照片的打卡，FrmFinger1 用）。与 FrmFingerProgess 相同，只是明细取自存储过程
    /// WorkAttendInfo_UploadDetailData2016（含照片 img）。两者上传的是同一张 WorkAttendDetail 表。
    /// </summary>
    public class FrmFingerProgess2016 : FrmFingerProgess
    {
        public FrmFingerProgess2016()
        {
            this.Name = "FrmFingerProgess2016";
        }

        protected override DataSet GetAttendData()
        {
            return AttendClass.GetAttendDetailData2016();
        }
    }
}
