// 替身（stand-in）：文件交换服务的接口属于文件交换服务本身（外部代码），
// 这里只写出引导程序调用的成员。
namespace Quaridor.FileExchangeService
{
    /// <summary>
    /// 文件交换服务接口
    /// </summary>
    public interface ISendFile
    {
        /// <summary>
        /// 获取更新文件列表：服务器文件|客户端文件|客户端子目录|大小|最后修改时间，以','分隔
        /// </summary>
        string OnGetFileDownList(string sParam);

        /// <summary>
        /// 从iStart读取iCount个字节
        /// </summary>
        bool OnGetFileBytes(string sServerFileName, int iStart, int iCount, ref byte[] bytes);
    }
}
