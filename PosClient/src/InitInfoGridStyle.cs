using Chill.Framework.DataGrid;

namespace PosClient
{
    /// <summary>
    /// 初始化、入库单表格的显示样式
    /// </summary>
    public class InitInfoGridStyle : DisplayStyles
    {
    }
}
